/*
 * Completion trigger for two student groups: on Player entry it sets GameManager.open and
 * complete. It moves each student from StudentsWaypoints or StartWaypoints2 over to
 * CompleteStudentsWaypoints and unparents it from the bus. It then makes the bus kinematic and
 * advances LevelManager.reach.
 */
using UnityEngine;

public class LevelComplete2 : MonoBehaviour {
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

	int a;
	int index;
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			GameManager.open = true;
			GameManager.complete = true;

			foreach (GameObject s in students)
			{
				s.GetComponent<CompleteStudentsWaypoints>().enabled = true;
				s.GetComponent<StudentsWaypoints>().enabled = false;
				// Clearing the parent lets the students walk off while the bus stays put.
				s.transform.parent = null;

			}

			foreach (GameObject s in students1)
			{
				s.GetComponent<StartWaypoints2>().enabled = false;
				s.GetComponent<CompleteStudentsWaypoints>().enabled = true;
				s.transform.parent = null;

			}

            player.GetComponent<Rigidbody>().isKinematic = true;

			LevelManager.reach++;
		}
	}
}
