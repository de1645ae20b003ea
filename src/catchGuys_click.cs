/*
 * Controls the thrower. Dragging a touch moves it horizontally, holding pulls back the tool and
 * the current stone, and releasing launches the stone upward with iTween. Each frame it tests the
 * stone's position for a collider. A hit on a figure marks it hit, disables its collider, destroys
 * it after 2 s and changes the gui score or hearts. Both a hit and a stone that passes local y 2.5
 * call remake, which spawns a fresh stone as a child.
 */
using UnityEngine;

public class catchGuys_click : MonoBehaviour
{

    Vector3 pos;
    Vector3 worldPos;
    public catchGuys_GUI gui;
    public GameObject stone;
    public GameObject source;
    public Sprite ready;
    public Sprite normal;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The stone is looked up by its "item" tag every frame because remake replaces it.
        stone = GameObject.FindGameObjectWithTag("item");

        for (int i = 0; i < Input.touchCount; i++)
        {
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {


                    Vector2 touchPosition = Input.GetTouch(i).position;
                    worldPos = Camera.main.ScreenToWorldPoint(new Vector3( touchPosition.x, touchPosition.y, 4370.378f));
                    // Only the x of the touch's world point is used; y and z of the thrower stay
                    // put.
                    transform.position = new Vector3(worldPos.x, transform.position.y, transform.position.z);

                }


                if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                {
                    transform.FindChild("tool").GetComponent<SpriteRenderer>().sprite = ready;
                    transform.FindChild("tool").localPosition=  new Vector3(-0.53f, 0.21f, 0);

                    stone.transform.localPosition = new Vector3(-1.34f, -0.1f, 0);
                }


                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {

                    transform.FindChild("tool").GetComponent<SpriteRenderer>().sprite = normal;
                    transform.FindChild("tool").localPosition = Vector3.zero;
                    stone.transform.localPosition = new Vector3(0f, 1.04f, 0);
                    iTween.ScaleTo(stone, iTween.Hash("scale", new Vector3(0.2f, 0.2f, 0.2f), "time", 2));
                    iTween.MoveTo(stone, iTween.Hash("y", 19, "time", 2));


                }

            }




        // A stone that rose past local y 2.5 without a hit is treated as a miss and replaced.
        if (stone.transform.localPosition.y > 2.5f)
        {
            remake();
            return;
        }

        // A zero direction makes this a point test at the stone's position. Hits count only once
        // the stone is above its rest height of 1.04, that is, after it has been launched.
        RaycastHit2D hit = Physics2D.Raycast(stone.transform.position, Vector2.zero);
        if (stone.transform.localPosition.y > 1.04f && hit)
        {
            Debug.Log(hit.transform.gameObject.name);

            Debug.Log(hit.transform.position.z);

            // A figure tagged "deductPT" costs a heart, and any other hit figure adds a point.
            if (hit.transform.gameObject.tag == "deductPT")
            {
                
                hit.transform.GetComponent<catchGuys_Guys_move>().hit = true;
                Destroy(hit.collider.gameObject, 2f);
                // Disabling the collider right away stops the figure from being hit again during
                // its 2 s before destruction.
                hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;

                gui.heartNum -= 1;

                Music_Controller._instance.PlaySound("Bad");
            }

            else
            {
                gui.score += 1;
                hit.transform.GetComponent<catchGuys_Guys_move>().hit = true;
                Destroy(hit.collider.gameObject, 2f);
                hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;

                Music_Controller._instance.PlaySound("Good");

            }

            remake();

        }


    }

    void remake()
    {
        Destroy(stone);
        // The new stone is parented to the thrower at half scale and placed at its hand offset.
        GameObject t = Instantiate(source, Vector3.zero, transform.rotation) as GameObject;
        t.transform.SetParent(transform);
        t.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        t.transform.localPosition = new Vector3(-0.59f, -0.74f, 0);
    }

}
