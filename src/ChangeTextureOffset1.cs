using UnityEngine;

public class ChangeTextureOffset1 : MonoBehaviour {

	public Renderer rend;
	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		float offset = Time.time * 0.5f;
		// A positive offset scrolls opposite to ChangeTextureOffset, one tile every 2 seconds.
		rend.material.mainTextureOffset = new Vector2(offset, 0);
		
	}
}
