/*
 * Counts bullet hits against the boss and handles its defeat when bossHP reaches zero. On defeat
 * the sprite is faded and the collider and BossMove script are turned off. Queued attacks and
 * their warnings are cleared, and the body becomes dynamic so it falls. The boss gauge and label
 * are hidden, and the object is deactivated five seconds later. Other scripts poll bossHP for zero
 * to react to the defeat.
 */
using UnityEngine;

public class BossHit : MonoBehaviour
{
    private GameObject bossGauge;
    private GameObject BossLabel;

    /// <summary>
    /// Starts at 20, and each collision with a Bullet-tagged object removes one point; the defeat
    /// branch runs only on the hit that makes it exactly zero.
    /// </summary>
    public int bossHP = 20;

    private Rigidbody2D rigid2D;
    private SpriteRenderer spriteRenderer;
    private BoxCollider2D col;
    private BossMove bossmove;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rigid2D = GetComponent<Rigidbody2D>();
        col = GetComponent<BoxCollider2D>();
        bossmove = GameObject.Find("Boss").GetComponent<BossMove>();

        bossGauge = GameObject.Find("bossHP");
        BossLabel = GameObject.Find("BossLabel");
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Bullet"))
        {
            bossHP -= 1;
            if (bossHP == 0)
            {
                spriteRenderer.color = new Color(1, 1, 1, 0.5f);
                // With the collider off, no further hits arrive, so bossHP stays at zero instead
                // of going negative and the defeat runs once.
                col.enabled = false;
                bossmove.enabled = false;
                // Disabling does not stop calls already queued, so a pending attack is dropped and
                // its warning hidden here.
                bossmove.CancelInvoke();
                bossmove.LaserWarning.enabled = false;
                bossmove.BubbleGumWarning.enabled = false;
                rigid2D.bodyType = RigidbodyType2D.Dynamic;
                Invoke("DeActive", 5f);
                if (rigid2D.position.y < -50)
                {
                    Destroy(gameObject);
                }

                bossGauge.SetActive(false);
                BossLabel.SetActive(false);
            }
        }
    }

    private void DeActive()
    {
        gameObject.SetActive(false);
    }
}
