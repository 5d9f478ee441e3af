/*
 * Plays a paged dialogue cut scene over a scene. The static stageNum picks one of five pairs of
 * parallel chat and speaker-name arrays, and the static cutSceneStart triggers the opening;
 * FadeManager sets that trigger when its fade-in ends. On the first Update after the trigger,
 * entry 0 is shown, the game is frozen with Time.timeScale = 0, and the component enters the
 * private cutScenePlaying state. Each released Space key then shows the next entry and swaps the
 * portrait by speaker label. After the last entry the scene closes, and stages 4 and 5 also fade
 * out and load the Epilogue scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CutSceneManager : MonoBehaviour
{
    /// <summary>
    /// Dialogue box background. Together with NameBox, Chat, Name, Stand and SpaceBar it is hidden
    /// in Awake and shown or hidden as a group in Update.
    /// </summary>
    public Image TextBox;
    public Image NameBox;
    public Text Chat, Name;
    public Text SpaceBar;
    public Image Stand;
    /// <summary>
    /// Selects which script plays: 0 means none, 1 uses the stage1 arrays, 2 the boss arrays, 3 the
    /// final arrays, and 4 and 5 the two ending arrays. It is static, so it survives scene loads;
    /// PrologueManager sets it to 1, and SceneDirector.Main and EplilogueManager reset it to 0.
    /// </summary>
    public static int stageNum = 0;
    /// <summary>
    /// One-shot trigger. FadeManager sets it true when a fade-in completes and false when a
    /// fade-out starts, and Update clears it as soon as the cut scene opens.
    /// </summary>
    public static bool cutSceneStart = false;
    /// <summary>
    /// True while pages are being advanced. While it is false, Update keeps the dialogue UI hidden
    /// and Time.timeScale at 1.
    /// </summary>
    private bool cutScenePlaying = false;
    private FadeManager fademanager;

    private void Awake()
    {
        Chat.enabled = false;
        Name.enabled = false;
        TextBox.enabled = false;
        NameBox.enabled = false; 
        Stand.enabled = false;
        SpaceBar.enabled = false;
        // The lookup is by GameObject name, so the scene needs an object named FadeManager that
        // carries a FadeManager component.
        fademanager = GameObject.Find("FadeManager").GetComponent<FadeManager>();
    }
    /// <summary>
    /// Each chat array is paired index for index with a name array of the same length. The name
    /// entry is shown as the speaker and also picks the portrait. Keep each pair aligned, because
    /// Update indexes both arrays with chatIdx but bounds it only by the chat array's length.
    /// </summary>
    string[] stage1Chat = { "으아아아아아아아악!!!", 
                            "뭐... 뭐야 이거!",
                            "내 몸! 내 몸!",
                            "이게 어떻게 된 일이야!",
                            "그 과학자 놈이 우리를 합쳐버렸어!",
                            "이거... 이거 어떻게 분리하지?!",
                            "일단 우리가 마지막으로 봤던 기계로 돌아가야겠어!",
                            "1P : WASD 이동, J 공격, K 점프",
                            "2P : 방향키 이동, 키패드 1 공격, 키패드 2 점프",
                            "모든 몬스터를 처치해야 다음 스테이지 진행이 가능합니다"
    };
    string[] stage1Name = { "족쥐비", "족제비", "쥐", "족제비", "쥐", "족제비", "쥐", "조작 설명", "조작 설명", "조작 설명" };

    string[] bossChat = { "찾았다! 정신나간 과학자!!",
                          "뭐야, 저번에 실패했던 실험의 그 동물들이잖아?",
                          "아니, 이제 동물 '하나'인가? 큭큭",
                          "우리 몸을 원래대로 돌려줘!",
                          "한낱 동물들따위에게 내 소중한 시간을 쓸 여유 없어",
                          "너희말고도 빨리 다른 실험을 해야한단말야",
                          "아니면... 너희를 다시 실험체로 쓰는 것도 좋을지도?",
                          "틀렸어, 아주 정신이 나갔어",
                          "저 기계에 다시 들어가면 돌아갈 수 있을지도!",
                          "저 정신나간 과학자를 때려눕히고 기계에 들어가자구!",
                          "내 소중한 실험기계들을 마음대로 쓰게 냅둘 줄 알고?",
                          "너희는 다시 잡아서 실험 재료로 써야겠군...",
                          "할테면 해보시지! 덤벼!"
                        };
    string[] bossName = { "족쥐비",
                          "정신나간 과학자",
                          "정신나간 과학자",
                          "족쥐비",
                          "정신나간 과학자",
                          "정신나간 과학자",
                          "정신나간 과학자",
                          "족제비",
                          "쥐",
                          "족제비",
                          "정신나간 과학자",
                          "정신나간 과학자",
                          "족쥐비"
                        };
    string[] finalChat = {
                            "드디어 돌아온건가!",
                            "휴, 정말 아찔한 경험이었네",
                            "어라, 근데 내 키가 원래 이렇게 작았나...?",
                            "나는 왜 이리 키가 커진 것 같지?",
                            "시스템 오작동, 시스템 오작동",
                            "== X -> Y 불가능 옵션 ==",
                            "== Y -> X 로 가동 성공 ==",
                            "뭐야! 내가 왜 쥐의 몸을 쓰고 있어?!",
                            "나도, 나도 왜 내 몸이 아니라 반대가 된거야?!",
                            "== 쥐/족제비 기억연결 역순으로 임의 처리 ==",
                            "== 원래 개체에 연결하려면 상대 개체 무력화 필요 ==",
                            "그렇다는 말은...",
                            "내가 내 몸을 쓰러뜨려야 원래 몸으로 돌아갈 수 있다는...?",
                            "<! Exactly, 지금부터 시작, 최후의 막고라, 팝콘 튀기기 기능 ON !>",
                            "내! 몸! 내놔!!!!"
                        };
    string[] finalName = {
                            "족제비",
                            "쥐",
                            "족제비",
                            "쥐",
                            "기계",
                            "기계",
                            "기계",
                            "족제비",
                            "쥐",
                            "기계",
                            "기계",
                            "족제비",
                            "쥐",
                            "기계",
                            "족제비/쥐"
                        };
    string[] endingRatChat = {
                             "나의 승리다...!",
                             "이제 드디어 내 몸으로 돌아갈 수 있어!!",
                             "평화롭던 일상으로 복귀다~~!!!",
                             "다행히 족제비도 동물보호단체에 구조되어 일상으로 복귀했다고 합니다",
                             "해피 엔딩~"
                        };
    string[] endingRatName = {
                            "쥐",
                            "쥐",
                            "쥐",
                            "나레이션",
                            "나레이션"
                        };
    string[] endingJokChat = {
                             "나의 승리다...!",
                             "이제 드디어 내 몸으로 돌아갈 수 있어!!",
                             "평화롭던 일상으로 복귀다~~!!!",
                             "다행히 쥐도 동물보호단체에 구조되어 일상으로 복귀했다고 합니다",
                             "해피 엔딩~"
                        };
    string[] endingJokName = {
                            "족제비",
                            "족제비",
                            "족제비",
                            "나레이션",
                            "나레이션"
                        };

    /// <summary>
    /// Index of the next entry to show. It starts at 1 because the opening frame already shows
    /// entry 0, and it is reset to 1 when a cut scene ends so the next one starts the same way.
    /// </summary>
    private int chatIdx = 1;
    private void Update()
    {
        // Opening step, run once per trigger. It requires both the static trigger and a nonzero
        // stage, so stageNum 0 leaves the dialogue hidden.
        if (cutSceneStart && stageNum != 0)
        {
            Chat.enabled = true;
            Name.enabled = true;
            TextBox.enabled = true;
            NameBox.enabled = true;
            Stand.enabled = true;
            SpaceBar.enabled = true;
            if (stageNum == 1)
            {
                Chat.text = stage1Chat[0];
                Name.text = stage1Name[0];
                Stand.GetComponent<Image>().sprite = Resources.Load("Stand_1", typeof(Sprite)) as Sprite;
            }
            else if (stageNum == 2)
            {
                Chat.text = bossChat[0];
                Name.text = bossName[0];
                Stand.GetComponent<Image>().sprite = Resources.Load("Stand_1", typeof(Sprite)) as Sprite;
            }
            else if (stageNum == 3)
            {
                Chat.text = finalChat[0];
                Name.text = finalName[0];
                Stand.GetComponent<Image>().sprite = Resources.Load("Stand_2", typeof(Sprite)) as Sprite;
            }
            else if (stageNum == 4)
            {
                Chat.text = endingRatChat[0];
                Name.text = endingRatName[0];
                Stand.GetComponent<Image>().sprite = Resources.Load("Stand_3", typeof(Sprite)) as Sprite;
            }
            else if (stageNum == 5)
            {
                Chat.text = endingJokChat[0];
                Name.text = endingJokName[0];
                Stand.GetComponent<Image>().sprite = Resources.Load("Stand_2", typeof(Sprite)) as Sprite;
            }
            // Freezes time-scaled gameplay while dialogue shows. Update still runs every frame at
            // a time scale of 0, so the Space handling below keeps working.
            Time.timeScale = 0;
            cutScenePlaying = true;
            // Cleared so the opening step does not run again on the next frame and jump the text
            // back to entry 0.
            cutSceneStart = false;
        }
        if (cutScenePlaying)
        {
            // Advances on key release, so holding the key moves only one page. For stage 1 (10
            // entries): the opening shows entry 0, nine releases show entries 1 to 9 and leave
            // chatIdx at 10, and the tenth release takes the else branch and ends the cut scene.
            if (Input.GetKeyUp(KeyCode.Space))
            {
                if (stageNum == 1)
                {
                    if (chatIdx < stage1Chat.Length)
                    {
                        Chat.text = stage1Chat[chatIdx];
                        Name.text = stage1Name[chatIdx];
                        // The portrait comes from the speaker label: each known label loads a
                        // Stand_N sprite from Resources, and the 조작 설명 label hides the portrait
                        // instead. An unmatched label keeps the previous sprite. Once hidden,
                        // Stand stays disabled until this cut scene ends, because nothing here
                        // enables it again.
                        if (stage1Name[chatIdx] == "족쥐비")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_1", typeof(Sprite)) as Sprite;
                        else if (stage1Name[chatIdx] == "쥐")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_2", typeof(Sprite)) as Sprite;
                        else if (stage1Name[chatIdx] == "족제비")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_3", typeof(Sprite)) as Sprite;
                        else if (stage1Name[chatIdx] == "조작 설명")
                            Stand.enabled = false;
                        chatIdx += 1;
                    }
                    else
                    {
                        // This checks the same release as the outer check, so the first release
                        // after the last entry closes the scene. Resetting chatIdx readies the
                        // next cut scene.
                        if (Input.GetKeyUp(KeyCode.Space))
                        {
                            // On the next frame the else branch below hides the UI and restores
                            // Time.timeScale to 1.
                            cutScenePlaying = false;
                            chatIdx = 1;
                        }
                    }
                }
                else if (stageNum == 2)
                {
                    if (chatIdx < bossChat.Length)
                    {
                        Chat.text = bossChat[chatIdx];
                        Name.text = bossName[chatIdx];
                        if (bossName[chatIdx] == "족쥐비")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_1", typeof(Sprite)) as Sprite;
                        else if (bossName[chatIdx] == "쥐")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_2", typeof(Sprite)) as Sprite;
                        else if (bossName[chatIdx] == "족제비")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_3", typeof(Sprite)) as Sprite;
                        else if (bossName[chatIdx] == "정신나간 과학자")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_4", typeof(Sprite)) as Sprite;
                        chatIdx += 1;
                    }
                    else
                    {
                        if (Input.GetKeyUp(KeyCode.Space))
                        {
                            cutScenePlaying = false;
                            chatIdx = 1;
                        }
                    }
                }
                else if (stageNum == 3)
                {
                    if (chatIdx < finalChat.Length)
                    {
                        Chat.text = finalChat[chatIdx];
                        Name.text = finalName[chatIdx];
                        // Stage 3 and later map these two labels to the opposite sprites from
                        // stages 1 and 2: here 쥐 loads Stand_3 and 족제비 loads Stand_2.
                        if (finalName[chatIdx] == "쥐")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_3", typeof(Sprite)) as Sprite;
                        else if (finalName[chatIdx] == "족제비")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_2", typeof(Sprite)) as Sprite;
                        else if (finalName[chatIdx] == "기계")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_5", typeof(Sprite)) as Sprite;
                        else if (finalName[chatIdx] == "족제비/쥐")
                            Stand.enabled = false;
                        chatIdx += 1;
                    }
                    else
                    {
                        if (Input.GetKeyUp(KeyCode.Space))
                        {
                            cutScenePlaying = false;
                            chatIdx = 1;
                        }
                    }
                }
                else if (stageNum == 4)
                {
                    if (chatIdx < endingRatChat.Length)
                    {
                        Chat.text = endingRatChat[chatIdx];
                        Name.text = endingRatName[chatIdx];
                        if (endingRatName[chatIdx] == "쥐")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_3", typeof(Sprite)) as Sprite;
                        else if (endingRatName[chatIdx] == "나레이션")
                            Stand.enabled = false;
                        chatIdx += 1;
                    }
                    else
                    {
                        if (Input.GetKeyUp(KeyCode.Space))
                        {
                            cutScenePlaying = false;
                            // In the endings, closing also asks FadeManager to fade to black and
                            // loads Epilogue 3 seconds later. Invoke counts scaled time, which
                            // resumes on the next frame once cutScenePlaying is false.
                            fademanager.sceneMove = true;
                            Invoke("ToEndingCredit", 3.0f);
                            chatIdx = 1;
                        }
                    }
                }
                else if (stageNum == 5)
                {
                    if (chatIdx < endingJokChat.Length)
                    {
                        Chat.text = endingJokChat[chatIdx];
                        Name.text = endingJokName[chatIdx];
                        if (endingJokName[chatIdx] == "족제비")
                            Stand.GetComponent<Image>().sprite = Resources.Load("Stand_2", typeof(Sprite)) as Sprite;
                        else if (endingJokName[chatIdx] == "나레이션")
                            Stand.enabled = false;
                        chatIdx += 1;
                    }
                    else
                    {
                        if (Input.GetKeyUp(KeyCode.Space))
                        {
                            cutScenePlaying = false;
                            fademanager.sceneMove = true;
                            Invoke("ToEndingCredit", 3.0f);
                            chatIdx = 1;
                        }
                    }
                }

            }
        }
        else
        {
            // This runs every frame outside a cut scene, so Time.timeScale is held at 1 whenever
            // this component is active and no cut scene is playing.
            Chat.enabled = false;
            Name.enabled = false;
            TextBox.enabled = false;
            NameBox.enabled = false;
            Stand.enabled = false;
            SpaceBar.enabled = false;
            Time.timeScale = 1;
        }
    }
    
    /// <summary>
    /// Called only by name through Invoke, so the method name and the string passed to Invoke must
    /// match.
    /// </summary>
    void ToEndingCredit()
    {
        SceneManager.LoadScene("Epilogue");
    }
}
