/*
 * Walks this character along the points array once the public static completeWalking flag is set
 * to true. Start resets the flag to false, so walking waits for it to be set again.
 */
using UnityEngine;

public class CompleteStudentsWaypoints : MonoBehaviour {
	public GameObject player;
	public static bool completeWalking;
	bool once;
	public GameObject[] points;
	int items;
	
	// Use this for initialization
	void Start () {
		once = true;
		completeWalking = false;
		player = GameObject.FindGameObjectWithTag("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(completeWalking == true){
			gameObject.GetComponent<Animator> ().SetBool ("walking", true);
			float dist = Vector3.Distance(transform.position, points [items].transform.position);
			
			if (dist > 1f) {
				Quaternion lookRotation = Quaternion.LookRotation (points [items].transform.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, lookRotation, Time.deltaTime * 100f);
				transform.position = Vector3.MoveTowards (transform.position, points [items].transform.position, Time.deltaTime * 2f);
			}
			
			// Moves on to the next point only when within one unit of the current one. The index
			// stops at the last point, so the character halts there and keeps the walking
			// animation.
			if (dist <= 1f && items < points.Length - 1) {
				items++;
			}
		}
	}
	void FixedUpdate(){
	
	}
}
