/*
 * Controls one spawned figure. It rises from below to a height set by the spawner's row, stays
 * visible for a fixed time, then drops 1 unit per frame and is destroyed below y -60. A figure
 * tagged "enermy" plays a face animation and costs a heart if it falls away. catchGuys_click sets
 * hit, which switches the figure to its hurt sprites and keeps it from dropping if hit is set
 * before the wait in change ends.
 */
using UnityEngine;
using System.Collections;

public class catchGuys_Guys_move : MonoBehaviour
{

    public catchGuys_guysAppear ga;
    public catchGuys_GUI gui;
    float pos;
    bool drop;
    public bool hit;
    public Sprite eyes1;
    public Sprite eyes2;
    public Sprite mouth;
    public Sprite otherFace;
    public Sprite sorry;
    public Sprite die;


    void Start()
    {
        GameObject controller = GameObject.Find("GameObject");
        gui = controller.GetComponent<catchGuys_GUI>();
        ga = controller.GetComponent<catchGuys_guysAppear>();
        // The figure starts invisible and only becomes visible once it rises close to its target.
        transform.GetComponent<SpriteRenderer>().color = Color.clear;

        if (gameObject.tag == "enermy")
        {
            transform.FindChild("eyes").gameObject.SetActive(false);
            transform.FindChild("mayuge").gameObject.SetActive(false);

            transform.FindChild("mouth").gameObject.SetActive(false);
        }
        
        StartCoroutine(change());
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!drop)
        {
           
            // The tween is restarted every frame while rising, each time aiming at the pos chosen
            // in change.
            iTween.MoveTo(gameObject, iTween.Hash("y", pos , "time", 1));
            // The figure becomes visible once it is within 10 units below its target height.
            if (transform.position.y > pos - 10)
            {
                transform.GetComponent<SpriteRenderer>().color = Color.white;

                if (gameObject.tag == "enermy")
                {
                    transform.FindChild("eyes").gameObject.SetActive(true);
                    transform.FindChild("mayuge").gameObject.SetActive(true);
                    transform.FindChild("mouth").gameObject.SetActive(true);
                }
            }
        }

        if(hit)
        {
            // hit is never cleared here, so hurt is started again on every frame after a hit.
            StartCoroutine(hurt());
           

        }

        if (drop)
        {
            transform.Translate(0, -1, 0);
            // Only enemies cost a heart when they fall past y -60; other figures just vanish.
            if (transform.position.y < -60)
            {
                Destroy(gameObject);
                if (gameObject.tag == "enermy")
                {
                    gui.heartNum -= 1;
                }


            }

            if (transform.position.y < (pos - 10))
            {
                transform.GetComponent<SpriteRenderer>().color = Color.clear;
                

            }
        }


    }

    IEnumerator change()
    {
        // The spawner sets appPos just before instantiating and then waits, so the value read here
        // is this figure's row. Rows 1 and 3 use the default height of -1.1.
        switch (ga.appPos)
        {
            
            case 0:
                pos = 14.6f;
                break;
            case 4:
                
                pos = -16.8f;
                break;
            case 2:
                
                pos = 0;
                break;
                default:
                pos = -1.1f;
                break;
            

        }
        
        drop = false;

        // An enemy stays up for 1 + 1 + 2 + 3 = 7 s before dropping; any other figure stays up for
        // 5 s.
        if (gameObject.tag == "enermy") {
            yield return new WaitForSeconds(1);
            transform.FindChild("eyes").GetComponent<SpriteRenderer>().sprite = eyes1; 
            yield return new WaitForSeconds(1);
            transform.FindChild("eyes").GetComponent<SpriteRenderer>().sprite = eyes2;
            transform.FindChild("mouth").GetComponent<SpriteRenderer>().sprite = mouth;
            yield return new WaitForSeconds(2);
            transform.FindChild("eyes").GetComponent<SpriteRenderer>().color = Color.clear;
            transform.FindChild("mayuge").GetComponent<SpriteRenderer>().color = Color.clear;
            transform.FindChild("mouth").GetComponent<SpriteRenderer>().color = Color.clear;
            transform.GetComponent<SpriteRenderer>().sprite = otherFace;

            transform.GetComponent<BoxCollider2D>().offset = new Vector2(-0.7259812f, 0.7239161f);

            yield return new WaitForSeconds(3);
        }

        else
        {
            yield return new WaitForSeconds(5);
        }

        // A figure marked hit by then never drops, so it never reaches the heart penalty.
        if (!hit)
        {
            drop = true;
        }
    }

    IEnumerator hurt()
    {
       

        if (gameObject.tag == "enermy")
        {
            // An enemy swaps its face parts for the star and then the "gomenasai" child. Any other
            // figure only changes its sprite.
            transform.FindChild("star").gameObject.SetActive(true);
            transform.FindChild("eyes").gameObject.SetActive(false);
            transform.FindChild("mayuge").gameObject.SetActive(false);
            transform.FindChild("mouth").gameObject.SetActive(false);

            transform.GetComponent<SpriteRenderer>().sprite = sorry;

            yield return new WaitForSeconds(0.5f);

            transform.FindChild("star").GetComponent<SpriteRenderer>().sprite = die;

            transform.FindChild("gomenasai").gameObject.SetActive(true);

            yield return new WaitForSeconds(0.5f);

        }

        else
        {
            transform.GetComponent<SpriteRenderer>().sprite = sorry;
        }

    }
}
