/*
 * Walks this student along the points array once the static completeWalking1 is set, which
 * GameManager.OpenDoor does when School1Com.com1 is true.
 */
using UnityEngine;

public class Level5StudentsCom : MonoBehaviour
{

    public GameObject player;
     public GameObject[] points;

    int items = 0;

    public static bool completeWalking1;
    bool once;
    // Use this for initialization
    void Start()
    {
        once = true;
        completeWalking1 = false;
        player = GameObject.FindGameObjectWithTag("Player").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (completeWalking1 == true)
        {
            gameObject.GetComponent<Animator>().SetBool("walking", true);
            float distance = Vector3.Distance(transform.position, points[items].transform.position);
            if (distance > 1f)
            {
                Quaternion rot = Quaternion.LookRotation(points[items].transform.position - transform.position);
                // Slerp clamps its factor to 1, so at 60 fps (Time.deltaTime*100 ≈ 1.7) the
                // student faces the point at once; it then moves 2 units per second.
                transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 100);
                transform.position = Vector3.MoveTowards(transform.position, points[items].transform.position, Time.deltaTime * 2f);
            }
            if (distance <= 1f)
            {
                // Within 1 unit the student moves on to the next point and stops at the last one:
                // with 3 points the index goes 0, 1, 2 and stays there.
                if (items < points.Length - 1)
                    items++;
            }
        }
    }
}
