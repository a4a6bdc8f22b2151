/*
 * These tests cover the boss fights: how each boss starts, attacks, changes stage and dies, and
 * what its defeat leaves behind. Every test begins in the village. `Fight` then enters a boss
 * scene through its door and touches the trigger. The waiting boss starts from `Enter` alone. The
 * `Kill` and `AssertBeaten` helpers share the death sequence, and each boss passes its own
 * one-time flag index.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    public BossTests()
    {
        Enter("ToVillage");
    }

    // Two hits in one frame: the second lands before the boss is gone.
    private static void Kill(string boss)
    {
        // Setting hp to 1 guarantees the first hit is lethal whatever the damage formula gives.
        Get<Character>(boss).hp = 1;
        Hit(boss);
        Hit(boss);
        Wait(0.1f);
    }

    // After a boss's death: its drops, diary entry, music back, and its flag saved.
    private static void AssertBeaten(int flag)
    {
        // The drops raise the starting ten fragments to somewhere between 20 and 30.
        Assert.InRange(backpack.GetItemNumber(0), 20, 30);
        Assert.Contains(flag, UIManager.instance.diary.activeDiary);
        Assert.Equal("Village", Music());
        Assert.False(Find("BossHp").activeSelf);
        // The restart reloads the save, so a false flag afterwards proves the defeat was stored.
        Restart();
        Assert.False(GameManager.instance.oneTime[flag]);
    }

    [Fact]
    public void MskStartsAtItsTriggerChasesAttacksAndDiesForGood()
    {
        Fight("ToMSK");
        // Starting the fight activates the back wall. It also raises the arena camera's priority
        // to 11 and switches to the first fight track. Killing the boss reverses the wall and
        // drops the priority to 9.
        Assert.True(Find("Backway").activeSelf);
        Assert.Equal(11, Get<CinemachineVirtualCamera>("ArenaCamera").Priority);
        Assert.Equal("Fight1", Music());
        Assert.Equal("Boss_MSK", Text("Canvas/BossHp/Name"));

        // After five seconds the boss has moved left past x 2 and set its attack trigger.
        Wait(5);
        Assert.True(Find("Boss_MSK").transform.position.x < 2);
        Assert.Contains("IsAtk", Get<Animator>("Boss_MSK").triggers);

        Kill("Boss_MSK");
        Assert.Null(Find("Boss_MSK"));
        Assert.False(Find("Backway").activeSelf);
        Assert.Equal(9, Get<CinemachineVirtualCamera>("ArenaCamera").Priority);
        AssertBeaten(2);
        // Re-entering the scene after the win finds the boss trigger inactive, so the fight cannot
        // start again.
        Enter("ToMSK");
        Assert.False(Find("BossTrigger").activeSelf);
    }

    [Fact]
    public void MskPulsesTheScreenInStageOneAndEntersStageTwoOnce()
    {
        Fight("ToMSK");
        Boss_MSK msk = Get<Boss_MSK>("Boss_MSK");
        Material mask = msk.se.material;
        // A hit widens the screen mask's `_MskSize` to 3. Half a second later it is back at 1.
        Hit("Boss_MSK");
        Wait(0.1f);
        Assert.Equal(3, mask.GetFloat("_MskSize"));
        Wait(0.5f);
        Assert.Equal(1, mask.GetFloat("_MskSize"));

        // Hp 45 and the following hit move the boss into stage two. The second hit checks that
        // re-entry does nothing: rest time stays 0.75, the sprite stays red, and the mask settles
        // at 2 instead of 1.
        msk.hp = 45;
        Hit("Boss_MSK");
        Hit("Boss_MSK");
        Assert.Equal(0.75f, msk.atkRestTime);
        Assert.Equal(Color.red, msk.GetComponent<SpriteRenderer>().color);
        Wait(0.6f);
        Assert.Equal(2, mask.GetFloat("_MskSize"));
    }

    [Fact]
    public void ScalerApproachesFiresSpikesThatLaunchThePlayerAndDies()
    {
        Fight("ToScaler");
        Assert.Equal("Fight2", Music());
        // After 2.6 seconds the scaler stands near x 8 and has fired at least one spike.
        Wait(2.6f);
        Assert.InRange(Find("Boss_Scaler").transform.position.x, 7.9f, 8.1f);
        Assert.NotNull(Find("Spike(Clone)"));

        // Touching a spike's rise part launches the player with an upward speed of 8 and costs 13
        // hp, from 100 to 87.
        Touch("Spike(Clone)/Rise", "Player");
        Assert.Equal(8, player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(87, player.hp);

        Kill("Boss_Scaler");
        Assert.Null(Find("Boss_Scaler"));
        AssertBeaten(3);
    }

    [Fact]
    public void ScalerUsesItsCloseAttackWithinAtkDis()
    {
        Fight("ToScaler");
        // Placing the player at x 14 brings them within the close-attack range. This spawns a wave
        // and turns the boss red.
        player.transform.position = new Vector3(14, 0);
        Wait(0.1f);

        Assert.NotNull(Find("Wave(Clone)"));
        Assert.Equal(Color.red, Get<SpriteRenderer>("Boss_Scaler").color);
    }

    [Fact]
    public void ScalerMovesTowardThePlayerBetweenAtkDisAndDisMin()
    {
        Fight("ToScaler");
        Transform scaler = Find("Boss_Scaler").transform;
        // Three units away is outside the close range but close enough that the boss moves nearer,
        // closing the gap below 3 without spawning a wave.
        player.transform.position = scaler.position + new Vector3(-3, 0);
        Wait(0.1f);

        Assert.True(scaler.position.x - player.transform.position.x < 3);
        Assert.Null(Find("Wave(Clone)"));
    }

    [Fact]
    public void ABeatenWaitingLeavesTheNormalMusicPlaying()
    {
        // Setting flag 5 to false marks this boss as already beaten. On entry the boss stays
        // inactive and the village music keeps playing.
        GameManager.instance.oneTime[5] = false;
        Enter("ToWaiting");

        Assert.False(Find("Boss_Waiting").activeSelf);
        Assert.Equal("Village", Music());
    }

    [Fact]
    public void HiderShootsAlongItsLineTeleportsWhenHitAndDies()
    {
        Fight("ToHider");
        // After 3.6 seconds a bullet exists and its direction points left, toward the player.
        Wait(3.6f);
        Enemy_Bullet bullet = Get<Enemy_Bullet>("Bullet(Clone)");
        Assert.True(bullet.dir.x < 0);

        Touch("Bullet(Clone)", "Player");
        Assert.Equal(87, player.hp);
        // A hit teleports the hider to `Point1`.
        Hit("Boss_Hider");
        Assert.Equal(Find("Point1").transform.position, Find("Boss_Hider").transform.position);

        // Death removes any bullets in flight, deactivates the hider and resets its cooldown to 3.
        Kill("Boss_Hider");
        Assert.Null(Find("Bullet(Clone)"));
        Assert.False(Find("Boss_Hider").activeSelf);
        Assert.Equal(3, Get<Boss_Hider>("Boss_Hider").atkCoolDown);
        AssertBeaten(4);
    }

    [Fact]
    public void HiderStageTwoShortensItsCooldownAndTeleportsOnlyToTheOddPoints()
    {
        Fight("ToHider");
        Boss_Hider hider = Get<Boss_Hider>("Boss_Hider");
        // From hp 45, one hit enters stage two. This halves the cooldown from 3 to 1.5 and places
        // the hider on point 1, 3 or 5.
        hider.hp = 45;
        Hit("Boss_Hider");

        Assert.Equal(1.5f, hider.atkCoolDown);
        Vector3 stageTwo = hider.transform.position;
        Assert.Contains(stageTwo, new[] { "Point1", "Point3", "Point5" }.Select(p => Find(p).transform.position));
        // With the player moved to x 10, a further hit leaves the hider where stage two put it.
        player.transform.position = new Vector3(10, 0);
        Hit("Boss_Hider");
        Assert.Equal(stageTwo, hider.transform.position);
    }

    [Fact]
    public void WaitingShootsKnocksThePlayerBackAndDies()
    {
        Enter("ToWaiting");
        Assert.Equal("Fight3", Music());
        Assert.True(Find("BossHp").activeSelf);
        Wait(2);

        // A lane shot pushes the player left and keeps flying. A tracking shot disappears within
        // 0.02 seconds of touching the player.
        Touch("LaneShot(Clone)", "Player");
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.NotNull(Find("LaneShot(Clone)"));
        Touch("TrackingShot(Clone)", "Player");
        Wait(0.02f);
        Assert.Null(Find("TrackingShot(Clone)"));

        Kill("Boss_Waiting");
        Assert.False(Find("Boss_Waiting").activeSelf);
        AssertBeaten(5);
    }

    [Fact]
    public void WaitingFiresTrackingShotsEveryThirdBeatAndLaneShotsOnOddBeats()
    {
        Enter("ToWaiting");
        // Eight seconds of fire leave four lane shots at the listed heights and three tracking
        // shots.
        Wait(8);

        GameObject[] lanes = World.All.Where(o => o.name == "LaneShot(Clone)").ToArray();
        Assert.Equal(new[] { -2.4f, -3.4f, -4.4f, -3.4f }, lanes.Select(o => o.transform.position.y));
        Assert.Equal(3, World.All.Count(o => o.name == "TrackingShot(Clone)"));
    }

    [Fact]
    public void AvengerSummonsWolvesFiresItsLaserAndDies()
    {
        Fight("ToAvenger");
        Assert.Equal("Fight4", Music());
        // The first hit summons a wolf at x 22.5 with an attack of 15.
        Hit("Boss_Avenger");
        Enemy wolf = Get<Enemy>("Wolf(Clone)");
        Assert.Equal(22.5f, wolf.transform.position.x);
        Assert.Equal(15, wolf.atk);

        Wait(1);
        Assert.True(wolf.transform.position.x < 22.5f);
        // A wolf's attack costs the player 13 hp, and a sword hit leaves the wolf at 10 hp.
        Touch("Wolf(Clone)/AtkCollider", "Player");
        Assert.Equal(87, player.hp);
        Hit("Wolf(Clone)");
        Assert.Equal(10, wolf.hp);

        // Three seconds later the laser is active. Touched after a further 0.6 seconds, it takes
        // the player from 87 to 73. It turns off 0.4 seconds after that.
        Wait(3);
        Assert.True(Find("Laser").activeSelf);
        Wait(0.6f);
        Touch("Laser", "Player");
        Assert.Equal(73, player.hp);
        Wait(0.4f);
        Assert.False(Find("Laser").activeSelf);

        Kill("Boss_Avenger");
        Assert.Null(Find("Boss_Avenger"));
        // Exactly one wolf remains after the boss is gone, so summoned wolves outlive it.
        Assert.Single(World.All, o => o.name == "Wolf(Clone)");
        AssertBeaten(6);
    }

    [Fact]
    public void AWolfAttacksRestsAndThenFollowsIntoItsNextAttack()
    {
        Fight("ToAvenger");
        Hit("Boss_Avenger");
        Enemy wolf = Get<Enemy>("Wolf(Clone)");
        // One unit from the player, the wolf attacks within 0.1 seconds. It rests 0.4 seconds
        // later, and after a further second its animator holds two triggers.
        player.transform.position = wolf.transform.position + new Vector3(-1, 0);
        Wait(0.1f);
        Assert.Equal(EnemyState.Attack, wolf.enemyState);

        Wait(0.4f);
        Assert.Equal(EnemyState.AtkRest, wolf.enemyState);
        Wait(1);
        Assert.Equal(2, wolf.GetComponent<Animator>().triggers.Count);
    }

    [Fact]
    public void AvengersAtkAndLaserSpeedScaleWithLostHp()
    {
        Fight("ToAvenger");
        Boss_Avenger avenger = Get<Boss_Avenger>("Boss_Avenger");
        // Starting from hp 50, the hit drives attack to 23 and the laser cooldown to 2.86 at three
        // decimals.
        avenger.hp = 50;
        Hit("Boss_Avenger");

        Assert.Equal(23, avenger.atk);
        Assert.Equal(2.86f, avenger.laserAtkCD, 3);
    }
}
