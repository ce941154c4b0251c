/*
 * Bus stop trigger: on Player entry it sets stat82, so GameManager.OpenDoor starts StartWaypoint82
 * walking. It also raises GameManager.open, parents Lvl82Students to the bus, makes the bus
 * kinematic and advances LevelManager.reach.
 */
using UnityEngine;

public class Level8Student2 : MonoBehaviour
{

	public GameObject[] Lvl82Students;
	public GameObject player;
	public Transform bus;
	public static bool stat82;

	// Use this for initialization
	void Start()
	{
		stat82 = false;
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
			stat82 = true;
			GameManager.open = true;

			foreach (GameObject s in Lvl82Students)
			{
				s.transform.SetParent(bus);
			}
			player.GetComponent<Rigidbody>().isKinematic = true;
			LevelManager.reach++;
		}
	}
}
