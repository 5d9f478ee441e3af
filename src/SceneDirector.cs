/*
 * Handles menu buttons and stage progress. GameStart, Restart and ToMain request a fade-out from
 * FadeManager and load a scene through Invoke one second later; the first two also reset the
 * static per-stage monster counters. Update watches those counters and, when one reaches 0, sets
 * it to -1 so the change happens once, and moves portal to layer 11.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SceneDirector : MonoBehaviour
{
    public GameObject portal;
    FadeManager fademanager;
    /// <summary>
    /// Static, so the counts persist across scene loads and are shared by every SceneDirector.
    /// </summary>
    public static int stage1Mob = 14, stage2Mob = 24, stage3Mob = 21;
    private void Awake()
    {
        fademanager = GameObject.Find("FadeManager").GetComponent<FadeManager>();
    }
    /// <summary>
    /// The 1-second Invoke delay roughly matches the length of FadeManager's fade-out.
    /// </summary>
    public void GameStart()
    {
        stage1Mob = 24;
        stage2Mob = 14;
        stage3Mob = 21;
        fademanager.sceneMove = true;
        Invoke("Prologue", 1.0f);
    }

    public void Restart()
    {
        stage1Mob = 24;
        stage2Mob = 14;
        stage3Mob = 21;
        fademanager.sceneMove = true;
        Invoke("Stage1", 1.0f);
    }

    public void GameQuit()
    {
        Application.Quit();
    }

    public void ToMain()
    {
        fademanager.sceneMove = true;
        Invoke("Main", 1.0f);
    }

    private void Update()
    {
        // The else-if chain checks the counters in stage order and acts on at most one per frame.
        // Only a value of exactly 0 matters, and -1 marks a counter as already handled.
        if(stage1Mob == 0)
        {
            stage1Mob = -1;
            portal.layer = 11;
        }
        else if(stage2Mob == 0)
        {
            stage2Mob = -1;
            portal.layer = 11;
        }
        else if(stage3Mob == 0)
        {
            stage3Mob = -1;
            portal.layer = 11;
        }
    }
    void Stage1()
    {
        SceneManager.LoadScene("Stage1");
    }
    void Prologue()
    {
        SceneManager.LoadScene("Prologue");
    }
    /// <summary>
    /// Resets stageNum so no cut scene opens on the main menu.
    /// </summary>
    void Main()
    {
        CutSceneManager.stageNum = 0;
        SceneManager.LoadScene("Main");
    }
}
