/*
 * Bus stop trigger: on Player entry it sets stat33, which makes GameManager.OpenDoor start
 * StartWaypoints3 walking. It also raises GameManager.open, parents Lvl33Students to the bus,
 * makes the bus kinematic and advances LevelManager.reach.
 */
using UnityEngine;

public class Level3Students2 : MonoBehaviour {

    public GameObject[] Lvl33Students;
    public GameObject player;
    public Transform bus;
	public static bool stat33;
    // Use this for initialization
    void Start()
    {
		// Cleared on each scene start because a static keeps its value across scene loads.
		stat33 = false;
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
			stat33 = true;
            GameManager.open = true;

            foreach (GameObject s in Lvl33Students)
            {
                s.transform.SetParent(bus);
            }
            player.GetComponent<Rigidbody>().isKinematic = true;
            LevelManager.reach++;
        }
    }
}
