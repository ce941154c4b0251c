/*
 * Bus stop trigger: on Player entry it sets stat84, so GameManager.OpenDoor starts StartWaypoint84
 * walking. It also raises GameManager.open, parents Lvl84Students to the bus, makes the bus
 * kinematic and advances LevelManager.reach.
 */
using UnityEngine;

public class Level8Student4 : MonoBehaviour {

	public GameObject[] Lvl84Students;
	public GameObject player;
	public Transform bus;
	public static bool stat84;
	// Use this for initialization
	void Start()
	{
		stat84 = false;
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
			stat84 = true;
			GameManager.open = true;

			foreach (GameObject s in Lvl84Students)
			{
				s.transform.SetParent(bus);
			}
			player.GetComponent<Rigidbody>().isKinematic = true;
			LevelManager.reach++;
		}
	}
}
