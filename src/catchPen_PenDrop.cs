/*
 * Spawns pens and items at a random x and y 60 on a repeating timer. A draw of 0 to 9 gives bomb,
 * freeze, slow or ink on 2, 4, 6 and 8 at scale 10, and otherwise the plain pen at scale 5, so
 * plain pens come 60% of the time. Bomb, freeze and ink are turned 270 degrees.
 */
using UnityEngine;

public class catchPen_PenDrop : MonoBehaviour {
    public GameObject origenal;
    public GameObject bomb;
    public GameObject freeze;
    public GameObject slow;
    public GameObject ink;
    GameObject clone;
    GameObject select;
    public int num;
    int rotZ;
    float fireRate = 1.0f;
    int n = 1;


    // Use this for initialization
    void Start () {
        num = 0;
        InvokeRepeating("addPen", 0f, fireRate);
    }
	
	// Update is called once per frame
	void Update () {
        // num > n × 15 first holds on the 16th spawn, so the rate becomes 0.98 s after spawn 16
        // and 0.96 s after spawn 31.
        if(num > n * 15)
        {
            fireRate -= 0.02f;
            n += 1;
            // InvokeRepeating reads the rate once, so it is started again with the new one.
            CancelInvoke("addPen");
            InvokeRepeating("addPen", fireRate, fireRate);

        }
	}

    void addPen()
    {
        float posX = Random.Range(-91.3f, 91.3f);
        int a = Random.Range(0, 10);


        int size = 10;


        if (a == 2)
        {
            select = bomb;
        }

        else if (a == 4)
        {
            select = freeze;
        }

        else if (a == 6)
        {
            select = slow;
        }

        else if (a == 8)
        {
            select = ink;
        }

        else
        {
            select = origenal;
            size = 5;

        }

        num += 1;

        Vector3 clonePos = new Vector3(posX, 60f, 0);

        if (select == slow || select == origenal)
        {
            rotZ = 0;
        }

        else
        {
            rotZ = 270;
        }

        clone = Instantiate(select, clonePos, Quaternion.Euler(0, 0, rotZ)) as GameObject;
        clone.transform.localScale = new Vector3(size, size, 0);

    }
}
