using UnityEngine;

public class ChangeTextureOffset : MonoBehaviour {

	public Renderer rend;
	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {

		//animates the texture object to create a realistic road lines 

		float offset = Time.time * 0.5f;
		// Scrolls one full texture width every 2 seconds. rend.material gives this renderer its
		// own material copy.
		rend.material.mainTextureOffset = new Vector2(-offset, 0);
	
	}
}
