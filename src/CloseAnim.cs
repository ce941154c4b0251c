using UnityEngine;

public class CloseAnim : MonoBehaviour {
	public GameObject[] Students;
	public Transform player;
	int index;

	// Use this for initialization
	void Start () {
		// Needs an object tagged Player when the scene starts.
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		}
	/// <summary>
	/// Any collider entering the trigger parents every student to the player so they ride along.
	/// </summary>
	void OnTriggerEnter(Collider col){
		foreach(GameObject x in Students){
			x.transform.SetParent (player);
		}
		}
	}
