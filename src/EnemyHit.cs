/*
 * Handles an ordinary enemy taking bullet hits. When enemyHP reaches zero, the enemy is faded,
 * flipped, made non-colliding and knocked upward, and a death sound plays; it is deactivated five
 * seconds later. Each kill lowers a remaining-enemy counter in SceneDirector.
 */
using UnityEngine;

public class EnemyHit : MonoBehaviour
{
    public int enemyHP = 1;

    Rigidbody2D rigid2D;
    SpriteRenderer spriteRenderer;
    BoxCollider2D col;

    public AudioSource auSrc;
    public AudioClip die;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rigid2D = GetComponent<Rigidbody2D>();
        col = GetComponent<BoxCollider2D>();
        auSrc = GetComponent<AudioSource>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Bullet"))
        {
            enemyHP -= 1;
            if (enemyHP == 0)
            {
                Hit();

                // Counters are tried in stage order, so a kill counts against stage 1 while it has
                // enemies left, then stage 2, then stage 3; when all are zero, none changes.
                if(SceneDirector.stage1Mob > 0)
                {
                    SceneDirector.stage1Mob--;
                }
                else if (SceneDirector.stage2Mob > 0)
                {
                    SceneDirector.stage2Mob--;
                }
                else if(SceneDirector.stage3Mob > 0)
                {
                    SceneDirector.stage3Mob--;
                }
            }
        }
    }

    void Hit()
    {
        spriteRenderer.color = new Color(1, 1, 1, 0.5f);
        spriteRenderer.flipY = true;
        // With the collider off, no further bullet hits arrive, so the kill is counted once.
        col.enabled = false;
        rigid2D.AddForce(Vector2.up * 5, ForceMode2D.Impulse);
        Invoke("DeActive", 5f);
        if (rigid2D.position.y < -50)
        {
            Destroy(gameObject);
        }
        auSrc.PlayOneShot(die, 1.0f);
    }

    void DeActive()
    {
        gameObject.SetActive(false);
    }
}
