/*
 * Drives the boss as a timed state machine. Think picks nextAction every few seconds, and
 * FixedUpdate runs movement, laser or bubble-gum behaviour by its range: 1 to 10 move, 11 to 15
 * laser, 16 to 20 bubble gum. Each attack shows a warning text and fires 1.5 seconds later through
 * Invoke, with flags keeping one attack from firing again within the same period. While not
 * attacking, the boss faces the player, and that facing chooses the fire position and laser
 * prefab. Think reschedules itself, so the cycle continues until CancelInvoke is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossMove : MonoBehaviour
{
    private Rigidbody2D rigid;
    private Animator anim;
    private SpriteRenderer spriteRenderer;

    public int nextMove;
    public int nextAction;
    public int nextFly;

    public int moveSpeed;
    public float flySpeed;

    public float nextThinkTime;

    public float shootDelay;

    private bool firstIdle = true;

    /// <summary>
    /// Mark that this period's attack has been scheduled or fired; Think clears them when it picks
    /// a new action.
    /// </summary>
    bool bubbleGumDelay;
    bool laserDelay;

    /// <summary>
    /// Set by Laser and BubbleGum and cleared by movement; while set, FixedUpdate leaves flipX
    /// alone so the firing side does not change mid-attack.
    /// </summary>
    bool onAttack = false;
    bool afterWarning = false;

    int beforeAction;

    public Transform FirePosLeft;
    public Transform FirePosRight;

    public GameObject bubbleGumPackageFactory_B;
    public GameObject bubbleGumPackageFactory_G;
    public GameObject bubbleGumPackageFactory_Y;

    public GameObject LaserLeft;
    public GameObject LaserRight;

    public GameObject player;

    public Text LaserWarning;
    public Text BubbleGumWarning;

    Vector3 playerPos;

    public AudioSource auSrc;
    public AudioClip lazer;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        player = GameObject.Find("Player");
        playerPos = player.transform.position;

        LaserWarning.enabled = false;
        BubbleGumWarning.enabled = false;

        Think();
        auSrc = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        // Overrides the action picked by the Think call in Awake, so the first period is spent
        // moving and the next Think sees a movement action as the previous one.
        if (firstIdle)
        {
            nextAction = 1;
            firstIdle = false;
        }

        playerPos = player.transform.position;

        if (!onAttack)
        {
            if (rigid.position.x < playerPos.x)
            {
                spriteRenderer.flipX = true;
            }
            else
            {
                spriteRenderer.flipX = false;
            }
        }

        if (nextAction < 11)  //MoveMent
        {
            onAttack = false;

            anim.SetInteger("FlySpeed", nextMove);
            anim.SetBool("LaserShot", false);
            anim.SetBool("BubbleGum", false);
            rigid.velocity = new Vector2(nextMove * moveSpeed, rigid.velocity.y);
            // Reverses at x below -15 or above 22, keeping the patrol inside that band even when
            // Think picks an outward direction.
            if (rigid.position.x < -15)
            {
                nextMove = 1;
            }
            else if (rigid.position.x > 22)
            {
                nextMove = -1;
            }

            // nextFly 0 rises and 1 sinks; crossing y 3 or -3 flips it, so the boss bobs between
            // those heights.
            if (nextFly == 0)
            {
                transform.Translate(0, flySpeed * Time.deltaTime, 0);
                if (rigid.position.y > 3)
                {
                    nextFly = 1;
                    return;
                }
            }
            else if (nextFly == 1)
            {
                transform.Translate(0, flySpeed * (-1) * Time.deltaTime, 0);
                if (rigid.position.y < -3)
                {
                    nextFly = 0;
                    return;
                }
            }
        }

        else if (nextAction < 16)  // Laser Shoot Action
        {
            rigid.velocity = new Vector2(0, 0);

            if (!afterWarning)
            {
                LaserWarning.enabled = true;
                afterWarning = true;
            }
            
            // This queues another Laser call on each physics step until the first queued call runs
            // and sets laserDelay; the check inside Laser lets only that first call spawn a beam,
            // and the later ones only reassert the attack animation.
            if (!laserDelay)
            {
                Invoke("Laser", 1.5f);
                return;
            }
        }

        else if (nextAction < 21)  // EnergyBlast 
        {
            Debug.Log("In BubbleGum");
            rigid.velocity = new Vector2(0, 0);

            if (!afterWarning)
            {
                BubbleGumWarning.enabled = true;
                afterWarning = true;
            }

            // Two volleys are queued once per period; with nextThinkTime 4 they fire at 1.5 and
            // 3.5 seconds, both before the next Think at 5.5 seconds.
            if (!bubbleGumDelay)
            {
                Invoke("BubbleGum", 1.5f);
                Invoke("BubbleGum", 1.5f + nextThinkTime / 2);
                bubbleGumDelay = true;
            }
        }
    }

    void Laser() // Laser Shoot
    {
        LaserWarning.enabled = false;
        onAttack = true;
        anim.SetBool("LaserShot", true);

        if (!laserDelay)
        {
            auSrc.PlayOneShot(lazer, 1.0f);

            // An unflipped sprite faces left and fires LaserLeft from FirePosLeft; a flipped one
            // fires LaserRight from FirePosRight.
            if (spriteRenderer.flipX == false)
            {
                GameObject LaserShotLeft = Instantiate(LaserLeft);
                LaserShotLeft.transform.position = FirePosLeft.position;
                laserDelay = true;
                return;
            }
            else if (spriteRenderer.flipX == true)
            {
                GameObject LaserShotRight = Instantiate(LaserRight);
                LaserShotRight.transform.position = FirePosRight.position;
                laserDelay = true;
            }
        }
    }

    void BubbleGum() // EnergyBlastAttack
    {
        BubbleGumWarning.enabled = false;
        onAttack = true;
        anim.SetBool("BubbleGum", true);
        // Picks one of three package colours (0 to 2); each of the two queued volleys picks on its
        // own.
        int random = Random.Range(0, 3);
        auSrc.PlayOneShot(lazer, 1.0f);

        // 왼쪽 반경
        if (spriteRenderer.flipX == false)
        {
            Shot(random, FirePosLeft);
            return;
        }
        // 오른쪽 
        else if (spriteRenderer.flipX == true)
        {
            Shot(random, FirePosRight);
            return;
        }
    }

    void Think() // 주기적 호출
    {
        beforeAction = nextAction;
        nextAction = Random.Range(1, 21);            //Movement 10 , shoot 5

        // After an attack, rerolls until a movement action comes up, so two attacks never run back
        // to back.
        if (beforeAction > 10)  //공격스킬 두개를 연달아 하지 못하게 하기 위한 방편
        {
            while (nextAction > 10)    
            {
                nextAction = Random.Range(1, 21);
            }
        }

        // Movement clears both flags; each attack clears only the other attack's flag and
        // animation, leaving its own flag as the previous period left it.
        if (nextAction < 11)
        {
            laserDelay = false;
            bubbleGumDelay = false;
        }

        else if (nextAction < 16)
        {
            anim.SetBool("BubbleGum", false);

            bubbleGumDelay = false;
        }

        else if (nextAction < 21)
        {
            anim.SetBool("LaserShot", false);

            laserDelay = false;
        }

        // Range gives -1, 0, 1 or 2; 0 maps to -1 and 2 to 1, so each direction has a one-in-two
        // chance and the boss never stands still.
        nextMove = Random.Range(-1, 3);
        if (nextMove == 0)
        {
            nextMove = -1;
        }
        else if (nextMove == 2)
        {
            nextMove = 1;
        }

        nextFly = Random.Range(0, 2);

        nextThinkTime = Random.Range(2f, 5f);

        // BossMovement

        afterWarning = false;
        // The extra 1.5 seconds matches the warning delay before an attack fires, so an attack
        // still gets nextThinkTime seconds of its own.
        Invoke("Think", nextThinkTime + 1.5f);
    }

    /// <summary>
    /// Spawns the package prefab for colour 0, 1 or 2 at FirePos, aims its up axis at the player,
    /// then detaches every child and destroys the emptied package; any other colour spawns nothing.
    /// </summary>
    public void Shot(int color, Transform FirePos)
    {
        if (color == 0)  // 연두
        {
            GameObject directional_B = Instantiate(bubbleGumPackageFactory_B);
            directional_B.transform.position = FirePos.position;
            directional_B.transform.up = (player.transform.position - FirePos.position).normalized;

            // Detaching keeps each child's world position and rotation from the aimed package, so
            // the children move on their own after the parent is destroyed; the list also holds
            // the package itself, for which clearing the parent changes nothing.
            foreach (Transform childRenderTransform in directional_B.GetComponentsInChildren<Transform>())
            {
                childRenderTransform.parent = null;
            }

            Destroy(directional_B);
        }

        else if (color == 1)  // 핑크
        {
            GameObject directional_G = Instantiate(bubbleGumPackageFactory_G);
            directional_G.transform.position = FirePos.position;
            directional_G.transform.up = (player.transform.position - FirePos.position).normalized;

            foreach (Transform childRenderTransform in directional_G.GetComponentsInChildren<Transform>())
            {
                childRenderTransform.parent = null;
            }

            Destroy(directional_G);
        }

        else if (color == 2) // 노랑
        {
            GameObject directional_Y = Instantiate(bubbleGumPackageFactory_Y);
            directional_Y.transform.position = FirePos.position;
            directional_Y.transform.up = (player.transform.position - FirePos.position).normalized;

            foreach (Transform childRenderTransform in directional_Y.GetComponentsInChildren<Transform>())
            {
                childRenderTransform.parent = null;
            }

            Destroy(directional_Y);
        }
    }

    /// <summary>
    /// Waits shootDelay seconds of real time, unaffected by Time.timeScale, then clears
    /// bubbleGumDelay.
    /// </summary>
    IEnumerator ShootDelay()
    {
        Debug.Log("Coroutine On");
        yield return new WaitForSecondsRealtime(shootDelay);
        bubbleGumDelay = false;
    }
}
