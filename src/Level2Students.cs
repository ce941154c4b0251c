/*
 * Acts as a bus stop: when the Player-tagged bus enters, it raises GameManager.open and parents
 * the listed students to the bus so they ride along. It then makes the bus rigidbody kinematic and
 * advances LevelManager.reach.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Level2Students : MonoBehaviour
{

    public GameObject player;
   public GameObject[] students;
    public Transform bus;


    int i;
    void Start()
    {
        bus = GameObject.FindGameObjectWithTag("Player").transform;
        player = GameObject.FindGameObjectWithTag("Player").gameObject;
    }

    void Update()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            GameManager.open = true;


            foreach (GameObject s in students)
            {
                s.transform.SetParent(bus);
            }
            player.GetComponent<Rigidbody>().isKinematic = true;
            // Each Player entry counts, so entering again advances reach again.
            LevelManager.reach++;
		}
    }
}
