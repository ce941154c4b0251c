/*
 * Destroys its own game object after m_TimeOut seconds, one by default, counted from Awake.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField] private bool m_DetachChildren;
        [SerializeField] private float m_TimeOut = 1f; 


        private void Awake()
        {
		
			Invoke("DestroyNow",m_TimeOut);
		
        }



        private void DestroyNow()
        {
            // Detaching first leaves the children in the scene, so only this object is removed.
            if (m_DetachChildren)
            {
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
