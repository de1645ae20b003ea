/*
 * Drives a balloon sprite that grows in stages while the microphone level from ballonFoo_getVol is
 * above 20 and shrinks back while it is below 5. It holds still between those levels. Stages 0 and
 * 1 advance on a half-second timer, stages 2 and 3 grow the scale by 0.1 per frame up to 3.5 and
 * 4.5, and stage 4 restarts at half scale and grows in proportion to loudness and frame time. Once
 * the stage 4 scale passes 1, the balloon and its base float upward through iTween, and above the
 * camera the balloon is destroyed and its color is handed to ballonFoo_GUI. stageNow, stamp,
 * halfScaled and playing carry state between the grow, float and shrink branches.
 */
using UnityEngine;

public class ballonFoo_blow : MonoBehaviour
{
    private float blow;
    public ballonFoo_getVol volume;
    public ballonFoo_GUI gui;
    public Transform basic;
    private int stageNow;
    private float stamp;
    private float high;
    private bool halfScaled;
    private bool playing;
    public Sprite[] blowStage = new Sprite[5];
    public Sprite[] dotStage = new Sprite[5];
    /// <summary>
    /// Finds the controller by the name "GameObject" for the GUI and volume components, and the
    /// base by the name "base". changecolor runs last because it also tints basic, which must
    /// already be assigned.
    /// </summary>
    void Start()
    {
        GameObject controller = GameObject.Find("GameObject");
        gui = controller.GetComponent<ballonFoo_GUI>();
        volume = controller.GetComponent<ballonFoo_getVol>();

        basic = GameObject.Find("base").transform;
        transform.position = new Vector3(0.224f, -3.994f, 0);
        basic.position = new Vector3(0f, -4.722f, 0);
        GetComponent<SpriteRenderer>().sprite = blowStage[0];
        transform.localScale = Vector3.one * 2.5f;
        stageNow = 0;
        stamp = Time.time;
        changecolor();
    }

