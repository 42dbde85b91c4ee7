using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

// Boss rooms: the intro, the name banner and the block, the HP bar of the passive, the roar and the rage, a
// boss's death, and the pause.
public class BossTests : GameTest
{
    static PlayerData Data { get { return Singleton<StaticDataManager>.Instance.playerstatusdata; } }

    static Event_BossAnim Room<T>(int bossNo, float bossAt) where T : MonsterBase
    {
        Vector3 p = Player.transform.position;
        return Monsters.BossRoom<T>(bossNo, p + new Vector3(3f, 1f, 0f), p + new Vector3(bossAt, 0.5f, 0f));
    }

    static void WalkIn(Event_BossAnim intro)
    {
        Input.SetKey(KeyCode.RightArrow, true);
        for (int i = 0; i < 90 && !intro.b_PlayerStoped; i++) EngineLoop.Step();
        Input.SetKey(KeyCode.RightArrow, false);
        EngineLoop.Step();
    }

    [Fact]
    public void TheFirstMeetingPlaysTheIntroWithTheNameAndTheBlockThenTheBossFightsAndALaterMeetingPlaysTheLaterIntro()
    {
        NewGame();
        Event_BossAnim intro = Room<Boss_Ch01>(0, 12f);
        MonsterBase boss = intro.Monster[0];
        EngineLoop.Run(5);
        Assert.False(boss.b_isPlaying, "the boss waits for its intro");
        float wallOpen = intro.BossBlockEvent.Blocker[0].transform.position.y;

        WalkIn(intro);
        Assert.True(intro.b_PlayerStoped);
        Assert.False(Player.b_CanGetInput, "the intro takes the player's input");
        Assert.True(intro._Anim.GetCurrentAnimatorStateInfo(0).IsName("Boss0_First"));
        Assert.Equal(1, Singleton<BossMonsterCountManager>.Instance.bosscountmgr[0].MeetCount);
        // The intro clip's events.
        intro.TopBotMaskingOn();
        intro.SetCamTargetMonster();
        intro.PlayMonsterAnim(0);
        intro.NameOn();
        intro.StartBossBlock();
        EngineLoop.Run(40);
        Assert.True(Singleton<CameraEffectManager>.Instance.obj_TopMask.activeSelf);
        Assert.Same(boss.transform, ProCamera2D.Instance.CameraTargets[0].TargetTransform);
        Assert.True(boss._Effector._Anim.GetCurrentAnimatorStateInfo(0).IsName("Intro"));
        Assert.Equal("1장의 보스", intro.namecontroller.txt.text);
        Assert.Equal(Color.white, intro.namecontroller.txt.color);
        Assert.True(intro.BossBlockEvent.Blocker[0].transform.position.y < wallOpen - 3f, "the block closes the room");
        intro.NameOff();
        intro.TopBotMaskingOff();
        intro.EndMonsterAnim();
        intro.SetCamTargetPlayer();
        intro.PlayMonster();
        intro.UnBlockInputPlayer();
        EngineLoop.Run(40);
        Assert.Equal(Color.clear, intro.namecontroller.txt.color);
        Assert.True(boss.b_isPlaying);
        Assert.True(Player.b_CanGetInput);
        Player.transform.position = boss.transform.position + new Vector3(-5f, -0.5f, 0f);
        float x = boss.transform.position.x;
        EngineLoop.Run(30);
        Assert.True(boss.transform.position.x < x - 0.5f, "the boss comes at the player");

        boss.gameObject.SetActive(false);
        Event_BossAnim again = Room<Boss_Ch01>(0, 12f);
        Assert.False(again.b_isFirstMeet);
        WalkIn(again);
        Assert.True(again._Anim.GetCurrentAnimatorStateInfo(0).IsName("Boss0_After1"), "a later meeting plays the later intro");
        Assert.Equal(2, Singleton<BossMonsterCountManager>.Instance.bosscountmgr[0].MeetCount);
    }
}
