/*
 * Moves this character along points while the static startWalking12 flag is true. Each frame it
 * turns on the "walking" animation, faces the current point and moves toward it at two units per
 * second. Within one unit it steps to the next point, and it never goes past the last. Start
 * clears the flag, and nothing in this class sets it.
 */
using UnityEngine;

public class StartWaypoints2 : MonoBehaviour {

	public GameObject[] points;
	int items;

	public GameObject player;

	int index;
	public static bool startWalking12;

	bool once;

	// Use this for initialization
	void Start () 
	{
		once = true;
		startWalking12 = false;
		player = GameObject.FindGameObjectWithTag ("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (startWalking12)
		{
			gameObject.GetComponent<Animator> ().SetBool ("walking", true);
			var dist = Vector3.Distance (transform.position, points[items].transform.position);
			if (dist > 1) 
			{
				var direction = Quaternion.LookRotation (points [items].transform.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, direction, Time.deltaTime * 100);
				transform.position = Vector3.MoveTowards (transform.position, points [items].transform.position, Time.deltaTime * 2f);
			}
			if (dist <= 1f && items < points.Length-1)
			{
				items ++;
			}
		}
	}
}
