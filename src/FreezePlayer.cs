using UnityEngine;

public class FreezePlayer : MonoBehaviour
{

    public GameObject player;

     int items;

    // Start is called before the first frame update
    void Start()
    {
     // Finds the first object tagged Player at start; the public field set in the inspector is
     // overwritten.
     player = GameObject.FindGameObjectWithTag("Player").gameObject;

    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            GameManager.open = true;
            // Making the body kinematic stops physics from moving it, which holds the player in
            // place while the flag stays set.
            player.GetComponent<Rigidbody>().isKinematic = true;
            LevelManager.reach += 1;
        }
    }
}
