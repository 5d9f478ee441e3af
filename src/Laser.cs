/*
 * Keeps a spawned laser for the boss's current nextThinkTime seconds, and destroys it at once when
 * bossHP reaches zero.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    BossMove bossmove;
    BossHit bosshit;

    private void Start()
    {
        bossmove = GameObject.Find("Boss").GetComponent<BossMove>();
        bosshit = GameObject.Find("Boss").GetComponent<BossHit>();
        Destroy(gameObject, bossmove.nextThinkTime);
    }

    private void Update()
    {
        if (bosshit.bossHP == 0)
        {
            Destroy(gameObject);
        }
    }
}
