/*
 * When the player enters this trigger, it sets GameManager.open and switches the students object
 * from StudentsWaypoints to CompleteStudentsWaypoints. It then detaches that object from its
 * parent, makes the player kinematic and increments LevelManager.reach.
 */
using UnityEngine;
using DG.Tweening;

public class SchoolCom2 : MonoBehaviour {

	public GameObject player;

	public GameObject students;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			GameManager.open = true;
			students.GetComponent<StudentsWaypoints> ().enabled = false;
			students.GetComponent<CompleteStudentsWaypoints> ().enabled = true;
			students.transform.parent = null;
			player.GetComponent<Rigidbody> ().isKinematic = true;
			LevelManager.reach ++;
		}
	}
}
