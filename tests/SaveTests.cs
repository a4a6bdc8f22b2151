/*
 * These tests cover the save file: its creation on first start, what each action writes, and what
 * a restart reads back. Most tests change state, write the save through a game action or call,
 * then `Restart` and check the reloaded values. The one test without a village entry checks the
 * first start against the template.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void FirstStartMakesTheSaveFromTheTemplateAndLoadsItsScene()
    {
        // A first start with no save creates one. It loads the tutorial scene, full 100 hp, ten
        // fragments and diary entry 0.
        Assert.True(File.Exists(SavePath));
        Assert.NotNull(Find("Tutorial"));
        Assert.Equal(100, player.maxhp);
        Assert.Equal(100, player.hp);
        Assert.Equal(10, backpack.GetItemNumber(0));
        Assert.Equal(new[] { 0 }, UIManager.instance.diary.activeDiary);
    }

    [Fact]
    public void RestingSavesProgressThatARestartShows()
    {
        Enter("ToVillage");
        OpenBonfire(1);
        Send("UpLevel", "UpOneLevel");
        Send("UpLevel", "OneLevel", 3);
        // Closing the bonfire after confirming the level writes the save. The restart then shows
        // the same attack, level, points and fragments.
        Send("UpLevel", "Ensure");
        Send("BonfireMenu", "Close");

        Restart();

        Assert.NotNull(Find("Bonfire"));
        Assert.Equal(11, player.atk);
        Assert.Equal(1, UIManager.instance.upLevel.levels);
        Assert.Equal(1, UIManager.instance.upLevel.haveDots);
        Assert.Equal(0, backpack.GetItemNumber(0));
    }

    [Fact]
    public void SaveByJsonIntRefreshesOnlyTheFieldsOfItsBits()
    {
        backpack.ChangItemNum(1, 5);
        player.SetPlayerValue(new OneCharacter { _atk = 50, _def = 2, _maxhp = 100 });
        UIManager.instance.upLevel.haveDots = 9;
        // Bit 1 writes only the backpack. The iron count of 7 (2 plus 5) survives the restart,
        // while the attack and points changes do not.
        GameManager.instance.saveAndLoad.SaveByJson_Int(1);

        Restart();

        Assert.Equal(7, backpack.GetItemNumber(1));
        Assert.Equal(10, player.atk);
        Assert.Equal(1, UIManager.instance.upLevel.haveDots);
    }

    [Fact]
    public void RepairOnAVersionChangeKeepsSavedFlagsAndAddsTheTemplatesNewOnes()
    {
        // The hand-written save has two flags and version 0.5. On loading, the two saved flags are
        // kept, five more come from the template, and the file is rewritten at version 1.0.
        File.WriteAllText(SavePath, "{\"backpack\":{\"0\":3},\"sceneIndex\":1,\"activeDiary\":[0],\"oneTime\":[false,true],\"inlaySpars\":[0,0,0],\"versions\":0.5}");

        Restart();

        Assert.Equal(new[] { false, true, true, true, true, true, true }, GameManager.instance.oneTime);
        Assert.False(Find("Part").activeSelf);
        Assert.True(Find("Salt").activeSelf);
        Assert.Contains("\"versions\":1.0", File.ReadAllText(SavePath));
    }

    [Fact]
    public void PickupsGiveTheirItemsAndStayGoneAfterARestart()
    {
        Enter("ToVillage");
        // The part pickup adds 20 fragments and the salt pickup adds item 4 and diary entry 1.
        // Both stay inactive after the restart.
        Touch("Player", "Part");
        Touch("Player", "Salt");
        Assert.False(Find("Part").activeSelf);
        Assert.Equal(new[] { 0, 1 }, UIManager.instance.diary.activeDiary);

        Restart();

        Assert.False(Find("Part").activeSelf);
        Assert.False(Find("Salt").activeSelf);
        Assert.Equal(30, backpack.GetItemNumber(0));
        Assert.Equal(1, backpack.GetItemNumber(4));
        Assert.Equal(new[] { 0, 1 }, UIManager.instance.diary.activeDiary);
    }

    [Fact]
    public void ADoorFreezesThePlayerLoadsTheSceneAndPlacesThePlayer()
    {
        Enter("ToVillage");
        // While the door loads, the player cannot move and their collider is off. Both come back
        // once the next scene is in place.
        Touch("Player", "ToMSK");
        Assert.False(player.canMove);
        Assert.False(player.GetComponent<Collider2D>().enabled);

        Wait(0.1f);
        Assert.Null(Find("Bonfire"));
        Assert.NotNull(Find("Boss_MSK"));
        Assert.True(player.canMove);
        Assert.True(player.GetComponent<Collider2D>().enabled);

        // Entering the village from the boss scene places the player at x 18.
        Enter("ToVillage");
        Assert.Equal(18, player.transform.position.x);
    }

    [Fact]
    public void TutorialRevealsItsTextAsThePlayerWalksAndLeavingItSavesTheVillage()
    {
        Assert.Equal("", Text("Tutorial/Story"));
        Send("Player", "Move", 1);
        // Half a second of walking reveals the first seven characters of the story text.
        Wait(0.5f);
        Assert.Equal("Long ag", Text("Tutorial/Story"));

        // Leaving the tutorial saves the village as the current scene, so the restart loads the
        // bonfire scene.
        Enter("ToVillage");
        Restart();

        Assert.NotNull(Find("Bonfire"));
    }
}
