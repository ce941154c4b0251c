using UnityEngine;

/// <summary>
/// Moves the agent toward target on every frame while GameManager.openClicked is set.
/// </summary>
public class NavMeshAgentScript : MonoBehaviour 
{
	public Transform target;
	private NavMeshAgent agent;
	// Use this for initialization
	void Start () 
	{
		agent = GetComponent<NavMeshAgent> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GameManager.openClicked)
		{
			agent.SetDestination (target.position);
		}
	}
}
