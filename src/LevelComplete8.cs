/*
 * Completion trigger for two groups: on Player entry it sets GameManager.complete and open, moves
 * each student from StudentsWaypoints or StartWaypoint82 over to CompleteStudentsWaypoints, and
 * unparents it from the bus. It then makes the bus kinematic and advances LevelManager.reach.
 */
using UnityEngine;

public class LevelComplete8 : MonoBehaviour
{

	public GameObject player;
	public Transform bus;
	public GameObject[] students;
	public GameObject[] students1;

	// Use this for initialization
	void Start()
	{
		bus = GameObject.FindGameObjectWithTag("Player").transform;
		player = GameObject.FindGameObjectWithTag("Player").gameObject;
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			// The order of these two flags does not matter, because GameManager reads them later,
			// in Update and the door actions.
			GameManager.complete = true;
			GameManager.open = true;

			foreach (GameObject s in students)
			{
				s.GetComponent<StudentsWaypoints>().enabled = false;
				s.GetComponent<CompleteStudentsWaypoints>().enabled = true;
				s.transform.parent = null;

			}




			foreach (GameObject s in students1)
			{
				s.GetComponent<StartWaypoint82>().enabled = false;
				s.GetComponent<CompleteStudentsWaypoints>().enabled = true;
				s.transform.parent = null;

			}
			player.GetComponent<Rigidbody>().isKinematic = true;

			LevelManager.reach++;
		}
	}

}
