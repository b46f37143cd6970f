/*
 * Spins in place at 60 degrees per second; when the object named gladiator touches it, spawns a
 * particle effect and removes itself.
 */
using System;
using UnityEngine;
[Serializable]
public class star:MonoBehaviour {public GameObject particlePrefab;
 public virtual void Update() {transform.RotateAround(transform.position, Vector3.up, 60 * Time.deltaTime);
    }
  public virtual void OnTriggerEnter(Collider other) {
  	if(other.gameObject.name.Equals("gladiator"))
  		{
  			Instantiate(particlePrefab,transform.position,Quaternion.identity);
  			Destroy(gameObject);
  		}
  }
 }
