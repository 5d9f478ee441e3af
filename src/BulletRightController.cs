/*
 * Moves a bullet right by bulletSpeed units every rendered frame, and destroys it when no camera
 * sees it, when it hits an Enemy, or while it touches Ground.
 */
using UnityEngine;

public class BulletRightController : MonoBehaviour
{

    public float bulletSpeed = 0.1f;

    // Update is called once per frame
    void Update()
    {
        // The speed is applied per frame and is not scaled by frame time.
        transform.Translate(this.bulletSpeed, 0f, 0);
    }

    void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }




    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Enemy"))
        {
            Destroy(this.gameObject);
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Ground"))
        {
            Destroy(this.gameObject);
        }
    }
}
