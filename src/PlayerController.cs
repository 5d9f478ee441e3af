/*
 * Drives one character that two players take turns controlling. playerRole chooses which key set
 * FixedUpdate reads: D/A, K and Keypad1 for 1P, or the arrows, Keypad2 and J for 2P. The role
 * flips after five jumps or seven shots, and the matching UI director is told to swap its image.
 * Collisions handle landing, damage with knockback and a temporary layer and tint change, healing
 * items, and portals that start a fade and load the next scene one second later. The scene-load
 * and hit-recovery methods are reached only through Invoke by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Counts down with each jump. At 0, FixedUpdate flips playerRole and resets it to 5.
    /// </summary>
    public int jumpCount = 5;
    /// <summary>
    /// Counts down with each bullet fired. At 0, FixedUpdate flips playerRole and resets it to 7.
    /// </summary>
    public int shootCount = 7;
    /// <summary>
    /// Raised by items, capped at 10, and lowered by one per hit. Reaching exactly 0 loads the Dead
    /// scene.
    /// </summary>
    public int hp = 10;
    Rigidbody2D rigid2D;                // RigidBody2D型の変数
    Animator anim;                      // Animator型の変数
    SpriteRenderer spriteRenderer;
    public bool playerRole = true;      // 1Pの時にtrue
    public float jumpForce = 400f;      // ジャンプ時に加える力
    public float walkForce = 100f;      // 歩行時に加える力
    public float maxWalkSpeed = 4f;     // 歩行時の最高速度
    public float shootDelay = 0.5f;
    /// <summary>
    /// Set when a bullet is fired and cleared by the ShootDelay coroutine. While it is true, the
    /// shoot key is ignored.
    /// </summary>
    bool onDelay = false;              // 現在操作できない状態かどうか
    /// <summary>
    /// Set only by the collision callbacks and cleared by a jump or by leaving an Airground.
    /// </summary>
    bool onGround = false;             // Groundに乗っているかどうかを判定する
    bool walkKeyUp = false;            // 左右移動キーが離されたか (Update で拾い、次の FixedUpdate で使う)
    /// <summary>
    /// Is only ever 1 (right) or -1 (left), and starts at 1. It picks the bullet prefab and which
    /// side of the player it spawns on.
    /// </summary>
    int direction = 1;
    private GameObject UI;
    private GameObject portal;

    // 弾丸のprefab
    public GameObject BulletPrefabLeft;
    public GameObject BulletPrefabRight;

    private FadeManager fademanager;

    //サウンド関連
    public AudioSource auSrc;

    public AudioClip attack;
    public AudioClip hurt;
    public AudioClip heal;
    public AudioClip jump;
    public AudioClip change;
    public AudioClip die;

    // 初期化処理
    void Awake()
    {
        // Rigidbody2Dを取ってくる
        rigid2D = GetComponent<Rigidbody2D>();
        // アタッチされているAnimatorを取ってくる
        anim = GetComponent<Animator>();
        // アタッチされているSpriteRendererを取ってくる
        spriteRenderer = GetComponent<SpriteRenderer>();
        // フェイドマネージャーを最初に取ってきて色の変更処理をします
        this.fademanager = GameObject.Find("FadeManager").GetComponent<FadeManager>();

        //UIキャンバスを取得
        this.UI = GameObject.Find("UI");
        // The object named portal is looked up once here; no method in this class reads it.
        this.portal = GameObject.Find("portal");

        //サウンド関連
        this.auSrc = GetComponent<AudioSource>();
    }

    // A walk key release lasts one rendered frame, which may run no physics step, so it is kept
    // here until the next FixedUpdate stops the walk.
    void Update()
    {
        // The ternary picks the key pair by the current role, so releasing a key that belongs to
        // the other player's set is ignored.
        if (this.playerRole ? Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.A)
                            : Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.LeftArrow))
        {
            this.walkKeyUp = true;
        }
    }

    // Physics関連の処理はここで行う
    void FixedUpdate()
    {
        // Both branches run the same steps with different keys: jump, shoot, walk, then stop
        // horizontal motion on key release or when both directions are held.
        if (this.playerRole == true)
        {
            //1Pの場合に動作
            if (Input.GetKey(KeyCode.K) && this.onGround)
            {
                //ジャンプモーション
                anim.SetBool("jump", true);
                //上方向に力を加える
                rigid2D.AddForce(transform.up * this.jumpForce);
                // Cleared at once so that holding the jump key cannot add jumpForce again on the
                // next physics steps. Only a landing callback sets it back.
                onGround = false;
                // This counter is shared across roles. If 1P jumps three times (leaving 2) and a
                // shot then flips the role, 2P's turn ends after two more jumps.
                jumpCount--;

                //サウンド関連
                auSrc.PlayOneShot(jump);
            }

            //ゲージを使って弾を発射
            if (Input.GetKey(KeyCode.Keypad1) && !this.onDelay)
            {
                //サウンド関連
                auSrc.PlayOneShot(attack);

                //キャラの向いている方向によって飛ぶほう向を変化させる
                if (this.direction == 1)
                {
                    //弾丸Prefabから弾丸のインスタンスを作成
                    GameObject bullet = Instantiate(BulletPrefabRight);

                    //弾丸の初期位置をこのスクリプトがアタッチされているオブジェクトの位置から1m右にする
                    bullet.transform.position = new Vector3(transform.position.x + 1f,
                                                            transform.position.y,
                                                            transform.position.z);

                    //弾丸を発射
                    anim.SetTrigger("shoot");
                    // Each shot counts toward the role swap. The shot itself depends on direction
                    // being exactly 1 or -1.
                    this.shootCount--;
                }
                else if (this.direction == -1)
                {
                    //弾丸Prefabから弾丸のインスタンスを作成
                    GameObject bullet = Instantiate(BulletPrefabLeft);

                    //弾丸の初期位置をこのスクリプトがアタッチされているオブジェクトの位置から1m左にする
                    bullet.transform.position = new Vector3(transform.position.x - 1f,
                                                            transform.position.y,
                                                            transform.position.z);

                    //弾丸を発射
                    anim.SetTrigger("shoot");
                    this.shootCount--;
                }
                //貫通遅延
                this.onDelay = true;
                // The coroutine waits shootDelay seconds of real time, ignoring timeScale, so a
                // held key fires at most one bullet per delay, e.g. every 0.5 s.
                StartCoroutine(this.ShootDelay());
            }

            // Stays 0 when neither direction key is held, so the AddForce below adds nothing.
            int key = 0;
            // 左右の移動
            if (Input.GetKey(KeyCode.D))
            {
                key = 1;
                this.direction = 1;
                anim.SetBool("left", false);
            }
            else if (Input.GetKey(KeyCode.A))
            {
                key = -1;
                this.direction = -1;
                anim.SetBool("left", true);   //左向きになるように
            }
            // プレイヤーの速度
            float speedx = Mathf.Abs(this.rigid2D.velocity.x);
            // The animator gets the absolute speed, so walking left and right drive the same speed
            // value.
            anim.SetFloat("speed", speedx);

            // The cap is checked before pushing. At a speed of 3.9 with a cap of 4 the full
            // walkForce is still added, so speed can end a step somewhat above the cap.
            if (speedx < this.maxWalkSpeed)
            {
                //左右同時押下の場合は力を加えない
                if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.A))
                {

                }
                else
                {
                    // With an unrotated transform and key = -1, this adds a force of (-100, 0) at
                    // the default walkForce.
                    this.rigid2D.AddForce(transform.right * key * this.walkForce);
                }

            }

            // 左右移動キーが押されていた場合、その適用を終了させる
            if (this.walkKeyUp)
            {
                this.walkKeyUp = false;
                // Only x is zeroed and y is kept, so releasing a walk key stops sliding without
                // cutting a jump or fall short.
                this.rigid2D.velocity = new Vector2(0, this.rigid2D.velocity.y);
            }

            //左右同時押下対策
            if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.A))
            {
                // With both keys held, no force is added above, and this also removes any leftover
                // horizontal speed on every step.
                this.rigid2D.velocity = new Vector2(0, this.rigid2D.velocity.y);
            }
        }
        else if (this.playerRole == false)
        {
            //2Pの場合に動作
            if (Input.GetKey(KeyCode.Keypad2) && this.onGround)
            {
                //サウンド関連
                auSrc.PlayOneShot(jump);

                //ジャンプモーション
                anim.SetBool("jump", true);
                //上方向に力を加える
                rigid2D.AddForce(transform.up * this.jumpForce);
                onGround = false;
                // A jump counts toward the role swap in this role too.
                jumpCount--;
            }

            //貫通遅延
            if (Input.GetKey(KeyCode.J) && !this.onDelay)
            {
                //サウンド関連
                auSrc.PlayOneShot(attack);

                //キャラの向いている方向によって飛ぶほうを変化させる
                if (this.direction == 1)
                {
                    //弾丸Prefabから弾丸のインスタンスを作成
                    GameObject bullet = Instantiate(BulletPrefabRight);

                    //弾丸の初期位置をこのスクリプトがアタッチされているオブジェクトの位置から1m右にする
                    bullet.transform.position = new Vector3(transform.position.x + 1f,
                                                            transform.position.y,
                                                            transform.position.z);

                    //弾丸を発射
                    anim.SetTrigger("shoot");
                    this.shootCount--;
                }
                else if (this.direction == -1)
                {
                    //弾丸Prefabから弾丸のインスタンスを作成
                    GameObject bullet = Instantiate(BulletPrefabLeft);

                    //弾丸の初期位置をこのスクリプトがアタッチされているオブジェクトの位置から1m左にする
                    bullet.transform.position = new Vector3(transform.position.x - 1f,
                                                            transform.position.y,
                                                            transform.position.z);

                    //弾丸を発射
                    anim.SetTrigger("shoot");
                    this.shootCount--;
                }
                //貫通遅延
                this.onDelay = true;
                // This follows the same delay rule as 1P, since onDelay is shared across roles.
                StartCoroutine(this.ShootDelay());
            }

            // Reading the arrow keys here means that D/A and the other player's keys have no
            // effect while 2P holds the role.
            int key = 0;
            // 左右の移動
            if (Input.GetKey(KeyCode.RightArrow))
            {
                key = 1;
                this.direction = 1;
                anim.SetBool("left", false);
            }
            else if (Input.GetKey(KeyCode.LeftArrow))
            {
                key = -1;
                this.direction = -1;
                anim.SetBool("left", true);   //左向きになるように
            }
            // プレイヤーの速度
            float speedx = Mathf.Abs(this.rigid2D.velocity.x);
            anim.SetFloat("speed", speedx);

            if (speedx < this.maxWalkSpeed)
            {
                //左右同時押下の場合は力を加えない
                if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
                {
                }
                else
                {
                    this.rigid2D.AddForce(transform.right * key * this.walkForce);
                }

            }

            // 左右移動キーが押されていた場合、その適用を終了させる
            if (this.walkKeyUp)
            {
                this.walkKeyUp = false;
                this.rigid2D.velocity = new Vector2(0, this.rigid2D.velocity.y);
            }

            //左右同時押下対策
            if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
            {
                this.rigid2D.velocity = new Vector2(0, this.rigid2D.velocity.y);
            }
        }

        // Checked every physics step, after the input for this step has been handled. After the
        // flip, the other key set is read from the next step on.
        if (this.jumpCount == 0)
        {
            auSrc.PlayOneShot(change);
            this.playerRole = !this.playerRole;
            this.jumpCount = 5;

            //UIの画像入れ替え
            if (SceneDirector.stage3Mob > 0)
            {
                this.UI.GetComponent<UIDirector>().Imageswap();
            }
            else if(SceneDirector.stage3Mob == -2)
            {
                this.UI.GetComponent<UIDirectorBoss>().Imageswap();
            }
        }

        // If a jump and a shot both reach 0 in the same step, the role flips twice and returns to
        // the same player, and the UI image is swapped twice.
        if (this.shootCount == 0)
        {
            auSrc.PlayOneShot(change);
            this.playerRole = !this.playerRole;
            this.shootCount = 7;

            //UIの画像入れ替え
            if (SceneDirector.stage3Mob > 0)
            {
                this.UI.GetComponent<UIDirector>().Imageswap();
                // Ends FixedUpdate early; no statement follows the swap in this method, so nothing
                // is skipped.
                return;
            }
            else if (SceneDirector.stage3Mob == -2)
            {
                this.UI.GetComponent<UIDirectorBoss>().Imageswap();
            }
        }


    }

    // コライダーと接触した際に呼び出される
    void OnCollisionEnter2D(Collision2D col)
    {
        //「Ground」タグに触れている時のみジャンプ出来るように
        if (col.gameObject.tag.Equals("Ground") && this.rigid2D.velocity.y == 0)
        {
            // A Ground contact counts as landing only if vertical velocity is exactly 0 at that
            // moment. A contact while still moving leaves onGround false.
            anim.SetBool("jump", false);
            onGround = true;
        }
        //enemyに当たったら1ライフ減る
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "BubbleGum" || col.gameObject.tag == "Laser")
        {
            // This plays hurt at volume 0.001; Hit plays it again at full volume.
            auSrc.PlayOneShot(hurt,0.001f);
            // The hitter's position is passed so that Hit can push the player away from it.
            this.Hit(col.transform.position);
        }
        //ポータルからフィールドに戻る
        if (col.gameObject.tag.Equals("Portal"))
        {
            // The stages are tested in order, and only the first counter found at -1 acts. Setting
            // it to -2 keeps later portal contacts from starting the same transition again.
            if (SceneDirector.stage1Mob == -1)
            {
                CutSceneManager.stageNum = 0;//次のシーン用のOPイベント
                this.fademanager.sceneMove = true;
                // Invoke calls ToStage2 by name after one second, while the fade runs; renaming
                // that method breaks this call without a compile error.
                Invoke("ToStage2", 1f);
                SceneDirector.stage1Mob = -2;
            }
            else if (SceneDirector.stage2Mob == -1)
            {
                CutSceneManager.stageNum = 0;//次のシーン用のOPイベント
                this.fademanager.sceneMove = true;
                Invoke("ToStage3", 1f);
                SceneDirector.stage2Mob = -2;
            }
            else if (SceneDirector.stage3Mob == -1)
            {
                // The final stage sets the cut-scene number to 2, where the other stages set 0.
                CutSceneManager.stageNum = 2;//次のシーン用のOPイベント
                this.fademanager.sceneMove = true;
                Invoke("ToFinal", 1f);
                SceneDirector.stage3Mob = -2;
            }
        }

        //アイテム回収
        if (col.gameObject.tag.Equals("Item"))
        {
            auSrc.PlayOneShot(heal);
            // For example, hp 9 becomes 11 here and is then clamped to 10.
            this.hp += 2;
            if (this.hp > 10)
            {
                this.hp = 10;
            }
        }
    }

    //落下床をすり抜ける処理
    void OnCollisionStay2D(Collision2D col)
    {
        // This runs on every physics step of contact, so landing on an Airground counts as soon as
        // vertical velocity reaches 0, not just at first touch.
        if (col.gameObject.tag.Equals("Airground") && this.rigid2D.velocity.y == 0 )
        {
            anim.SetBool("jump", false);
            this.onGround = true;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        // Leaving an Airground while vertical velocity is exactly 0 leaves onGround unchanged.
        if (col.gameObject.tag.Equals("Airground") && this.rigid2D.velocity.y != 0 )
        {
            anim.SetBool("jump", true);
            this.onGround = false;
        }
    }
        
    // 弾丸の発射を遅らせるプログラム
    IEnumerator ShootDelay()
    {
        //shootDelayで指定した時間だけ待つ
        yield return new WaitForSecondsRealtime(this.shootDelay);
        //弾丸発射可能状態に戻す
        this.onDelay = false;
        yield break;
    }

    /// <summary>
    /// Applies one point of damage and then a knockback impulse. It is used only by
    /// OnCollisionEnter2D.
    /// </summary>
    private void Hit(Vector2 targetPos)
    {
        auSrc.PlayOneShot(hurt);
        this.hp--;
        // The test is for exactly 0. Since hp drops by one from at most 10, a run of hits reaches
        // 0 rather than skipping past it.
        if (this.hp == 0)
        {
            CutSceneManager.stageNum = 0;
            // LoadScene completes in the next frame, so the rest of this method still runs. hp is
            // reset to 10 after the call is made.
            SceneManager.LoadScene("Dead");
            this.hp = 10;
        }
        // Switches to layer 7 with a half-transparent sprite. OffHit restores layer 6 and full
        // opacity one second later.
        gameObject.layer = 7;
        this.spriteRenderer.color = new Color(1f, 1f, 1f, 0.5f);
        // For example, a player at x = 3 hit by an enemy at x = 5 gets -1, so the impulse is (-7,
        // 7), up and to the left.
        int direction = transform.position.x - targetPos.x > 0 ? 1 : -1;
        rigid2D.AddForce(new Vector2(direction, 1) * 7f, ForceMode2D.Impulse);
        // Each hit schedules its own OffHit, so a second hit inside the second is restored by the
        // first hit's call.
        Invoke("OffHit", 1f);
    }

    void OffHit()
    {
        gameObject.layer = 6;
        this.spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Called only by name through Invoke from OnCollisionEnter2D.
    /// </summary>
    void ToStage2()
    {
        SceneManager.LoadScene("Stage2");    
    }
    void ToStage3()
    {
        SceneManager.LoadScene("Stage3");    
    }
    void ToFinal()
    {
        SceneManager.LoadScene("FinalStage");    
    }
}
