/*
 * Drives one keyboard-controlled fighter: Update only records walk-key releases, while FixedUpdate
 * reads held keys each physics step to jump, fire a bullet prefab on the facing side, push the
 * body sideways up to a speed cap, and stop sideways motion when needed. Collision callbacks on
 * tagged objects set the onGround flag that gates jumping, and a bullet collision calls Hit, which
 * lowers hp, knocks the body back and changes layer and transparency for one second. Once hp
 * reaches zero, input handling stops, the dead sprite is shown, and two seconds later Victory
 * writes static fields on CutSceneManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerController1P : MonoBehaviour
{
    private Rigidbody2D rigid2D;
    private Animator anim;
    private SpriteRenderer spriteRenderer;
    public Sprite deadImage;
    /// <summary>
    /// Lowered by one per bullet collision; death fires only when it equals exactly zero, so
    /// starting at 10 takes ten hits.
    /// </summary>
    public int       hp_1P = 10; 
    public float jumpForce = 500f;
    public float walkForce = 100f;
    public float maxWalkSpeed = 4f;
    public float shootDelay = 0.5f;
    /// <summary>
    /// 1 means facing right and -1 left; it picks the bullet prefab and the side it spawns on.
    /// </summary>
    private int direction = 1;
    /// <summary>
    /// ending is set with active = false on death and cleared once Victory is scheduled, so the
    /// dead branch schedules it a single time.
    /// </summary>
    private bool ending = false, onDelay = false, onGround = false;//각종 조작 방식.
    bool active = true;
    bool walkKeyUp = false; //이동 키를 뗐는지 (Update에서 받고 다음 FixedUpdate에서 씀)

    public GameObject BulletPrefabLeft, BulletPrefabRight; //총알 왼쪽 오른쪽
    public AudioSource auSrc;
    //공격,피격,점프,사망 사운드
    public AudioClip attack, hurt, jump, die;
    FadeManager fademanager;

    private void Awake()
    {
        rigid2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        fademanager = GameObject.Find("FadeManager").GetComponent<FadeManager>();
        auSrc = GetComponent<AudioSource>();
    }

    // A walk key release lasts one rendered frame, which may run no physics step, so it is kept
    // here until the next FixedUpdate stops the walk.
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.A))
        {
            walkKeyUp = true;
        }
    }

    void FixedUpdate()   //키 조작법,좌우이동,점프,공격,죽음,빠른이동 방지
    {
        if (active)
        {
            //점프 관련
            if (Input.GetKey(KeyCode.K) && onGround)
            {
                anim.SetBool("jump", true);
                rigid2D.AddForce(transform.up * jumpForce);
                onGround = false;
                auSrc.PlayOneShot(jump, 1.0f);
            }

            //총알 관련
            if (Input.GetKey(KeyCode.J))
            {
                // ShootDelay clears onDelay after shootDelay seconds, so holding J fires at most
                // once per 0.5 s by default.
                if (!onDelay)
                {
                    auSrc.PlayOneShot(attack, 1.0f);
                    if (direction == 1)
                    {
                        GameObject instance = Instantiate(BulletPrefabRight);
                        // The bullet appears one unit ahead of the player on the facing side.
                        instance.transform.position = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z);
                        anim.SetTrigger("shoot");
                    }
                    else if (direction == -1)
                    {
                        GameObject instance = Instantiate(BulletPrefabLeft);
                        instance.transform.position = new Vector3(transform.position.x - 1, transform.position.y, transform.position.z);
                        anim.SetTrigger("shoot");
                    }
                    onDelay = true;
                    StartCoroutine(ShootDelay());
                }
            }

            //움직이기 관련
            int vx = 0;
            // When D and A are both held, this else-if lets D win for facing, but movement is
            // cancelled further down.
            if (Input.GetKey(KeyCode.D))
            {
                direction = 1;
                vx = 1;
                spriteRenderer.flipX = false;
            }
            else if (Input.GetKey(KeyCode.A))
            {
                direction = -1;
                vx = -1;
                spriteRenderer.flipX = true;
            }

            float SpeedValue = Mathf.Abs(rigid2D.velocity.x);
            anim.SetFloat("speed", SpeedValue);

            // The cap is checked before pushing, so the last push can carry speed somewhat past
            // maxWalkSpeed.
            if (SpeedValue < maxWalkSpeed&&!(Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.A)))
            {
                rigid2D.AddForce(transform.right * vx * walkForce);
            }




            // The flag is cleared first so one release stops the walk once; vertical velocity is
            // kept so a jump continues.
            if (walkKeyUp)
            {
                walkKeyUp = false;
                rigid2D.velocity = new Vector2(0, rigid2D.velocity.y);
            }
            // Holding both keys zeroes sideways velocity every step, so the player stands still.
            if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.A))
            {
                rigid2D.velocity = new Vector2(0, rigid2D.velocity.y);
            }
        }
        else  // 죽으면 뒤질 수 있게
        {
            // Runs every step while dead; the animator is turned off so it stops driving the
            // sprite set below.
            anim.enabled = false;
            spriteRenderer.sprite = deadImage;
            spriteRenderer.color = new Color(1, 1, 1, 0.5f);
            if (ending)
            {
          
                Invoke("Victory", 2f);
                ending = false;

            }
        }
    }

    private void OnCollisionEnter2D(Collision2D col)      //점프 장애물 충돌 관련
    {
        if (col.gameObject.tag.Equals("Ground"))
        {
            // A Ground contact only counts as landing when vertical velocity is exactly zero on
            // entry.
            if (rigid2D.velocity.y == 0)
            {
                anim.SetBool("jump", false);
                onGround = true;
            }
        }

        if (col.gameObject.tag == "Bullet")
        {
            auSrc.PlayOneShot(hurt, 0.001f);
            Hit(col.transform.position);
        }

    }
    private void OnCollisionStay2D(Collision2D col)
    {
        // Airground is rechecked on every contact step, so onGround returns once vertical motion
        // stops on it.
        if (col.gameObject.tag.Equals("Airground"))
        {
            if (rigid2D.velocity.y == 0)
            {
                anim.SetBool("jump", false);
                onGround = true;
            }
        }

    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Airground"))
        {
            if (rigid2D.velocity.y != 0)
            {
                anim.SetBool("jump", true);
                onGround = false;
            }
        }

    }

    IEnumerator ShootDelay()    //샷 딜레이
    {
        // Real-time wait, so the delay ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(shootDelay);
        onDelay = false;
    }

    private void Hit(Vector2 targetPos)      //피격 판정
    {
        hp_1P--;
        // Hits after death push hp below zero, which fails this check, so the death path cannot
        // repeat.
        if (hp_1P == 0)
        {
            auSrc.PlayOneShot(die, 1.0f);
            active = false;
            ending= true;
        }
        // Layer 7 with half alpha lasts until OffHit restores layer 6 and full alpha one second
        // later.
        gameObject.layer = 7;
        spriteRenderer.color = new Color(1, 1, 1, 0.5f);
        // Knockback points away from the bullet: player x 2 and bullet x 3 give dirc -1 and
        // impulse (-3, 3); equal x also gives -1.
        int dirc = transform.position.x - targetPos.x > 0 ? 1 : -1;
        rigid2D.AddForce(new Vector2(dirc, 1) * 3, ForceMode2D.Impulse);
        Invoke("OffHit", 1f);
    }

    private void OffHit()
    {
        gameObject.layer = 6;
        spriteRenderer.color = new Color(1, 1, 1, 1);
    }

    void Victory()
    {
        // Only writes static state on CutSceneManager; nothing here reads it back.
        CutSceneManager.cutSceneStart = true;
        CutSceneManager.stageNum = 4;
    }


}
