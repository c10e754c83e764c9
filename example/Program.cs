// Plays the game and its plugin loader with the stand-ins: a line of standard input a frame.
using System;
using System.Linq;
using IllusionPlugin;
using JetIsland_PositionalSaveState;
using UnityEngine;

// Registered as localPlayer before the plugin starts, and kept as oPlayer so each input line can
// move it and touch its menu.
PlayerBody oPlayer = PlayerBody.localPlayer = new PlayerBody();
IPlugin oPlugin = new Plugin();
oPlugin.OnApplicationStart();
oPlugin.OnLevelWasLoaded(1);
oPlugin.OnLevelWasInitialized(1);
string sLine;
while ((sLine = Console.ReadLine()) != null)
{
    string[] saWord = sLine.Split(' ', 2);
    string sArgument = saWord.Length > 1 ? saWord[1] : "";
    // Keys and the fingertip are reset on every line, so a key or touch lasts one frame. The
    // fingertip goes back to the player's origin, which lets the same label be touched again on a
    // later line.
    Input.eaKeyDown.Clear();
    oPlayer.fingertip.localPosition = Vector3.zero;
    if (saWord[0] == "move")
    {
        // "move 1 2 3" is parsed in the current culture. Moving from 0,0,0 sets currentMovement to
        // 1,2,3.
        float[] faTo = sArgument.Split(' ').Select(float.Parse).ToArray();
        Vector3 v3To = new Vector3(faTo[0], faTo[1], faTo[2]);
        oPlayer.movement.currentMovement = v3To - oPlayer.transform.position;
        oPlayer.transform.position = v3To;
    }
    if (saWord[0] == "key") Input.eaKeyDown.Add(Enum.Parse<KeyCode>(sArgument));
    if (saWord[0] == "menu") oPlayer.openMenu = sArgument == "close" ? null : Enum.Parse<HologramButtonScript.Menu>(sArgument);
    // First throws if no shown label has this exact text.
    if (saWord[0] == "touch") oPlayer.fingertip.position = GameObject.Shown().First(o => o.text == sArgument).gameObject.transform.position;
    if (saWord[0] == "level")
    {
        oPlugin.OnLevelWasLoaded(int.Parse(sArgument));
        oPlugin.OnLevelWasInitialized(int.Parse(sArgument));
    }
    oPlugin.OnUpdate();
    oPlugin.OnFixedUpdate();
    Vector3 v3At = oPlayer.transform.position, v3Step = oPlayer.movement.currentMovement;
    // Labels are printed in creation order, hidden ones left out.
    Console.WriteLine($"at {v3At.x} {v3At.y} {v3At.z}, moving {v3Step.x} {v3Step.y} {v3Step.z}; " + string.Join(", ", GameObject.Shown().Select(o => o.text)));
}
oPlugin.OnApplicationQuit();
