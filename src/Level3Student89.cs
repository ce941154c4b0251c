/*
 * Bus stop trigger: on Player entry it sets stat39, which makes GameManager.OpenDoor start
 * StartWaypoints32 walking. It also raises GameManager.open, parents Lvl34Students to the bus,
 * makes the bus kinematic and advances LevelManager.reach.
 */
using UnityEngine;

public class Level3Student89 : MonoBehaviour
{

    public GameObject[] Lvl34Students;
    public GameObject player;
    public Transform bus;
    public static bool stat39;
    // Use this for initialization
    void Start()
    {
        // Cleared on each scene start because a static keeps its value across scene loads.
        stat39 = false;
        player = GameObject.FindGameObjectWithTag("Player").gameObject;
        bus = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            stat39 = true;
            GameManager.open = true;

            foreach (GameObject s in Lvl34Students)
            {
                s.transform.SetParent(bus);
            }
            player.GetComponent<Rigidbody>().isKinematic = true;
            LevelManager.reach++;
        }
    }
}
