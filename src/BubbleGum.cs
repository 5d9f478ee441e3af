/*
 * Moves a bubble-gum projectile along its own up axis by bubbleGumSpeed units each frame, and
 * destroys it when it hits the player, leaves every camera's view, or the boss's hit points reach
 * zero.
 */
using UnityEngine;

public class BubbleGum : MonoBehaviour
{
    public float bubbleGumSpeed = 0.05f;

    BossHit bosshit;

    private void Start()
    {
        bosshit = GameObject.Find("Boss").GetComponent<BossHit>();
    }

    private void Update()
    {
        if (bosshit.bossHP == 0)
        {
            Destroy(gameObject);
        }

        transform.position = transform.position + transform.up * bubbleGumSpeed;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            Destroy(gameObject);
        }
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
