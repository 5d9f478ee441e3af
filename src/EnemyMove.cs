/*
 * Makes an enemy wander left, right or stand still. Think picks a direction and whether to jump
 * every two to five seconds, then reschedules itself. FixedUpdate applies the speed, casts a
 * two-unit ray down from one unit ahead against the Default layer, and turns at a ledge. Turn
 * reverses direction and restarts the think timer.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    Rigidbody2D rigid;
    Animator anim;
    SpriteRenderer spriteRenderer;
    public int nextMove;
    public int isJump;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        Invoke("Think", 3);
    }

    private void FixedUpdate()
    {
        //move
        rigid.velocity = new Vector2(nextMove * 4, rigid.velocity.y);

        //platform Check
        Vector2 frontVec = new Vector2(rigid.position.x + nextMove, rigid.position.y);
        Debug.DrawRay(frontVec, Vector3.down, new Color(0, 1, 0));
        RaycastHit2D rayHit = Physics2D.Raycast(frontVec, Vector3.down, 2, LayerMask.GetMask("Default"));
        // The vertical-velocity test skips the ledge check while jumping or falling, so open air
        // below does not turn the enemy mid-air.
        if (rayHit.collider == null && rigid.velocity.y == 0)
        {
            Turn();
        }

        if (isJump == 1)
        {
            rigid.AddForce(transform.up * 250);
            isJump = 0;
        }
    }

    void Think()
    {
        //set next active
        nextMove = Random.Range(-1, 2);
        // Jumps on half of the thinks; the force is applied once on the next physics step.
        isJump = Random.Range(0, 2);
        //flip sprite
        anim.SetInteger("WalkSpeed", nextMove);
        if (nextMove != 0)
        {
            spriteRenderer.flipX = nextMove == 1;
        }

        //next recursive
        float nextThinkTime = Random.Range(2f, 5f);
        Invoke("Think", nextThinkTime);
    }

    void Turn()
    {
        nextMove *= -1;
        if (nextMove != 0)
        {
            spriteRenderer.flipX = nextMove == 1;
        }
        // Clears the pending Think so the reversed direction lasts three seconds before a new
        // choice.
        CancelInvoke();
        Invoke("Think", 3);
    }
}
