using UnityEngine;
using System.Collections;

/// <summary>
/// Pauses four traffic cars for 8 seconds when a ray from this object hits the Player.
/// </summary>
public class PlayerRaycasting : MonoBehaviour {

	public GameObject Car1;
	public GameObject Car2;
	public GameObject Car3;
	public GameObject Car4;

	bool deploy;

	// Use this for initialization
	void Start () {
		deploy = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		RaycastHit hit;

		// The length of 10 only affects the debug line; the Raycast itself has no distance limit.
		Vector3 fwd = transform.TransformDirection (Vector3.forward) * 10;
		Debug.DrawRay (transform.position, fwd, Color.green);

		// deploy is set while the cars are held, so a hit starts no new coroutine until they move again.
		if (!deploy && Physics.Raycast (transform.position, fwd, out hit)) 
		{
			if (hit.collider.gameObject.tag == "Player")
			{
				deploy = true;
				StartCoroutine ("CarsMoving");
			}
		}
	}

	/// <summary>
	/// Turns off the WayPoints component on each car and turns it back on after 8 seconds of scaled
	/// time.
	/// </summary>
	IEnumerator CarsMoving()
	{
		Car1.GetComponent<WayPoints> ().enabled = false;
		Car2.GetComponent<WayPoints> ().enabled = false;
		Car3.GetComponent<WayPoints> ().enabled = false;
		Car4.GetComponent<WayPoints> ().enabled = false;
		yield return new WaitForSeconds (8);
		Car1.GetComponent<WayPoints> ().enabled = true;
		Car2.GetComponent<WayPoints> ().enabled = true;
		Car3.GetComponent<WayPoints> ().enabled = true;
		Car4.GetComponent<WayPoints> ().enabled = true;
		deploy = false;
	}


}
