/*
 * Spawns figures forever from a coroutine. Each spawn picks one of five rows, which sets the x
 * range, the scale and z. The good prefab is chosen with a chance of 1 in 5 and the bad prefab
 * otherwise. The figure is placed at y -100 so it can rise into view, and then the coroutine waits
 * fireRate seconds. appPos stays public so each new figure can read its row.
 */
using UnityEngine;
using System.Collections;

public class catchGuys_guysAppear : MonoBehaviour
{
    public GameObject bad;
    public GameObject good;
    GameObject clone;
    GameObject prefab;
    float posZ;
    float posX;
    float roll;
    public float fireRate = 2.0f;
    float size;
    public int appPos;
    public int order;
    int guyNum;
    int indexNum = 4;

    // Use this for initialization
    void Start()
    {
        posZ = 0;
        posX = 0;
        appPos = 0;
        StartCoroutine(addGuy());
    }

    // Update is called once per frame
    void Update()
    {

        
        // Every five spawns the delay shrinks by 0.1 seconds, down to 0.1 seconds.
        if(guyNum > indexNum)
        {
            fireRate = Mathf.Max(fireRate - 0.1f, 0.1f);
            indexNum += 5;
             
        }
       
    }

    IEnumerator addGuy()
    {
        while (true)
        {

            // The -600 is always overwritten, because Random.Range with ints returns 0 to 4 and
            // every case sets posZ.
            posZ = -600f;
            appPos = Random.Range(0, 5);

            switch (appPos)
            {
                case 0:
                    posX = Random.Range(-65f, 60.2f);
                    size = 5;
                    posZ = 0f;
                    break;
                case 1:
                    posX = Random.Range(48.9f, 52.9f);
                    size = 6;
                    posZ = -2f;
                    break;
                case 2:
                    posX = Random.Range(-9.4f, 7.8f);
                    size = 6;
                    posZ = -2f;
                    break;
                case 3:
                    posX = Random.Range(-55.1f, -52.6f);
                    size = 6;
                    posZ = -2f;
                    break;
                case 4:
                    posX = Random.Range(-55.3f, 54.2f);
                    size = 10;
                    posZ = -4f;
                    break;



            }

            // Drawing 0 to 4 and matching only 3 gives the good prefab a 20% chance.
            roll = Random.Range(0, 5);
            if (roll == 3)
            {
                prefab = good;

            }

            else
            {
                prefab = bad;
            }


            Vector3 clonePos = new Vector3(posX, -100f, posZ);
            // The clone is given the spawner's rotation, and its scale is set right after from the
            // row's size.
            clone = Instantiate(prefab, clonePos, transform.rotation) as GameObject;
            clone.transform.localScale = new Vector3(size, size, 0);

            guyNum++;
            print(fireRate);
            yield return new WaitForSeconds(fireRate);

        }



    }
}
