/*
 * Casts straight down from 10 units above the object on every fixed step, and keeps ground_hit
 * true while the hit is within 10.3, that is at most 0.3 below the object. The same cast parents
 * the object to a Moving_Bridge beneath it, so it rides along, and unparents it over anything
 * else.
 */
using System;
using UnityEngine;

[Serializable]
public class GroundHit : MonoBehaviour
{
    public bool ground_hit;

    public GroundHit()
    {
        ground_hit = true;
    }

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        float distance = GetDistance();
        if (!(distance > 10.3))
            ground_hit = true;
        else if (ground_hit)
            ground_hit = false;
    }

    public virtual float GetDistance()
    {
        RaycastHit hit = default(RaycastHit);
        Debug.DrawRay(new Vector3(transform.position.x, transform.position.y + 10, transform.position.z), Vector3.down * 100, Color.green);
        Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 10, transform.position.z), Vector3.down, out hit, 100);
        if (hit.transform != null)
        {
            if (hit.transform.tag.Equals("Moving_Bridge"))
                gameObject.transform.parent = hit.transform;
            else if (gameObject.transform.parent != null)
                gameObject.transform.parent = null;
        }
        // With no hit the distance stays 0, so FixedUpdate counts missing ground as grounded.
        return hit.distance;
    }

}
