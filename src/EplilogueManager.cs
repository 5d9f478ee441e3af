/*
 * Reveals the epilogue's text lines one after another, then waits for Space to return to the main
 * menu. Update starts one fade-in coroutine per index, and txtDelay blocks new starts until that
 * coroutine finishes, increments txtIdx and clears the flag. At index 7 the last text appears at
 * once, and Space starts a FadeManager fade-out. finishEpilogue then resets the shared static
 * state and loads Main.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EplilogueManager : MonoBehaviour
{
    public Text txt1, txt2, txt3, txt4, txt5, txt6, txt7, txt8;
    bool txtDelay = false;
    int txtIdx = 0;
    FadeManager fademanager;
    private void Awake()
    {
        fademanager = GameObject.Find("FadeManager").GetComponent<FadeManager>();
        txt1.enabled = false;
        txt2.enabled = false;
        txt3.enabled = false;
        txt4.enabled = false;
        txt5.enabled = false;
        txt6.enabled = false;
        txt7.enabled = false;
        txt8.enabled = false;
    }
    private void Update()
    {
        if (!txtDelay)
        {
            if (txtIdx == 0)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt1));
            }
            else if (txtIdx == 1)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt2));
            }
            else if (txtIdx == 2)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt3));
            }
            else if (txtIdx == 3)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt4));
            }
            else if (txtIdx == 4)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt5));
            }
            else if (txtIdx == 5)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt6));
            }
            else if (txtIdx == 6)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt7));
            }
            else if (txtIdx == 7)
            {
                // The final line appears without a fade and stays until Space is pressed.
                txt8.enabled = true;
                if (Input.GetKey(KeyCode.Space))
                {
                    // Held for several frames, Space still leaves only once.
                    txtDelay = true;
                    fademanager.sceneMove = true;
                    // The 2-second delay lets FadeManager's fade-out, roughly 1 second, finish
                    // before the scene changes.
                    Invoke("finishEpilogue", 2.0f);
                }
            }
        }
    }

    /// <summary>
    /// Each line fades in over about 100 steps of 0.01 alpha with a 0.02-second wait between them,
    /// roughly 2 seconds of scaled time. Alpha is written only after each wait, so the text starts
    /// fully transparent.
    /// </summary>
    IEnumerator TextFadeInCoroutine(Text txt)
    {
        txt.color = new Color(0, 0, 0, 0);
        txt.enabled = true;
        float fade = 0f;
        while (fade < 1f)
        {
            fade += 0.01f;
            yield return new WaitForSeconds(0.02f);

            txt.color = new Color(255, 255, 255, fade);
        }
        // This is the only place txtIdx advances, so a line's fade must complete before the next
        // one can start.
        txtIdx += 1;
        txtDelay = false;
    }

    void finishEpilogue()
    {
        // These statics persist across scene loads, so they are reset here to the same values
        // SceneDirector.GameStart uses before the menu reloads.
        CutSceneManager.stageNum = 0;
        SceneDirector.stage1Mob = 24;
        SceneDirector.stage2Mob = 14;
        SceneDirector.stage3Mob = 21;
        SceneManager.LoadScene("Main");
    }
}
