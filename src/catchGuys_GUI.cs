/*
 * Runs the HUD for the catching game. It slides in a ready image and then an ok image, and only
 * then enables the other scripts on the controller and the weapon. After that it keeps the heart
 * icons in step with heartNum, which other scripts lower, and reacts to heartNum reaching 0. At
 * that point it slides in the finish panel, freezes time once the panel reaches x 0, shows the
 * score and the rank from ScoreTable, and unlocks floor 4 in PlayerPrefs when the rank is not F.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class catchGuys_GUI : MonoBehaviour
{
    private int floorNumber = 4;
    public Image[] img = new Image[3];
    public Sprite heart;
    public int heartNum;
    public int score;
    public Image fin;
    public Image scorePic;
    public Text ss;
    public Text rank;
    public Image ready;
    public Image ok;

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        heartNum = 3;
       
        StartCoroutine(getReady());    
    }

    void Update()
    {
        for (int i = 0; i < heartNum; i++)
        {
            img[i].sprite = heart;
        }

        // After each lost heart the Image at index heartNum is destroyed. For example, heartNum 2
        // removes img[2], leaving img[0] and img[1].
        if (heartNum < 3 && heartNum > -1)
        {
            Destroy(img[heartNum]);
            
        }

        if (heartNum <= 0)
        {

            iTween.MoveTo(fin.gameObject, iTween.Hash("x", 0, "time", 1));

            if(fin.transform.position.x >= 0)
            {
                Time.timeScale = 0;
            }


            scorePic.color = new Color(255, 255, 255, 255);
            ss.text = score + "";

            rank.text = "Rank: " + ScoreTable.GetMark(ScoreTable.Minigame.catchHentai, score.ToString());
            // The stored floor is only ever raised, so a player who already unlocked a higher
            // floor keeps it.
            if (ScoreTable.GetMark(ScoreTable.Minigame.catchHentai, score.ToString()) != "F" && PlayerPrefs.GetInt("UnlockedFloors") < floorNumber)
            {
                PlayerPrefs.SetInt("UnlockedFloors", floorNumber);

            }
        }

            if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }
    }

    public void Exit()
    {
        Application.LoadLevel("Tower");
    }

    IEnumerator getReady()
    {
        MonoBehaviour[] scriptComponents = GameObject.Find("GameObject").GetComponents<MonoBehaviour>();
        MonoBehaviour weapon = GameObject.Find("weapon").GetComponent<MonoBehaviour>();

        // Each image slides to y 0 over 1 s and is destroyed after its wait, 3 s for ready and 1 s
        // for ok. The scripts are enabled only after both waits.
        iTween.MoveTo(ready.gameObject, iTween.Hash("y", 0 , "time", 1));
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
        weapon.enabled = true;

    }



}
