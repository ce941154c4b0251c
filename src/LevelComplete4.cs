/*
 * Final stop trigger: on Player entry it sets GameManager.open and complete, so the next door
 * opening plays coins and the next closing shows the completion panel. Each of the four groups has
 * StudentsWaypoints, StartWaypoints2, StartWaypoints3 or StartWaypoint82 switched off and
 * CompleteStudentsWaypoints switched on. Its parent is also cleared, so the students leave the
 * bus, which is then made kinematic while LevelManager.reach advances.
 */
using UnityEngine;

public class LevelComplete4 : MonoBehaviour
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
                s.GetComponent<StartWaypoints2>().enabled = false;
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
