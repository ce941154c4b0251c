/*
 * Bus stop trigger: on Player entry it sets stat32, which makes GameManager.OpenDoor start
 * StartWaypoints2 walking. It also raises GameManager.open, parents Lvl32Students to the bus,
 * makes the bus kinematic and advances LevelManager.reach.
 */
using UnityEngine;

public class Level3Students1 : MonoBehaviour
{

    public GameObject[] Lvl32Students;
    public GameObject player;
    public Transform bus;
	public static bool stat32;

	// Use this for initialization
	void Start()
    {
		// Cleared on each scene start because a static keeps its value across scene loads.
		stat32 = false;
		player = GameObject.FindGameObjectWithTag("Player").gameObject;
        bus = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
			stat32 = true;
            GameManager.open = true;

            foreach (GameObject s in Lvl32Students)
            {
                s.transform.SetParent(bus);
            }
            player.GetComponent<Rigidbody>().isKinematic = true;
            LevelManager.reach++;
        }
    }
}
