/*
 * Works like the Level2Students stop and adds the static stat flag, reset in Start and set on
 * arrival, which makes GameManager.OpenDoor start the StartWaypoints2 walking group.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Level2Students2 : MonoBehaviour
{

	public GameObject player;
	public GameObject[] students;
	public Transform bus;
	public static bool stat;

	int i;
	void Start()
	{
		stat = false;
		bus = GameObject.FindGameObjectWithTag("Player").transform;
		player = GameObject.FindGameObjectWithTag("Player").gameObject;
	}

	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			stat = true;

			GameManager.open = true;


			foreach (GameObject s in students)
			{
				// Parenting makes the students follow the bus transform.
				s.transform.SetParent(bus);
			}
			player.GetComponent<Rigidbody>().isKinematic = true;
			LevelManager.reach++;
            
		}
    }

}
