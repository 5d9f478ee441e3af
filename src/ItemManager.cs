/*
 * Removes this object when it collides with anything tagged Player.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            Destroy(gameObject);
        }
    }
}
