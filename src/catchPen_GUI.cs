/*
 * Runs the HUD for the pen-catching game. It shows the ready and ok images, then enables the
 * scripts on the controller and on "normal" and starts a 30-second countdown. The game ends when
 * the hearts reach 0 or the seconds run out. The finish panel then slides in, time freezes once
 * the panel reaches x 0, and the score and rank are shown. Floor 5 is unlocked when the rank is
 * not F.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class catchPen_GUI : MonoBehaviour {
    private int floorNumber = 5;
    public Image[] img = new Image[3];
    public Sprite heart;
    public int heartNum;
    public int score;
    public Image fin;
    public Image scorePic;
    public Text ss;
    public Text countTime;
    public Text rank;
    int timeset;
    string time;
    float sec;
    float min;
    public Image ready;
    public Image ok;

    // Use this for initialization
    void Start () {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        heartNum = 3;
        sec = 30;
        min = 0;
        StartCoroutine(getReady());
    }

    // Update is called once per frame
    void Update () {
        for (int i = 0; i < heartNum; i++)
        {
            img[i].sprite = heart;
        }

        if (heartNum < 3 && heartNum > -1)
        {
            Destroy(img[heartNum]);

        }

        // The timer is the second way to end the game. runtime stops at sec 0, so this branch
        // stays true every frame afterward.
        if (heartNum <= 0 || sec <= 0)
        {

            iTween.MoveTo(fin.gameObject, iTween.Hash("x", 0, "time", 1));

            if (fin.transform.position.x >= 0)
            {
                Time.timeScale = 0;
            }


            scorePic.color = new Color(255, 255, 255, 255);
            ss.text = score + "";
            rank.text = "Rank: " + ScoreTable.GetMark(ScoreTable.Minigame.catchPen, score.ToString());

            if (ScoreTable.GetMark(ScoreTable.Minigame.catchPen,score.ToString()) != "F" &&  PlayerPrefs.GetInt("UnlockedFloors") < floorNumber)
            {
                PlayerPrefs.SetInt("UnlockedFloors", floorNumber);

            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Tower");
        }
    }

    

    IEnumerator getReady()
    {
        MonoBehaviour[] scriptComponents = GameObject.Find("GameObject").GetComponents<MonoBehaviour>();
        MonoBehaviour[] hand = GameObject.Find("normal").GetComponents<MonoBehaviour>();

        iTween.MoveTo(ready.gameObject, iTween.Hash("y", 0, "time", 1));
        yield return new WaitForSeconds(3);

        Destroy(ready.gameObject);

        iTween.MoveTo(ok.gameObject, iTween.Hash("y", 0, "time", 1));
        yield return new WaitForSeconds(1);

        Destroy(ok.gameObject);

        foreach (MonoBehaviour script in scriptComponents)
        {
            if (script == this)
            {
                continue;
            }
            script.enabled = true;
        }

        foreach (MonoBehaviour script in hand)
        {
            if (script == this)
            {
                continue;
            }
            script.enabled = true;
        }


        // With min 0 and sec 30 the clock first shows "0:30".
        countTime.text = min + ":" + sec;

        StartCoroutine(runtime());


    }

    IEnumerator runtime()
    {
        // Each tick takes one second off and pads values below 10, so 29 shows "0:29" and 9 shows
        // "0:09". When sec reaches 0 with minutes left, it wraps to 59 and min drops by one.
        while (min > 0 || sec> 0 ) {
            yield return new WaitForSeconds(1);
            sec -= 1;
            if (sec <10)
            {
                time = "0" + sec;
            }

            else
            {
                time = sec + "";
            }

            if (sec == 0 && min >0)
            {
                sec = 59;
                min -= 1;
            }

            countTime.text = min + ":" + time;
        }
    }

   
        
}
