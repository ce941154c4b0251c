/*
 * Final stop trigger: on Player entry it sets GameManager.open and complete, so the next door
 * opening plays coins and the next closing shows the completion panel. In each of the four student
 * groups, the start-walking script is switched off, CompleteStudentsWaypoints is switched on and
 * the parent is cleared, so the students leave the bus and walk on their own. The bus is then made
 * kinematic and LevelManager.reach advances.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour
{

    public GameObject player;
    public Transform bus;
    public GameObject[] students;
    public GameObject[] students1;
    public GameObject[] students2;
    public GameObject[] students3;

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

            // Every element must carry both named components, or GetComponent returns null and the
            // assignment throws; an empty array is skipped.
            foreach (GameObject s in students)
            {
                s.GetComponent<CompleteStudentsWaypoints>().enabled = true; 
                s.GetComponent<StudentsWaypoints>().enabled = false;
                s.transform.parent = null;

            }

            foreach (GameObject s in students1)
            {
                s.GetComponent<StartWaypoints32>().enabled = false;
                s.GetComponent<CompleteStudentsWaypoints>().enabled = true;
                s.transform.parent = null;

            }

            foreach (GameObject s in students2)
            {
                s.GetComponent<StartWaypoints3>().enabled = false;
                s.GetComponent<CompleteStudentsWaypoints>().enabled = true; 
                s.transform.parent = null;

            }

			foreach (GameObject s in students3)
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
