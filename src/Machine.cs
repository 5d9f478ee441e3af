/*
 * Runs the machine the player uses after the boss is defeated. Once bossHP is zero, standing in
 * its trigger shows a prompt. O opens the machine, C closes it with the player inside, and
 * releasing Enter starts it. Starting plays a sound and the work animation, sets the fade
 * manager's sceneMove flag after three seconds, and loads FinalBattle with stageNum 3 after five.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Machine : MonoBehaviour
{
    BossHit bosshit;
    FadeManager fademanager;

    /// <summary>
    /// Only ever set true, so the machine stays usable once the boss has been down.
    /// </summary>
    bool bossDown = false;

    bool open = false;
    bool work = false;

    public AudioSource auSrc;
    public AudioClip workSound;

    public Text MachineText;

    Animator anim;

    private void Awake()
    {
        auSrc = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        bosshit = GameObject.Find("Boss").GetComponent<BossHit>();
        fademanager = GameObject.Find("FadeManager").GetComponent<FadeManager>();
        MachineText.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(bosshit.bossHP == 0)
        {
            bossDown = true;
        }

        // Uses key release so one press triggers once; work is cleared so a further release does
        // not queue the fade and scene load again.
        if(work && Input.GetKeyUp(KeyCode.Return))
        {
            work = false;
            MachineText.enabled = false;
            auSrc.PlayOneShot(workSound, 3.0f);
            Debug.Log("Work");
            anim.SetBool("onWork", true);
            Invoke("FadeOut", 3f);
            Invoke("ToFinalBattle", 5f);
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag.Equals("Player") && bossDown)
        {
            MachineText.enabled = true;
            // open and work step through opened, then closed with the player inside; each key is
            // polled every physics step the player stays in the trigger, so holding it is enough.
            if (!open && !work)
            {
                if (Input.GetKey(KeyCode.O))
                {
                    MachineText.text = "기계 문 닫기 : \"C\"";
                    anim.SetBool("onOpen", true);
                    open = true;
                }
            }
            else if(open && !work)
            {
                if (Input.GetKey(KeyCode.C))
                {
                    MachineText.text = "기계 작동 : \"엔터키\"";
                    anim.SetBool("onOpen", false);
                    // Once the Player is inactive it no longer touches the trigger, so
                    // OnTriggerStay2D stops and only the Enter check in Update can continue.
                    GameObject.Find("Player").SetActive(false);
                    work = true;
                }
            }
        }
    }

    void FadeOut()
    {
        fademanager.sceneMove = true;
    }

    void ToFinalBattle()
    {
        // Static fields survive the scene load, so the value is still set in FinalBattle.
        CutSceneManager.stageNum = 3;
        SceneManager.LoadScene("FinalBattle");
    }
}
