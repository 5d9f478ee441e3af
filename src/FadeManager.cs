/*
 * Drives a full-screen black Image. On Start it fades from opaque to clear and then sets
 * CutSceneManager.cutSceneStart, so a cut scene opens only after the fade-in. Other scripts
 * request a fade-out by setting sceneMove; Update consumes the flag and starts the fade-out, which
 * also clears the cut scene trigger. The callers time their scene loads with their own Invoke
 * delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour
{
    public Image image;
    public bool sceneMove = false;
    void Start()
    {
        StartCoroutine(FadeInCoroutine());
    }
    private void Update()
    {
        if (sceneMove == true)
        {
            // Cleared before the coroutine starts, so each request starts exactly one fade-out.
            sceneMove = false;
            StartCoroutine(FadeOutCoroutine());
        }
    }
    IEnumerator FadeOutCoroutine()
    {
        CutSceneManager.cutSceneStart = false;
        image.enabled = true;
        float fade = 0f;
        while (fade < 1f)
        {
            fade += 0.01f;
            // About 100 steps of 0.01 seconds each, so the fade lasts roughly 1 second of scaled
            // time.
            yield return new WaitForSeconds(0.01f);

            image.color = new Color(0, 0, 0, fade);
        }
    }

    IEnumerator FadeInCoroutine()
    {
        float fade = 1f;

        while (fade > 0f)
        {
            fade -= 0.01f;
            yield return new WaitForSeconds(0.01f);

            image.color = new Color(0, 0, 0, fade);
        }
        image.enabled = false;
        CutSceneManager.cutSceneStart = true;
    }
}
