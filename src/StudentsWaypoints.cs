using UnityEngine;

/// <summary>
/// Walks this student along points once startWalking is set. The flag is static, so one setting
/// starts every instance.
/// </summary>
public class StudentsWaypoints : MonoBehaviour {

	public GameObject[] points;
	int items;

	public GameObject player;

	public static bool startWalking;

	// Use this for initialization
	void Start () 
	{
		startWalking = false;
		player = GameObject.FindGameObjectWithTag ("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (startWalking)
		{
			gameObject.GetComponent<Animator> ().SetBool ("walking", true);
			var dist = Vector3.Distance (transform.position, points[items].transform.position);
			if (dist > 1) 
			{
				var direction = Quaternion.LookRotation (points [items].transform.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, direction, Time.deltaTime * 100);
				transform.position = Vector3.MoveTowards (transform.position, points [items].transform.position, Time.deltaTime * 2f);
			}
			// At the last point it stays put.
			if (dist <= 1f && items < points.Length-1)
			{
				items ++;
			}
		}
	}
}
