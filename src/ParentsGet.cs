using UnityEngine;
using DG.Tweening;

/// <summary>
/// Has no behaviour; it only exists to be attached as a component.
/// </summary>
public class ParentsGet : MonoBehaviour {



	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
