/*
 * Shows only the current stop marker: Start collects the "Stop"-tagged objects sorted by name and
 * resets reach. Every frame, all markers are hidden except Stops[reach], which the stop triggers
 * advance.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelManager : MonoBehaviour
{
    public static int reach;

    public GameObject[] Stops;
    bool once;
    // Use this for initialization
    void Start()
    {
        once = true;
        reach = 0;
        // Default string order puts "Stop10" before "Stop2".
        Stops = GameObject.FindGameObjectsWithTag("Stop").OrderBy(go => go.name).ToArray();
    }

    // Update is called once per frame
    void Update()
    {
        foreach (GameObject s in Stops)
        {
            s.SetActive(false);
        }
        Stops[reach].SetActive(true);
    }
}
