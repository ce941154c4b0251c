using UnityEngine;

/// <summary>
/// Drives this traffic car along points, back to the first point after the last. PlayerRaycasting
/// disables it to hold the car.
/// </summary>
public class WayPoints : MonoBehaviour {

	public GameObject[] points;
	public float speed = 5f;
	int items;

	// Update is called once per frame
	void Update () 
	{
		var dist = Vector3.Distance (transform.position, points[items].transform.position);
		if (dist > 1) 
		{
			var direction = Quaternion.LookRotation (points [items].transform.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, direction, Time.deltaTime * 100);
			transform.position = Vector3.MoveTowards (transform.position, points [items].transform.position, Time.deltaTime * speed);
		}
		else
		{
			items = (items + 1) % points.Length;
		}
	}
}
