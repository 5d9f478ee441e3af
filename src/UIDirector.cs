/*
 * Drives the on-screen HUD from the player's state every frame. Start looks up the jump gauge, the
 * shoot gauge and ten HP segment images by name, and caches the PlayerController found on the
 * object named Player. Update then reads hp, jumpCount, shootCount and playerRole from that
 * controller and picks sprites loaded from Resources. The HP bar is first painted entirely with
 * fill sprites, and the segments above the current hp are then overwritten with frame sprites, so
 * the result depends on that order. Imageswap exchanges the screen positions of the two gauges and
 * needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDirector : MonoBehaviour
{
    /// <summary>
    /// These references stay null until Start assigns them. Update and Imageswap use them without
    /// checks, which works because Unity runs Start before an object's first Update.
    /// </summary>
    private GameObject jumpgauge;
    private GameObject shootgauge;
    /// <summary>
    /// The ten HP segments run left to right, with 1 as the left end and 10 as the right end,
    /// matching the _L, _M and _R sprite suffixes chosen in Update.
    /// </summary>
    private GameObject hpGauge_1;
    private GameObject hpGauge_2;
    private GameObject hpGauge_3;
    private GameObject hpGauge_4;
    private GameObject hpGauge_5;
    private GameObject hpGauge_6;
    private GameObject hpGauge_7;
    private GameObject hpGauge_8;
    private GameObject hpGauge_9;
    private GameObject hpGauge_10;

    /// <summary>
    /// This script only reads from the controller and never writes to it.
    /// </summary>
    PlayerController playercontroller;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find matches only active objects by exact name and returns null when none
        // exists. A missing gauge does not fail here; it shows up later as a
        // NullReferenceException in Update or Imageswap.
        jumpgauge = GameObject.Find("jumpgauge");
        shootgauge = GameObject.Find("shootgauge");

        hpGauge_1 = GameObject.Find("hpGauge_1");
        hpGauge_2 = GameObject.Find("hpGauge_2");
        hpGauge_3 = GameObject.Find("hpGauge_3");
        hpGauge_4 = GameObject.Find("hpGauge_4");
        hpGauge_5 = GameObject.Find("hpGauge_5");
        hpGauge_6 = GameObject.Find("hpGauge_6");
        hpGauge_7 = GameObject.Find("hpGauge_7");
        hpGauge_8 = GameObject.Find("hpGauge_8");
        hpGauge_9 = GameObject.Find("hpGauge_9");
        hpGauge_10 = GameObject.Find("hpGauge_10");

        // GetComponent is called directly on the Find result, so this line throws if no active
        // object named Player exists when Start runs.
        playercontroller = GameObject.Find("Player").GetComponent<PlayerController>();


    }

    // Update is called once per frame
    void Update()
    {
        // Every segment is reset to its fill sprite on each frame before hp is applied. Without
        // this reset, segments switched to frames when hp fell would stay frames after hp rose
        // again.
        hpGauge_1.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_L", typeof(Sprite)) as Sprite;
        hpGauge_2.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        hpGauge_3.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        hpGauge_4.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        hpGauge_5.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        hpGauge_6.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        hpGauge_7.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        hpGauge_8.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        hpGauge_9.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        hpGauge_10.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_JokGB_R", typeof(Sprite)) as Sprite;


        // hp is read once so that all ten segments are judged against the same value within a
        // frame.
        int hp = playercontroller.hp;
        // Values outside 0 to 9, such as 10 or more or any negative number, skip this block, so
        // all ten segments keep the fill sprites set above.
        if (hp >= 0 && hp < 10)
        {
            // Segment k, for k from 1 to 9, becomes a frame when hp < k, so the first hp segments
            // keep their fill. For example, hp = 3 leaves segments 1–3 filled and turns 4–10 into
            // frames, while hp = 0 turns every segment into a frame.
            if (hp < 1)
            {
                hpGauge_1.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_L", typeof(Sprite)) as Sprite;
            }
            if (hp < 2)
            {
                hpGauge_2.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
            }
            if (hp < 3)
            {
                hpGauge_3.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
            }
            if (hp < 4)
            {
                hpGauge_4.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
            }
            if (hp < 5)
            {
                hpGauge_5.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
            }
            if (hp < 6)
            {
                hpGauge_6.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
            }
            if (hp < 7)
            {
                hpGauge_7.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
            }
            if (hp < 8)
            {
                hpGauge_8.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
            }
            if (hp < 9)
            {
                hpGauge_9.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
            }
            // This runs unconditionally because hp < 10 always holds inside this block, so the
            // right end is filled only when hp is outside 0 to 9.
            hpGauge_10.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("HP_Frame_R", typeof(Sprite)) as Sprite;
        }

        // Only jumpCount values 1 to 5 are handled. A true playerRole uses the "jumpgauge1-"
        // sprites and a false one uses "jumpgauge2-". Any other count, such as 0 or 6, matches no
        // branch, so the image keeps whatever sprite it had on the previous frame or in the scene.
        if (playercontroller.jumpCount == 5)
        {
            if (playercontroller.playerRole == true)
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge1-5", typeof(Sprite)) as Sprite;
            }
            else
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge2-5", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.jumpCount == 4)
        {
            if (playercontroller.playerRole == true)
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge1-4", typeof(Sprite)) as Sprite;
            }
            else
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge2-4", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.jumpCount == 3)
        {
            if (playercontroller.playerRole == true)
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge1-3", typeof(Sprite)) as Sprite;
            }
            else
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge2-3", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.jumpCount == 2)
        {
            if (playercontroller.playerRole == true)
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge1-2", typeof(Sprite)) as Sprite;
            }
            else
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge2-2", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.jumpCount == 1)
        {
            if (playercontroller.playerRole == true)
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge1-1", typeof(Sprite)) as Sprite;
            }
            else
            {
                jumpgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("jumpgauge2-1", typeof(Sprite)) as Sprite;
            }
        }

        // Only shootCount values 1 to 7 are handled, and the role pairing is the reverse of the
        // jump gauge: true uses "shootgauge2-" and false uses "shootgauge1-". For example,
        // shootCount 4 with a false playerRole loads "shootgauge1-4". Counts outside 1 to 7 leave
        // the current sprite in place.
        if (playercontroller.shootCount == 7)
        {
            if (playercontroller.playerRole == true)
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge2-7", typeof(Sprite)) as Sprite;
            }
            else
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge1-7", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.shootCount == 6)
        {
            if (playercontroller.playerRole == true)
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge2-6", typeof(Sprite)) as Sprite;
            }
            else
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge1-6", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.shootCount == 5)
        {
            if (playercontroller.playerRole == true)
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge2-5", typeof(Sprite)) as Sprite;
            }
            else
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge1-5", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.shootCount == 4)
        {
            if (playercontroller.playerRole == true)
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge2-4", typeof(Sprite)) as Sprite;
            }
            else
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge1-4", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.shootCount == 3)
        {
            if (playercontroller.playerRole == true)
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge2-3", typeof(Sprite)) as Sprite;
            }
            else
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge1-3", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.shootCount == 2)
        {
            if (playercontroller.playerRole == true)
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge2-2", typeof(Sprite)) as Sprite;
            }
            else
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge1-2", typeof(Sprite)) as Sprite;
            }
        }
        else if (playercontroller.shootCount == 1)
        {
            if (playercontroller.playerRole == true)
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge2-1", typeof(Sprite)) as Sprite;
            }
            else
            {
                shootgauge.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("shootgauge1-1", typeof(Sprite)) as Sprite;
            }
        }

    }
    /// <summary>
    /// Swaps the world-space positions of the jump and shoot gauges. Calling it twice puts both
    /// gauges back where they started.
    /// </summary>
    public void Imageswap()
    {
        // Vector3 is a value type, so jump holds its own copy of the old position. That copy is
        // needed because the next line overwrites the jump gauge's position before the shoot gauge
        // receives it.
        Vector3 jump = jumpgauge.transform.position;
        jumpgauge.transform.position = shootgauge.transform.position;
        shootgauge.transform.position = jump;
    }
}
