/*
 * When the player enters this trigger, it sets GameManager.open and the static com1 flag. It moves
 * both student groups from their walking scripts to Level5StudentsCom and detaches them from their
 * parents. It then makes the player's rigidbody kinematic and adds one to LevelManager.reach,
 * which grows again on every entry.
 */
using UnityEngine;
using DG.Tweening;

public class School1Com : MonoBehaviour {

	public static bool com1;

	public GameObject[] students;
	public GameObject[] students1;
	public GameObject player;

	// Use this for initialization
	void Start () {
		com1 = false;
		player = GameObject.FindGameObjectWithTag ("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player") 
		{
			GameManager.open = true;
			com1 = true;
			foreach (GameObject s in students)
			{
				s.GetComponent<StartWaypoints3> ().enabled = false;
				s.GetComponent<Level5StudentsCom> ().enabled = true;
				s.transform.parent = null;
			}

			foreach (GameObject s in students1)
			{
				s.GetComponent<StartWaypoint84> ().enabled = false;
				s.GetComponent<Level5StudentsCom> ().enabled = true;
				s.transform.parent = null;
			}

			player.GetComponent<Rigidbody> ().isKinematic = true;
			LevelManager.reach ++;
		}
	}
}
