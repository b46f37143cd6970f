/*
 * Spins a coin about its vertical axis after a random 0 to 3 s delay. When the object named Turtle
 * enters its trigger, it sends coin_audio, adds a coin and 2 seconds to the player's shared static
 * counters, then hides itself and schedules regen 90 s later to reactivate it.
 */
using System;
using UnityEngine;

[Serializable]
public class Coins : MonoBehaviour
{
    private float time;

    public Coins()
    {
    }

    public virtual void Start()
    {
        time = UnityEngine.Random.Range(0f, 3f);
    }

    public virtual void Update()
    {
        if (time > 0)
            time -= Time.deltaTime;
        else
            transform.RotateAround(transform.position, Vector3.up, Time.deltaTime * 120);

    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("Turtle"))
        {
            other.gameObject.SendMessage("coin_audio", string.Empty);
            PlayerRelativeControl1.coinCount++;
            PlayerRelativeControl1.time += 2;
            gameObject.SetActive(false);
            Invoke("regen", 90.0f);
        }
    }

    public virtual void regen()
    {
        gameObject.SetActive(true);
    }

}
