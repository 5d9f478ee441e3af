// Plays the scripts of src/ in the host example's scene layouts, frame by frame, keys held as a
// player would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Static fields on SceneDirector and CutSceneManager persist from one test to the next, and
    /// the tests share them one at a time because parallel runs are turned off. Each test therefore
    /// sets the mob counters, stage number and cutscene flag first. Seeding Random with 0 makes
    /// every run draw the same numbers, and a frame of Time.fixedDeltaTime (0.02 s) means 150
    /// frames are 3 s of game time. The default counters 24, 14 and 21 are the values the menu and
    /// epilogue tests expect after a reset.
    /// </summary>
    static void Begin(string scene, int stageNum = 0, int mob1 = 24, int mob2 = 14, int mob3 = 21)
    {
        SceneDirector.stage1Mob = mob1;
        SceneDirector.stage2Mob = mob2;
        SceneDirector.stage3Mob = mob3;
        CutSceneManager.stageNum = stageNum;
        CutSceneManager.cutSceneStart = false;
        UnityEngine.Random.InitState(0);
        Engine.FrameTime = Time.fixedDeltaTime;
        Scenes.Register();
        Engine.Start(scene);
    }

    /// <summary>
    /// There is one frame while the keys are held and one after they are let go, so a script that
    /// acts on a key's release, not only while it is held, gets a frame to see it.
    /// </summary>
    static void Press(params string[] keys)
    {
        Program.Run("hold", keys);
        Program.Run("frames", "1");
        Program.Run("release", keys);
        Program.Run("frames", "1");
    }

    static void Frames(int n) => Engine.Frames(n);
    /// <summary>
    /// Find skips destroyed and inactive objects, so a name with no live match gives null here, and
    /// calling GetComponent on it throws a NullReferenceException.
    /// </summary>
    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    static PlayerController Player => Get<PlayerController>("Player");

    [Fact]
    public void MenuStartsRestartsQuitsAndDeadGoesBackToMain()
    {
        // The counters start at 1 so that the assert after GameStart shows that starting a game
        // restores 24, 14 and 21.
        Begin("Main", 0, 1, 1, 1);
        Program.Run("click", "GameStart");
        Frames(150);
        Assert.Equal("Prologue", Engine.SceneName);
        Assert.Equal((24, 14, 21), (SceneDirector.stage1Mob, SceneDirector.stage2Mob, SceneDirector.stage3Mob));
        // Stage number 3 is set before ToMain so that the next assert shows the click resets it to
        // 0.
        Begin("Dead", 3, 1, 1, 1);
        Program.Run("click", "ToMain");
        Frames(150);
        Assert.Equal(("Main", 0), (Engine.SceneName, CutSceneManager.stageNum));
        Program.Run("click", "Restart");
        Frames(150);
        Assert.Equal("Stage1", Engine.SceneName);
        Assert.Equal(24, SceneDirector.stage1Mob);
        Begin("Main");
        Program.Run("click", "GameQuit");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void PrologueShowsItsTextsThenSpaceOpensStageOneDialogue()
    {
        Begin("Prologue");
        // 1300 frames are 26 s of game time, enough for the last prologue text, txt12, to start
        // fading in.
        Frames(1300);
        Assert.True(Get<Text>("txt12").color.a > 0);
        Press("Space");
        Frames(300);
        Assert.Equal(("Stage1", 1), (Engine.SceneName, CutSceneManager.stageNum));
        Assert.True(Get<Text>("Chat").enabled);
        // A timeScale of 0 shows that the stage opens paused on its dialogue.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CutsceneSpaceAdvancesWhilePausedAndClosesAfterTheLastLine()
    {
        Begin("Stage1", 1);
        Frames(150);
        var chat = Get<Text>("Chat");
        Assert.Equal((0f, "으아아아아아아아악!!!"), (Time.timeScale, chat.text));
        // Holding Space for 5 frames leaves the first line in place, and only the release moves
        // on. After that line and the second, nine more presses keep the game paused, and the
        // tenth closes the chat and restores timeScale 1, so this dialogue has eleven lines.
        Program.Run("hold", "Space");
        Frames(5);
        Assert.Equal("으아아아아아아아악!!!", chat.text);
        Program.Run("release", "Space");
        Frames(1);
        Assert.Equal("뭐... 뭐야 이거!", chat.text);
        for (int i = 0; i < 9; i++) Press("Space");
        Assert.Equal(0, Time.timeScale);
        Press("Space");
        Assert.Equal(1, Time.timeScale);
        Assert.False(chat.enabled);
    }

    [Theory]
    [InlineData(4, "쥐")]
    [InlineData(5, "족제비")]
    public void EndingDialogueGoesOnToEpilogue(int ending, string winner)
    {
        // Endings 4 and 5 are the stage numbers that FinalBattleLoserAtHpZeroPicksTheEnding
        // produces, and each shows its own speaker name.
        Begin("FinalBattle", ending);
        Frames(150);
        Assert.Equal(winner, Get<Text>("Name").text);
        for (int i = 0; i < 5; i++) Press("Space");
        Frames(200);
        Assert.Equal("Epilogue", Engine.SceneName);
    }

    [Fact]
    public void StagePlayWalksJumpsShootsAndSwapsRoleWithGauges()
    {
        Begin("Stage1");
        Frames(150);
        Program.Run("hold", "D");
        Frames(30);
        Program.Run("release", "D");
        Assert.True(Player.transform.position.x > -7);
        // Each jump is followed by 80 frames (1.6 s) so that the player lands before the next
        // press. Four jumps leave one on the gauge, and the fifth swaps the role and refills the
        // count to 5, moving the gauge to x = -3.
        for (int i = 0; i < 4; i++) { Press("K"); Frames(80); }
        Assert.Equal((true, 1), (Player.playerRole, Player.jumpCount));
        Assert.Equal("jumpgauge1-1", Get<Image>("jumpgauge").sprite.name);
        Press("K");
        Frames(80);
        Assert.Equal((false, 5), (Player.playerRole, Player.jumpCount));
        Assert.Equal(-3, GameObject.Find("jumpgauge").transform.position.x);
        // In the swapped role K leaves jumpCount at 5 while Keypad2 takes it to 4, so the jump key
        // follows the role.
        Press("K");
        Frames(80);
        Assert.Equal(5, Player.jumpCount);
        Press("Keypad2");
        Frames(80);
        Assert.Equal(4, Player.jumpCount);
        for (int i = 0; i < 7; i++) { Press("J"); Frames(30); }
        Assert.Equal((true, 7), (Player.playerRole, Player.shootCount));
        // Halving the frame length checks that horizontal speed is back to 0 three frames after D
        // is let go, whatever the frame length.
        Engine.FrameTime = 0.01f;
        Program.Run("hold", "D");
        Frames(30);
        Program.Run("release", "D");
        Frames(3);
        Assert.Equal(0, Player.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void BulletsKillEnemiesAndTheLastOneOpensThePortalOnce()
    {
        // With the counter at 2, only two kills are needed. The 22 enemies still holding HP show
        // that the counter, not the number of enemies in the layout, opens the portal. The counter
        // ends at -1, one below zero.
        Begin("Stage1", 0, 2);
        Frames(150);
        var portal = GameObject.Find("portal");
        for (int i = 0; i < 40 && SceneDirector.stage1Mob > 0; i++) { Press("Keypad1", "J"); Frames(30); }
        Assert.Equal(-1, SceneDirector.stage1Mob);
        Assert.Equal(11, portal.layer);
        Assert.Equal(22, Engine.Objects.Count(o => o.tag == "Enemy" && o.GetComponent<EnemyHit>().enemyHP > 0));
        // Putting the portal back on layer 10 and running 2 frames shows that it is not opened a
        // second time.
        portal.layer = 10;
        Frames(2);
        Assert.Equal(10, portal.layer);
    }

    [Fact]
    public void EnemyHurtsItemHealsToTenAndOnlyHpZeroLoadsDead()
    {
        Begin("Stage1");
        Frames(150);
        // HP 9 plus the item reached by walking right gives 10. Further walking into enemies
        // lowers it and leaves the player on layer 7.
        Player.hp = 9;
        Program.Run("hold", "D");
        Frames(60);
        Assert.Equal(10, Player.hp);
        Frames(120);
        Assert.True(Player.hp < 10);
        Assert.Equal(7, Player.gameObject.layer);
        Player.hp = 2;
        // The loop stops at HP 1 to show that the scene is still Stage1 there. With D still held,
        // 600 more frames end in Dead with the stage number reset to 0.
        for (int i = 0; i < 1000 && Player.hp > 1; i++) Frames(1);
        Assert.Equal(("Stage1", 1), (Engine.SceneName, Player.hp));
        Frames(600);
        Assert.Equal(("Dead", 0), (Engine.SceneName, CutSceneManager.stageNum));
    }

    [Fact]
    public void OpenPortalsLeadFromStageToStageToTheBoss()
    {
        // A counter of 0 lets the portal open. After each portal the previous stage's counter
        // reads -2, and the next counter is set to 0 with 100 frames for its portal to open.
        Begin("Stage1", 0, 0);
        Frames(150);
        Player.transform.position = GameObject.Find("portal").transform.position;
        Frames(200);
        Assert.Equal(("Stage2", -2), (Engine.SceneName, SceneDirector.stage1Mob));
        SceneDirector.stage2Mob = 0;
        Frames(100);
        Player.transform.position = GameObject.Find("portal").transform.position;
        Frames(200);
        Assert.Equal(("Stage3", -2), (Engine.SceneName, SceneDirector.stage2Mob));
        SceneDirector.stage3Mob = 0;
        Frames(100);
        Player.transform.position = GameObject.Find("portal").transform.position;
        Frames(200);
        Assert.Equal(("FinalStage", 2), (Engine.SceneName, CutSceneManager.stageNum));
    }

    [Fact]
    public void BossMovesAttacksAndFallsAtZeroHp()
    {
        // Counters of -2 match a run that has cleared all three stages.
        Begin("FinalStage", 0, -2, -2, -2);
        var boss = Get<BossHit>("Boss");
        var start = boss.transform.position;
        Frames(600);
        Assert.NotEqual(start, boss.transform.position);
        Assert.Equal(20, boss.bossHP);
        for (int shots = 0; shots < 40 && boss.bossHP > 0; shots++)
        {
            // Each bullet is placed 2.5 units left of the boss, with 3 frames to reach it. At most
            // 40 shots are fired, and the loop stops as soon as bossHP reaches 0.
            var shot = Object.Instantiate(Player.BulletPrefabRight);
            shot.transform.position = boss.transform.position - new Vector3(2.5f, 0);
            Frames(3);
        }
        Assert.Equal(0, boss.bossHP);
        // The != goes through the Object overload, so a destroyed bar also counts as gone.
        Assert.False(GameObject.Find("bossHP") != null);
        Frames(300);
        // Assert.Null checks a plain reference, which works because Find gives a real null from
        // FirstOrDefault when nothing matches.
        Assert.Null(GameObject.Find("Boss"));
    }

    [Fact]
    public void MachineOpensClosesOnlyAfterTheBossAndEnterGoesToFinalBattle()
    {
        Begin("FinalStage", 0, -2, -2, -2);
        Frames(2);
        Player.transform.position = GameObject.Find("Machine").transform.position;
        // While the boss still has HP, O and C together leave MachineText disabled.
        Program.Run("hold", "O", "C");
        Frames(5);
        Assert.False(Get<Text>("MachineText").enabled);
        Program.Run("release", "O", "C");
        Get<BossHit>("Boss").bossHP = 0;
        Press("C");
        Assert.Equal("기계 문 열기 : \"O\"", Get<Text>("MachineText").text);
        Press("O");
        // O leaves the player in the scene, and C then removes it from what Find can see.
        Assert.NotNull(GameObject.Find("Player"));
        Press("C");
        Assert.Null(GameObject.Find("Player"));
        Press("Return");
        Frames(450);
        Assert.Equal(("FinalBattle", 3), (Engine.SceneName, CutSceneManager.stageNum));
        Assert.True(Get<Text>("Chat").enabled);
    }

    [Theory]
    [InlineData("J", 5)]
    [InlineData("Keypad1", 4)]
    public void FinalBattleLoserAtHpZeroPicksTheEnding(string shoot, int ending)
    {
        Begin("FinalBattle");
        Frames(150);
        // The loop stops once stageNum is no longer 0, after at most 30 shots 45 frames apart.
        // Shooting with J gives ending 5 and Keypad1 gives ending 4.
        for (int i = 0; i < 30 && CutSceneManager.stageNum == 0; i++) { Press(shoot); Frames(45); }
        Assert.Equal(ending, CutSceneManager.stageNum);
    }

    [Fact]
    public void LeavingAFloorMidAirGivesNoSecondJump()
    {
        Begin("FinalBattle");
        Frames(150);
        Program.Run("hold", "D");
        Frames(40);
        Program.Run("release", "D");
        // This jump comes after walking off the floor. The y position still falls three frames
        // later, so the press gave no lift.
        Press("K");
        Frames(3);
        var one = GameObject.Find("1P").transform.position.y;
        Frames(3);
        Assert.True(GameObject.Find("1P").transform.position.y < one);
    }

    [Fact]
    public void EpilogueSpaceResetsTheRunAndLoadsMain()
    {
        Begin("Epilogue", 5, -2, -2, -2);
        // 1400 frames are 28 s of game time, enough for txt8 to start showing.
        Frames(1400);
        Assert.True(Get<Text>("txt8").color.a > 0);
        Press("Space");
        Frames(200);
        Assert.Equal(("Main", 0), (Engine.SceneName, CutSceneManager.stageNum));
        Assert.Equal((24, 14, 21), (SceneDirector.stage1Mob, SceneDirector.stage2Mob, SceneDirector.stage3Mob));
    }

    [Fact]
    public void FadesCameraAndKeptObjects()
    {
        Begin("Stage1");
        var fade = Get<FadeManager>("FadeManager").image;
        Assert.Equal(1, fade.color.a);
        Frames(150);
        Assert.True(fade.color.a < 0.05f);
        // The precision argument compares values rounded to one decimal place.
        Assert.Equal(-3.1f, Camera.main.transform.position.x, 1);
        Program.Run("hold", "D");
        Frames(200);
        Assert.Equal(Player.transform.position.x, Camera.main.transform.position.x, 1);
        Begin("Main");
        Program.Run("click", "GameStart");
        Frames(150);
        // After a new scene loads, exactly one BGM and one GameManager exist, so the objects kept
        // by DontDestroyOnLoad are not doubled.
        Assert.Single(Engine.Objects, o => o.name == "BGM");
        Assert.Single(Engine.Objects, o => o.name == "GameManager");
    }
}
