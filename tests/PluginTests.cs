using System;
using System.Collections.Generic;
using System.IO;
using IllusionPlugin;
using JetIsland_LorvelioUtility;
using JetIsland_PositionalSaveState;
using UnityEngine;
using Xunit;

// The stand-ins keep static state and each test changes the current directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
    /// <summary>
    /// Settings written under this header are read back by Setting under oPlugin.Name, so both must
    /// name the same section.
    /// </summary>
    const string sSection = "[JetIsland_PositionalSaveState]\n";
    /// <summary>
    /// Labels in creation order: the four slot labels, then the four save buttons.
    /// </summary>
    const string sBlankMenu = "#1 Blank,#2 Blank,#3 Blank,#4 Blank,Save #1,Save #2,Save #3,Save #4";
    Plugin oPlugin;
    PlayerBody oPlayer = new PlayerBody();

    public PluginTests()
    {
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        // Only objects made by this test may count for Shown and for the empty check at level 2.
        GameObject.oaCreated.Clear();
        PlayerBody.localPlayer = oPlayer;
    }

    // Starts a new Plugin as the loader does and runs a frame.
    void Start(string sSettings = "", int iLevel = 1)
    {
        Directory.CreateDirectory("UserData");
        // Appending keeps what an earlier plugin in the same test saved, so a later Start() with
        // no text restarts on the stored slots.
        File.AppendAllText("UserData/modprefs.ini", sSettings);
        oPlugin = new Plugin();
        oPlugin.OnApplicationStart();
        oPlugin.OnLevelWasInitialized(iLevel);
        Frame();
    }

    void Frame(params KeyCode[] eaKey)
    {
        // The set is replaced, not added to, so keys from the last frame are up again.
        Input.eaKeyDown = new HashSet<KeyCode>(eaKey);
        oPlugin.OnUpdate();
    }

    void Touch(string sLabel)
    {
        // If no shown label has this text, Find gives null and the test fails with an exception.
        oPlayer.fingertip.position = GameObject.Shown().Find(o => o.text == sLabel).gameObject.transform.position;
        Frame();
    }

    string Labels() { return string.Join(",", GameObject.Shown().ConvertAll(o => o.text)); }

    /// <summary>
    /// With null as the default and autoSave off, an absent setting reads as null and nothing is
    /// written.
    /// </summary>
    string Setting(string sName) { return ModPrefs.GetString(oPlugin.Name, sName, null); }

    void MoveTo(float x, float y, float z)
    {
        oPlayer.transform.position = new Vector3(x, y, z);
        // A nonzero movement lets the tests see a load reset it to zero.
        oPlayer.movement.currentMovement = new Vector3(1f, 0f, 0f);
    }

    [Fact]
    public void StartWritesDefaultsWhereAbsentAndBuildsNoButtonsOutsideLevel1()
    {
        oPlayer.openMenu = HologramButtonScript.Menu.Movement;
        Start(sSection + "SavePosition1OnKeyboardPress = F1\n", 2);
        Assert.Empty(GameObject.oaCreated);
        Assert.Equal("F1", Setting("SavePosition1OnKeyboardPress"));
        Assert.Equal("null", Setting("LoadPosition4OnKeyboardPress"));
        Assert.Equal("null|null|null|null", Setting("PositionArray"));
    }

    [Fact]
    public void SaveKeyStoresAndLoadKeyRestoresAfterRestart()
    {
        Start(sSection + "SavePosition2OnKeyboardPress = F2\nLoadPosition2OnKeyboardPress = Keypad2\n");
        MoveTo(1.5f, 1e-7f, -0.1f);
        Frame(KeyCode.F2);
        // Slot 2 is the second field. Invariant formatting writes 1e-7f as 1E-07 and -0.1f as
        // -0.1.
        Assert.Equal("null|1.5,1E-07,-0.1|null|null", Setting("PositionArray"));
        Start();
        MoveTo(9f, 9f, 9f);
        Frame(KeyCode.Keypad2);
        Assert.Equal(new Vector3(1.5f, 1e-7f, -0.1f), oPlayer.transform.position);
        Assert.Equal(Vector3.zero, oPlayer.movement.currentMovement);
    }

    [Fact]
    public void EmptySlotAndUnboundKeysDoNothing()
    {
        // F7 loads the empty slot 3, and "Alpah1" is no KeyCode, so pressing every key at once
        // must change nothing.
        Start(sSection + "LoadPosition3OnKeyboardPress = F7\nSavePosition1OnKeyboardPress = Alpah1\n");
        MoveTo(9f, 9f, 9f);
        Frame(Enum.GetValues<KeyCode>());
        Assert.Equal(new Vector3(9f, 9f, 9f), oPlayer.transform.position);
        Assert.Equal(new Vector3(1f, 0f, 0f), oPlayer.movement.currentMovement);
        Assert.Equal("null|null|null|null", Setting("PositionArray"));
    }

    [Fact]
    public void MenuButtonsSaveAndLoadTheirOwnSlot()
    {
        oPlayer.openMenu = HologramButtonScript.Menu.Movement;
        Start();
        Assert.Equal(sBlankMenu, Labels());
        MoveTo(1f, 2f, 3f);
        Touch("Save #2");
        MoveTo(9f, 9f, 9f);
        // The fingertip is a child of the player, so moving to 9,9,9 carries it out of the Save #2
        // box.
        Frame();
        Assert.Equal("null|1,2,3|null|null", Setting("PositionArray"));
        Assert.Equal(sBlankMenu.Replace("#2 Blank", "Load #2"), Labels());
        Touch("Load #2");
        Assert.Equal(new Vector3(1f, 2f, 3f), oPlayer.transform.position);
        Assert.Equal(Vector3.zero, oPlayer.movement.currentMovement);
        oPlayer.openMenu = HologramButtonScript.Menu.Settings;
        Frame();
        // Buttons belong to the Movement page, so opening Settings hides every one.
        Assert.Empty(GameObject.Shown());
    }

    [Theory]
    [InlineData("1,2,3|null|1,x,3|null")]
    [InlineData("1,2,3|null|1,2|null")]
    [InlineData("1,2,3|1,2,3|1,2,3")]
    public void UnreadableSlotsGiveFourBlanks(string sArray)
    {
        oPlayer.openMenu = HologramButtonScript.Menu.Movement;
        Start(sSection + "PositionArray = " + sArray + "\n");
        Assert.Equal(sBlankMenu, Labels());
    }

    [Fact]
    public void NumberThatIsNoKeyIsNoKey()
    {
        bool bOk;
        // Enum.TryParse accepts "5" as a number, but IsDefined rejects it, because no KeyCode has
        // the value 5.
        KeyboardUtility.GetKeyCode("5", out bOk);
        Assert.False(bOk);
    }
}
