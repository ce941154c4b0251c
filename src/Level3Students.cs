/*
 * Bus stop trigger: on Player entry it sets stat31, which makes GameManager.OpenDoor start
 * StudentsWaypoints walking. It also raises GameManager.open, parents Lvl31Students to the bus,
 * makes the bus kinematic and advances LevelManager.reach.
 */
using UnityEngine;

public class Level3Students : MonoBehaviour
{

    public GameObject[] Lvl31Students;
    public GameObject player;
    public Transform bus;
    public static bool stat31;
	// Use this for initialization
	void Start ()
    {
        // Cleared on each scene start because a static keeps its value across scene loads.
        stat31 = false;
        player = GameObject.FindGameObjectWithTag("Player").gameObject;
        bus = GameObject.FindGameObjectWithTag("Player").transform;
    }
	
	// Update is called once per frame
	void Update ()
    {

	}

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            stat31 = true;
            GameManager.open = true;

            foreach (GameObject s in Lvl31Students)
            {
                s.transform.SetParent(bus);
            }
            player.GetComponent<Rigidbody>().isKinematic = true;
            LevelManager.reach++;
        }
    }
}