    void Update()
    {
        // Both sprites are re-picked every frame from stageNow, so stageNow must stay within 0 to
        // 4, the five entries of each array.
        GetComponent<SpriteRenderer>().sprite = blowStage[stageNow];

        transform.FindChild("dot").GetComponent<SpriteRenderer>().sprite = dotStage[stageNow];
   
        if(volume.vol > 20)
        {
            if (stageNow < 2)
            {
                basic.localScale = Vector3.one * 2.5f;
                transform.position = new Vector3(0.21f, -4f, 0);
                // With steady loud input, the balloon goes from stage 0 to 1 after 0.5 s and from
                // 1 to 2 after another 0.5 s.
                if (Time.time > stamp + 0.5f)
                {
                    stageNow += 1;
                    stamp = Time.time;
                }

            }

            // The stage checks run one after another in the same frame, so a stage just reached
            // above is handled at once below. Starting from the scale of 2.5, stage 2 reaches 3.5
            // in about 10 frames, and y = -3.79 + 2.5/2.5 - 2 = -4.79 at the start.
            if (stageNow == 2)
            {
                if (transform.localScale.y < 3.5f)
                {
                    transform.localScale += Vector3.one / 10;
                    transform.position = new Vector3(0, -3.79f + transform.localScale.y / 2.5f - 2f, 0);
                }
                else
                {
                    stageNow += 1;
                }

                
            }

            
            if(stageNow == 3)
            {
                if (transform.localScale.y < 4.5f)
                {
                    transform.localScale += Vector3.one / 10;
                    transform.position = new Vector3(0, -3.622f + transform.localScale.y / 2.5f - 1.5f, 0);

                }
                else
                {
                    stageNow += 1;
                }

            }

          
            // Stage 4 restarts from half scale once, guarded by halfScaled, then grows with loudness
            // and frame time.
            if (stageNow == 4)
            {
                if (!halfScaled)
                {
                    transform.localScale = Vector3.one / 2;
                    halfScaled = true;
                }

                // Growth per frame is 0.1 × vol × deltaTime. For example, at vol 40 and 60 frames
                // per second it adds about 0.067 per frame, so the scale goes from 0.5 to 1 in
                // about 8 frames.
                if (transform.localScale.z < 1)
                {
                    transform.localScale += Vector3.one * 0.1f * volume.vol * Time.deltaTime;
                    transform.position = new Vector3(0, -2.7f + (transform.localScale.y / 2) + 0.5f, 0); 
                }
                


            }


        }

        // Floating starts only after the stage 4 half-scale reset. playing keeps the tweens and
        // the sound from restarting every frame, and it also blocks the shrink branch below. Both
        // objects rise by half the orthographic size plus 10 over 2 s.
        if (halfScaled)
        {
            if (transform.localScale.z > 1 && !playing)
            {
                playing = true;
                iTween.MoveBy(gameObject, iTween.Hash("y", (Camera.main.orthographicSize / 2) + 10, "time", 2));
                iTween.MoveBy(basic.gameObject, iTween.Hash("y", (Camera.main.orthographicSize / 2) + 10, "time", 2));
                Music_Controller._instance.PlaySound("Good");


            }
           
        }



        // Destroy takes effect at the end of the frame, so the rest of this block still runs. It
        // records the balloon's color at gui.ballcolor[ballNum] and then advances ballNum.
        if (gameObject.transform.position.y > (Camera.main.orthographicSize / 2) + 5)
        {
            Destroy(gameObject);
            stageNow = 0;
            halfScaled = false;
            gui.needAdd = true;
            gui.ballcolor[gui.ballNum] = gameObject.GetComponent<SpriteRenderer>().color;
            gui.ballNum += 1;
            if (transform.GetComponent<iTween>() != null)
            {
                iTween.Stop(gameObject);
            }
        }

        // Shrinking steps by 1/200 per frame, far slower than growth, so letting the level drop
        // briefly costs little size.
        if (volume.vol < 5 && !playing)
        {
            
            if (stageNow == 4){

                // Stage 4 shrinks until z is at most 1, then jumps to stage 3 at scale 4.5 with z
                // set to 0. The stage 3 check just below acts on it in the same frame.
                if (transform.localScale.z > 1)
                {
                    transform.localScale -= Vector3.one / 200;
                    transform.position = new Vector3(0, -3.05f + transform.localScale.y + 0.5f, 0);
                }
                else
                {
                    stageNow = 3;
                    transform.localScale = new Vector3(4.5f, 4.5f, 0);
                }

            }

            if (stageNow == 3)
            {
                
                if (transform.localScale.y > 2.5f)
                {
                    // Clearing halfScaled lets stage 4 redo its half-scale reset the next time it
                    // is reached.
                    halfScaled = false;
                    transform.localScale -= Vector3.one / 200;
                    transform.position = new Vector3(0, -3.715f + transform.localScale.y / 2.5f - 1.5f, 0);
                }
                else
                {
                    stageNow = 2;
                    transform.localScale = new Vector3(3.5f, 3.5f, 0);
                }


            }

            if(stageNow == 2)
            {
                
                // At 1/200 per frame, shrinking from 3.5 to 2.5 takes about 200 frames before the
                // balloon drops to stage 1.
                if(transform.localScale.y > 2.5f)
                {
                    
                    transform.localScale -= Vector3.one / 200;
                    transform.position = new Vector3(0, -3.872f + transform.localScale.y / 2.5f - 2f, 0);
            

                }
                else
                {

                    stageNow = 1;

                }
                

            }

            if (stageNow == 1) {

               
                // z is at most 1 only after a shrink down from stage 3 or 4, whose resets set z to
                // 0. A balloon still at its starting scale of 2.5 stays at stage 1. The reset then
                // also waits 2 s past the last stamp.
                if (transform.localScale.z <= 1 && Time.time > stamp + 2f)
                    {
                    basic.position = new Vector3(0, -4.722f, 0);
                    basic.localScale = Vector3.one * 2.5f;
                    transform.localScale = new Vector3(2.5f, 2.5f, 1);
                    transform.position = new Vector3(0.21f, -4f, 0);
                    stamp = Time.time;
                    if(stageNow > 0)
                    {
                        stageNow -= 1;
                        
                    }
                    
          
                }
            }


        }


        }

        void changecolor()
        {
            // Each channel is drawn from 0.5 to 1, so the colors stay light. The base gets the
            // same color as the balloon.
            Color c = new Color(
            Random.Range(0.5f, 1f),
            Random.Range(0.5f, 1f),
            Random.Range(0.5f, 1f));
            GetComponent<SpriteRenderer>().color = c;
            basic.gameObject.GetComponent<SpriteRenderer>().color = c;
            
        }

        float posBase()
        {
            float pos = 0f;
            // The offset depends on the stage: -0.244 for stage 0, -0.056 for stage 1, and 0 for
            // every later stage.
            switch (stageNow)
            {
                case 0:
                    pos = -0.244f;
                    break;
                case 1:
                    pos = -0.056f;
                    break;
                default:
                    pos = 0;
                    break;
            }

            return pos;
        }

 }
