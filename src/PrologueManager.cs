/*
 * Reveals twelve prologue text lines in order, then waits for Space to start stage 1. Update
 * starts one fade-in coroutine per index, and txtDelay blocks further starts until that coroutine
 * finishes, advances txtIdx and clears the flag. At index 11 the last line is shown at once, and
 * Space requests a FadeManager fade-out. finishPrologue then selects the stage 1 cut scene and
 * loads Stage1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PrologueManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector and shown in this order. txt1 to txt11 fade in, and txt12 is the
    /// prompt shown last without a fade.
    /// </summary>
    public Text txt1, txt2, txt3, txt4, txt5, txt6, txt7, txt8, txt9, txt10, txt11, txt12;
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
        txt9.enabled = false;
        txt10.enabled = false;
        txt11.enabled = false;
        txt12.enabled = false;
    }
    private void Update()
    {
        // While a fade is running, txtDelay is true and this whole block is skipped, so only one
        // coroutine runs at a time.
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
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt8));
            }
            else if (txtIdx == 8)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt9));
            }
            else if (txtIdx == 9)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt10));
            }
            else if (txtIdx == 10)
            {
                txtDelay = true;
                StartCoroutine(TextFadeInCoroutine(txt11));
            }
            else if (txtIdx == 11)
            {
                // The final line is enabled every frame until Space is pressed, and it keeps
                // whatever color it was given in the scene.
                txt12.enabled = true;
                if (Input.GetKey(KeyCode.Space))
                {
                    // Held for several frames, Space still leaves only once.
                    txtDelay = true;
                    fademanager.sceneMove = true;
                    // The 2-second delay covers FadeManager's fade-out of roughly 1 second before
                    // the load.
                    Invoke("finishPrologue", 2.0f);
                }           
            }
        }
    }

    /// <summary>
    /// Each line fades in over about 100 steps of 0.01 alpha with a 0.02-second wait, roughly 2
    /// seconds. For example, the eleven faded lines take about 22 seconds before the prompt
    /// appears.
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
        // This is the only place txtIdx advances, which chains the lines one after another through
        // Update.
        txtIdx += 1;
        txtDelay = false;
    }

    /// <summary>
    /// Setting stageNum to 1 before the load means a CutSceneManager in the loaded scene plays the
    /// stage 1 dialogue when its trigger fires.
    /// </summary>
    void finishPrologue()
    {
        CutSceneManager.stageNum = 1;
        SceneManager.LoadScene("Stage1");
    }
}
