/*
 * These tests cover general play: dialogue, on-screen notices, sword and enemy damage, the hit
 * combo, camera following and a test object. The constructor starts every test in the village.
 * `Tap` sends one screen tap, then waits one short step so the dialogue can react before the next
 * assertion.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    public PlayTests()
    {
        Enter("ToVillage");
    }

    private static void Tap()
    {
        World.Tap();
        Wait(0.02f);
    }

    [Fact]
    public void TalkingRollsTheLinesTapsCompleteAndAdvanceAndCloseWhileMovementIsFrozen()
    {
        Touch("Player", "Villager");
        // Move is sent before talking starts, so the frozen position during dialogue proves the
        // freeze, not a missing input.
        Send("Player", "Move", 1);
        Send("Player", "Touch");
        Wait(0.2f);
        Assert.Equal("Old Man", Text("Canvas/Dialogue/Name"));
        // After 0.2 seconds only the first three characters of the line have rolled out.
        Assert.Equal("A m", Text("Canvas/Dialogue/Text"));
        Assert.False(player.canMove);
        Send("Player", "Attack");
        Assert.False(player.sword.GetComponent<Collider2D>().enabled);

        // The first tap completes the rolling line. The second advances to the next line and the
        // third completes it. The fourth closes the dialogue and unfreezes the player, whose
        // pending move then takes effect.
        Tap();
        Assert.Equal("A masked one waits past the gate.", Text("Canvas/Dialogue/Text"));
        Tap();
        Tap();
        Assert.Equal("Rest at the fire first.", Text("Canvas/Dialogue/Text"));
        Assert.Equal(0, player.transform.position.x);

        Tap();
        Assert.False(Find("Dialogue").activeSelf);
        Assert.True(player.canMove);
        Wait(0.2f);
        Assert.True(player.transform.position.x > 0);
    }

    [Fact]
    public void TalkablePicksTheLinesOfTheHighestClearedFlag()
    {
        // Clearing flag 2 marks the masked boss as beaten. Re-entering the village reloads the
        // villager, and one tap completes the beaten line.
        GameManager.instance.oneTime[2] = false;
        Enter("ToMSK");
        Enter("ToVillage");
        Touch("Player", "Villager");
        Send("Player", "Touch");
        Tap();

        Assert.Equal("You beat the masked one!", Text("Canvas/Dialogue/Text"));
    }

    [Fact]
    public void NoticesShowAtMostFourAndOneLeavesEachSecond()
    {
        // Five notices with four slots: the fifth waits until a slot frees up.
        for (int i = 0; i < 5; i++)
        {
            UIManager.instance.textArea.Show("notice " + i);
        }
        Assert.Equal("notice 3", Text("Canvas/TextArea/Back3/Text"));

        // After one second the oldest notice leaves, the rest shift up, and notice 4 takes the
        // last slot. By the fourth second only notice 4 remains, and after the fifth nothing does.
        Wait(1);
        Assert.Equal("notice 1", Text("Canvas/TextArea/Back0/Text"));
        Assert.Equal("notice 4", Text("Canvas/TextArea/Back3/Text"));

        Wait(3);
        Assert.Equal("notice 4", Text("Canvas/TextArea/Back0/Text"));
        Assert.False(Find("Canvas/TextArea/Back1").activeSelf);
        Wait(1);
        Assert.False(Find("Canvas/TextArea/Back0").activeSelf);
    }

    [Fact]
    public void ASwordHitDamagesTheBossThroughDamageJudgeAndShowsTheNumber()
    {
        Fight("ToMSK");
        Hit("Boss_MSK");

        // One hit takes the boss from 100 to 93 and spawns a damage number of 7. Without the combo
        // enabled the hit counter stays empty. The sword collider is off again after 0.4 seconds.
        Assert.Equal(93, Get<Boss_MSK>("Boss_MSK").hp);
        Assert.Equal("7", Text("DamageNumber(Clone)"));
        Assert.Equal("", Text("Canvas/HitsText"));
        Wait(0.4f);
        Assert.False(player.sword.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void TheComboStopsRisingAfterTenHitsAndFallsBackAfterKeepTime()
    {
        player.sword.PluralHits(true);
        Fight("ToMSK");
        Get<Boss_MSK>("Boss_MSK").hp = 1000;
        for (int i = 0; i < 12; i++)
        {
            Hit("Boss_MSK");
            // Attack rises by one per hit up to ten hits. For example, hit 1 gives 11, hit 10
            // gives 20, and hits 11 and 12 stay at 20, while the counter still reaches 12.
            Assert.Equal(10 + System.Math.Min(i + 1, 10), player.atk);
        }
        Assert.Equal("12", Text("Canvas/HitsText"));

        Wait(2.1f);
        Assert.Equal(10, player.atk);
        Assert.Equal("", Text("Canvas/HitsText"));

        // One more hit, then turning the combo off, still ends at attack 10 after the keep time.
        Hit("Boss_MSK");
        player.sword.PluralHits(false);
        Wait(2.1f);
        Assert.Equal(10, player.atk);
    }

    [Fact]
    public void AnEnemysAttackLowersThePlayersHpThroughDamageJudgeByAtLeastOne()
    {
        Fight("ToMSK");
        Touch("Boss_MSK/AtkCollider", "Player");
        Assert.Equal(87, player.hp);

        // At defence 0 the hit costs 13 hp. At defence 50 it costs only one, from 87 to 86.
        player.def = 50;
        Touch("Boss_MSK/AtkCollider", "Player");
        Assert.Equal(86, player.hp);
    }

    [Fact]
    public void TheCameraTargetFollowsThePlayer()
    {
        Send("Player", "Move", 1);
        Wait(1);

        Assert.Equal(player.transform.position.x, Find("CameraTarget").transform.position.x);
        // One second of moving right puts the player past x 4, and the camera target matches their
        // x exactly.
        Assert.True(player.transform.position.x > 4);
    }

    [Fact]
    public void TestComponentJumpsAndComesBack()
    {
        // Half a second after the jump the object is above y 2. `Again` returns it to the origin.
        Send("Test", "Jump");
        Wait(0.5f);
        Assert.True(Find("Test").transform.position.y > 2);

        Send("Test", "Again");
        Wait(0.1f);
        Assert.Equal(0, Find("Test").transform.position.y);
        Assert.Equal(0, Find("Test").transform.position.x);
    }
}
