/*
 * Draws two ten-segment HP gauges from the hp_1P and hp_2P fields of the controllers found on the
 * objects named 1P and 2P. Start looks up each segment object by name once. Every frame, Update
 * first paints all twenty segments with filled sprites, then uses a switch whose cases fall
 * through with goto case to overwrite the segments above the current HP with empty frame sprites.
 * Repainting from full each frame lets a rise in HP show as well as a drop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDirectorFinal : MonoBehaviour
{
    /// <summary>
    /// Segment 1 is the left end and takes the _L sprites, segment 10 is the right end and takes
    /// _R, and the rest take _M.
    /// </summary>
    GameObject hpGauge_1P_1;
    GameObject hpGauge_1P_2;
    GameObject hpGauge_1P_3;
    GameObject hpGauge_1P_4;
    GameObject hpGauge_1P_5;
    GameObject hpGauge_1P_6;
    GameObject hpGauge_1P_7;
    GameObject hpGauge_1P_8;
    GameObject hpGauge_1P_9;
    GameObject hpGauge_1P_10;
    GameObject hpGauge_2P_1;
    GameObject hpGauge_2P_2;
    GameObject hpGauge_2P_3;
    GameObject hpGauge_2P_4;
    GameObject hpGauge_2P_5;
    GameObject hpGauge_2P_6;
    GameObject hpGauge_2P_7;
    GameObject hpGauge_2P_8;
    GameObject hpGauge_2P_9;
    GameObject hpGauge_2P_10;

    /// <summary>
    /// Their hp_1P and hp_2P values are read each frame to pick how many segments stay filled.
    /// </summary>
    PlayerController1P playercontroller1P;
    PlayerController2P playercontroller2P;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null when no active object has this exact name, and the
        // GetComponent calls in Update would then throw.
        this.hpGauge_1P_1 = GameObject.Find("hpGauge_1P_1");
        this.hpGauge_1P_2 = GameObject.Find("hpGauge_1P_2");
        this.hpGauge_1P_3 = GameObject.Find("hpGauge_1P_3");
        this.hpGauge_1P_4 = GameObject.Find("hpGauge_1P_4");
        this.hpGauge_1P_5 = GameObject.Find("hpGauge_1P_5");
        this.hpGauge_1P_6 = GameObject.Find("hpGauge_1P_6");
        this.hpGauge_1P_7 = GameObject.Find("hpGauge_1P_7");
        this.hpGauge_1P_8 = GameObject.Find("hpGauge_1P_8");
        this.hpGauge_1P_9 = GameObject.Find("hpGauge_1P_9");
        this.hpGauge_1P_10 = GameObject.Find("hpGauge_1P_10");
        this.hpGauge_2P_1 = GameObject.Find("hpGauge_2P_1");
        this.hpGauge_2P_2 = GameObject.Find("hpGauge_2P_2");
        this.hpGauge_2P_3 = GameObject.Find("hpGauge_2P_3");
        this.hpGauge_2P_4 = GameObject.Find("hpGauge_2P_4");
        this.hpGauge_2P_5 = GameObject.Find("hpGauge_2P_5");
        this.hpGauge_2P_6 = GameObject.Find("hpGauge_2P_6");
        this.hpGauge_2P_7 = GameObject.Find("hpGauge_2P_7");
        this.hpGauge_2P_8 = GameObject.Find("hpGauge_2P_8");
        this.hpGauge_2P_9 = GameObject.Find("hpGauge_2P_9");
        this.hpGauge_2P_10 = GameObject.Find("hpGauge_2P_10");

        // These throw at once if the object named 1P or 2P is missing or lacks the expected
        // component.
        this.playercontroller1P = GameObject.Find("1P").GetComponent<PlayerController1P>();
        this.playercontroller2P = GameObject.Find("2P").GetComponent<PlayerController2P>();
    }

    // Update is called once per frame
    void Update()
    {
        //ゲームの初めにまず新しい画像に変えておく
        this.hpGauge_1P_1.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_L", typeof(Sprite)) as Sprite;
        // All segments are reset to filled on every frame, so segments emptied on an earlier frame
        // come back after healing.
        this.hpGauge_1P_2.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_1P_3.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_1P_4.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_1P_5.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_1P_6.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_1P_7.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_1P_8.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_1P_9.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_1P_10.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_R", typeof(Sprite)) as Sprite;

        // The 2P gauge uses the same full sprites and the same end and middle layout.
        this.hpGauge_2P_1.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_L", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_2.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_3.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_4.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_5.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_6.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_7.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_8.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_9.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_M", typeof(Sprite)) as Sprite;
        this.hpGauge_2P_10.GetComponent<Image>().sprite = Resources.Load("HP_JokGB_R", typeof(Sprite)) as Sprite;
        //1Pライフの処理
        switch (this.playercontroller1P.hp_1P)
        {
            // Each case empties the segment one above its HP value and falls through to the cases
            // above it. With hp_1P = 7, case 7 empties segment 8, then cases 8 and 9 empty
            // segments 9 and 10, leaving 1 to 7 filled. With 0, all ten are emptied.
            case 0:
                this.hpGauge_1P_1.GetComponent<Image>().sprite = Resources.Load("HP_Frame_L", typeof(Sprite)) as Sprite;
                // C# forbids implicit fall-through between non-empty cases, so goto case carries
                // on to the next segment.
                goto case 1;
            case 1:
                this.hpGauge_1P_2.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 2;
            case 2:
                this.hpGauge_1P_3.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 3;
            case 3:
                this.hpGauge_1P_4.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 4;
            case 4:
                this.hpGauge_1P_5.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 5;
            case 5:
                this.hpGauge_1P_6.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 6;
            case 6:
                this.hpGauge_1P_7.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 7;
            case 7:
                this.hpGauge_1P_8.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 8;
            case 8:
                this.hpGauge_1P_9.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 9;
            case 9:
                // Segment 10 is the last one, so the chain stops here.
                this.hpGauge_1P_10.GetComponent<Image>().sprite = Resources.Load("HP_Frame_R", typeof(Sprite)) as Sprite;
                break;
            // HP of 10 or more, or any negative value, matches no case and leaves the whole gauge
            // filled.
            default:
                break;

        }
        //2Pライフの処理
        switch (this.playercontroller2P.hp_2P)
        {
            // This mirrors the 1P switch. With hp_2P = 1, segments 2 to 10 are emptied and only
            // segment 1 stays filled.
            case 0:
                this.hpGauge_2P_1.GetComponent<Image>().sprite = Resources.Load("HP_Frame_L", typeof(Sprite)) as Sprite;
                goto case 1;
            case 1:
                this.hpGauge_2P_2.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 2;
            case 2:
                this.hpGauge_2P_3.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 3;
            case 3:
                this.hpGauge_2P_4.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 4;
            case 4:
                this.hpGauge_2P_5.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 5;
            case 5:
                this.hpGauge_2P_6.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 6;
            case 6:
                this.hpGauge_2P_7.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 7;
            case 7:
                this.hpGauge_2P_8.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 8;
            case 8:
                this.hpGauge_2P_9.GetComponent<Image>().sprite = Resources.Load("HP_Frame_M", typeof(Sprite)) as Sprite;
                goto case 9;
            case 9:
                this.hpGauge_2P_10.GetComponent<Image>().sprite = Resources.Load("HP_Frame_R", typeof(Sprite)) as Sprite;
                break;
            // As with 1P, a value outside 0 to 9 leaves all ten 2P segments filled.
            default:
                break;
        }
    }

}
