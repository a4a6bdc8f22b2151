/*
 * These tests cover the bonfire menu, its tabs and the backpack and inventory logic behind them.
 * Each test starts in the village scene, where the bonfire stands. Most tests open the menu
 * through `OpenBonfire` with a tab index. Index 0 is the backpack, 1 levelling, 2 the diary, 3
 * inlay, 4 compose, 5 the character sheet and 6 settings. The assertions read UI text by hierarchy
 * path under `Menu`, or read component state directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BonfireTests : GameTest
{
    /// <summary>
    /// Every tab's objects sit under this path, so appending a tab and child name builds the path
    /// `Text` and `Send` expect.
    /// </summary>
    private const string Menu = "Canvas/BonfireMenu/";

    public BonfireTests()
    {
        Enter("ToVillage");
    }

    [Fact]
    public void TouchingTheBonfireOpensItsFirstTabTabsSwitchAndClosingSaves()
    {
        // Before the player touches the bonfire, a touch input must not open the menu. This shows
        // the menu depends on contact with the bonfire.
        Send("Player", "Touch");
        Assert.False(Find("BonfireMenu").activeSelf);

        Touch("Player", "Bonfire");
        Send("Player", "Touch");
        Assert.True(Find("BonfireMenu").activeSelf);
        Assert.True(Find("Backpack").activeSelf);

        // Clicking tab 2 hides the backpack panel while showing the diary, so only one tab panel
        // is active at a time.
        Send("BonfireMenu", "Click", 2);
        Assert.False(Find("Backpack").activeSelf);
        Assert.True(Find("Diary").activeSelf);

        // The save is deleted first, so its reappearance proves that closing the menu wrote it.
        File.Delete(SavePath);
        Send("BonfireMenu", "Close");
        Assert.False(Find("BonfireMenu").activeSelf);
        Assert.True(File.Exists(SavePath));

        // After the player leaves the bonfire's area, the same touch input no longer reopens the
        // menu.
        World.Leave(Find("Player"), Find("Bonfire"));
        Send("Player", "Touch");
        Assert.False(Find("BonfireMenu").activeSelf);
    }

    [Fact]
    public void BackpackListsItemsWithCountsAndShowsThePickedOnesText()
    {
        // The starting backpack holds ten fragments and one iron entry, so the third button stays
        // hidden. The description panel starts on the first item.
        OpenBonfire(0);
        Assert.Equal("Fragment", Text(Menu + "Backpack/Content/Button0/Name"));
        Assert.Equal("10", Text(Menu + "Backpack/Content/Button0/Number"));
        Assert.Equal("Iron", Text(Menu + "Backpack/Content/Button1/Name"));
        Assert.False(Find(Menu + "Backpack/Content/Button2").activeSelf);
        Assert.Equal("A fragment of a lost will. Levelling spends it.", Text(Menu + "Backpack/ShowText"));

        Send(Menu + "Backpack/Content/Button1", "OnClick");
        Assert.Equal("A lump of iron.", Text(Menu + "Backpack/ShowText"));
    }

    [Fact]
    public void ABackpackCountAtOrBelowZeroDropsTheItemWithANotice()
    {
        // The starting iron count plus -5 is at or below zero, so the entry is removed from the
        // dictionary. `GetItemNumber` then reports 0 for a missing key. The notice shows the
        // change amount, -5, not the remaining count.
        backpack.ChangItemNum(1, -5);

        Assert.False(backpack.myBackpack.ContainsKey(1));
        Assert.Equal(0, backpack.GetItemNumber(1));
        Assert.Equal("失去Iron:-5个", Text("Canvas/TextArea/Back0/Text"));

        // A negative change on an absent item adds no entry. The later +1 on item 3 leaves exactly
        // 1, so the zero change before it left no count behind.
        backpack.ChangItemNum(2, -1);
        backpack.ChangItemNum(3, 0);
        backpack.ChangItemNum(3, 1);
        Assert.False(backpack.myBackpack.ContainsKey(2));
        Assert.Equal(1, backpack.GetItemNumber(3));
    }

    [Fact]
    public void LevellingSpendsFragmentsAndEnsureGivesThePointsToThePlayer()
    {
        OpenBonfire(1);
        // One level costs the ten starting fragments, so the count drops to 0 and the shown cost
        // rises to 20. The spendable points go from 1 to 2.
        Send("UpLevel", "UpOneLevel");
        Assert.Equal("1", Text(Menu + "UpLevel/Level"));
        Assert.Equal("执念碎片：0/20", Text(Menu + "UpLevel/Fragments"));
        Assert.Equal("2", Text(Menu + "UpLevel/Value4"));
        Assert.Equal(0, backpack.GetItemNumber(0));

        // Spending a point on index 3 raises the previewed value from 10 to 11. `player.atk` stays
        // 10 until `Ensure` confirms, which also leaves one point in `haveDots`.
        Send("UpLevel", "OneLevel", 3);
        Assert.Equal("11", Text(Menu + "UpLevel/Value2"));
        Assert.Equal(10, player.atk);

        Send("UpLevel", "Ensure");
        Assert.Equal(11, player.atk);
        Assert.Equal(1, UIManager.instance.upLevel.haveDots);
    }

    [Fact]
    public void LevelUpWithoutPointsOrFragmentsChangesNothingAndResetDropsUnconfirmedPoints()
    {
        OpenBonfire(1);
        // The first point on index 1 previews max hp 100 to 110 and uses the only point. The
        // second call finds none, so the value stays at 110.
        Send("UpLevel", "OneLevel", 1);
        Send("UpLevel", "OneLevel", 1);
        Assert.Equal("110", Text(Menu + "UpLevel/Value0"));
        Assert.Equal("0", Text(Menu + "UpLevel/Value4"));

        Send("UpLevel", "ResetPower");
        Assert.Equal("100", Text(Menu + "UpLevel/Value0"));
        Assert.Equal("1", Text(Menu + "UpLevel/Value4"));

        // Ten minus five leaves five fragments, below the cost of 10. Re-clicking tab 1 refreshes
        // the panel before the failed level-up, which changes neither the level, the fragments nor
        // max hp.
        backpack.ChangItemNum(0, -5);
        Send("BonfireMenu", "Click", 1);
        Send("UpLevel", "UpOneLevel");
        Assert.Equal("0", Text(Menu + "UpLevel/Level"));
        Assert.Equal(5, backpack.GetItemNumber(0));
        Assert.Equal(100, player.maxhp);
    }

    [Fact]
    public void DiaryListsActiveEntriesShowsThePickedOneAndAddsANewOneOnce()
    {
        // Touching the salt pickup unlocks diary entry 1 and shows a notice. Activating the same
        // entry again leaves exactly `{0, 1}`, so entries are not duplicated.
        Touch("Player", "Salt");
        Assert.Equal("日记已经更新", Text("Canvas/TextArea/Back0/Text"));
        UIManager.instance.diary.ActiveOneDiary(1);
        Assert.Equal(new[] { 0, 1 }, UIManager.instance.diary.activeDiary);

        OpenBonfire(2);
        Assert.Equal("The fire", Text(Menu + "Diary/Content/Button0/Name"));
        Assert.Equal("Salt", Text(Menu + "Diary/Content/Button1/Name"));
        Assert.Equal("I woke beside a dead fire.", Text(Menu + "Diary/ShowText"));

        Send(Menu + "Diary/Content/Button1", "OnClick");
        Assert.Equal("The salt tastes of the sea.", Text(Menu + "Diary/ShowText"));

        // With an empty active list, clicking the diary tab still shows its panel.
        UIManager.instance.diary.activeDiary = new int[0];
        Send("BonfireMenu", "Click", 2);
        Assert.True(Find("Diary").activeSelf);
    }

    [Fact]
    public void InlayingTheComboSparTurnsOnTheSwordsComboWhenTheBonfireClosesAndAfterARestart()
    {
        Touch("Player", "Salt");
        OpenBonfire(3);
        Assert.Equal("Combo Spar", Text(Menu + "Inlay/Content/Button0/Name"));

        // The default selections are button 0 and slot 0, so the spar from button 0 goes into the
        // first slot.
        Send("Inlay", "InlayASpar");
        Assert.Equal(new[] { 1, 0, 0 }, GameManager.instance.inlaySpars);
        Assert.Equal("Combo Spar", Get<Inlay_Slot>(Menu + "Inlay/Slot0").slot.sprite.name);
        // Closing the menu applies the inlaid spar. In the next fight one hit shows a count of 1
        // and raises attack from 10 to 11. The same happens after a restart, so the inlay was
        // saved.
        Send("BonfireMenu", "Close");

        Fight("ToMSK");
        Hit("Boss_MSK");
        Assert.Equal("1", Text("Canvas/HitsText"));
        Assert.Equal(11, player.atk);

        Restart();
        Fight("ToMSK");
        Hit("Boss_MSK");
        Assert.Equal("1", Text("Canvas/HitsText"));
    }

    [Fact]
    public void InlayingASparThatSitsInAnotherSlotSwapsThemAndDeleteEmptiesTheSlot()
    {
        backpack.ChangItemNum(4, 1);
        backpack.ChangItemNum(5, 1);
        OpenBonfire(3);
        Send("Inlay", "InlayASpar");
        // Selecting slot 1 and button 1 before inlaying fills the second slot, giving `{1, 2, 0}`.
        Send(Menu + "Inlay/Slot1", "OnClick");
        Send(Menu + "Inlay/Content/Button1", "OnClick");
        Send("Inlay", "InlayASpar");
        Assert.Equal(new[] { 1, 2, 0 }, GameManager.instance.inlaySpars);

        // Button 0's spar already sits in slot 0 while slot 1 is still selected, so inlaying it
        // swaps the two, giving `{2, 1, 0}`. Slot 0's sprite changes to match.
        Send(Menu + "Inlay/Content/Button0", "OnClick");
        Send("Inlay", "InlayASpar");
        Assert.Equal(new[] { 2, 1, 0 }, GameManager.instance.inlaySpars);
        Assert.Equal("Stone Spar", Get<Inlay_Slot>(Menu + "Inlay/Slot0").slot.sprite.name);

        // Delete acts on the still-selected slot 1, clearing both its id and its sprite.
        Send("Inlay", "DeleteASpar");
        Assert.Equal(new[] { 2, 0, 0 }, GameManager.instance.inlaySpars);
        Assert.Null(Get<Inlay_Slot>(Menu + "Inlay/Slot1").slot.sprite);
    }

    [Fact]
    public void ComposeListsRecipesWithAnOwnedIngredientAndMakesTheItem()
    {
        // Only one recipe has an ingredient the backpack holds, so the second button stays hidden.
        // The first recipe's need text reads "5/10" before composing.
        OpenBonfire(4);
        Assert.Equal("Stone Spar", Text(Menu + "Compose/Content/Button0/Name"));
        Assert.False(Find(Menu + "Compose/Content/Button1").activeSelf);
        Assert.Equal("Fragment", Text(Menu + "Compose/NeedName1"));
        Assert.Equal("5/10", Text(Menu + "Compose/NeedCount1"));

        // Composing adds one of item 5 and uses up all of the iron.
        Send("Compose", "ComposeItem");
        Assert.Equal(1, backpack.GetItemNumber(5));
        Assert.Equal(0, backpack.GetItemNumber(1));
        Assert.Equal("5/5", Text(Menu + "Compose/NeedCount1"));
    }

    [Fact]
    public void ComposeWithOneIngredientShortTakesNothing()
    {
        // Ten minus eight leaves two fragments, one short for the recipe. Composing then fails
        // without taking anything: iron and fragments both stay at 2.
        backpack.ChangItemNum(0, -8);
        OpenBonfire(4);
        Send("Compose", "ComposeItem");

        Assert.Equal(2, backpack.GetItemNumber(1));
        Assert.Equal(2, backpack.GetItemNumber(0));
        Assert.Equal(0, backpack.GetItemNumber(5));
    }

    [Fact]
    public void CharacterTabShowsThePlayersValuesAndTheInlaidSparsTexts()
    {
        Touch("Player", "Salt");
        OpenBonfire(3);
        // The combo spar is inlaid in slot 0, so the character tab's first spar line shows its
        // text. The empty second slot shows an empty string.
        Send("Inlay", "InlayASpar");
        Send("BonfireMenu", "Click", 5);

        Assert.Equal("100", Text(Menu + "CharacterInterface/Value0"));
        Assert.Equal("10", Text(Menu + "CharacterInterface/Value2"));
        Assert.StartsWith("Combo:", Text(Menu + "CharacterInterface/Spar0"));
        Assert.Equal("", Text(Menu + "CharacterInterface/Spar1"));
    }

    [Fact]
    public void SettingsExitGameQuits()
    {
        OpenBonfire(6);
        // `ExitGame` is checked through the `World.quit` flag.
        Send("Setting", "ExitGame");
        Assert.True(World.quit);
    }
}
