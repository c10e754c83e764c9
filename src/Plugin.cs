/*
 * Lets the player store up to four world positions and teleport back to them, using configured
 * keys or floating buttons in the movement menu of level 1. At startup it reads the key bindings
 * and the saved position list from mod preferences. On each frame in level 1 it builds the buttons
 * once and updates them, then collects save and load requests from keys and buttons and applies
 * them. Every save writes the whole slot list back to preferences as one serialized string, and
 * the load button labels show whether a slot holds a position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine;
using IllusionPlugin;

using JetIsland_LorvelioUtility;

namespace JetIsland_PositionalSaveState
{
    public class Plugin : IPlugin
    {
        public string Name
        {
            get
            {
                return "JetIsland_PositionalSaveState";
            }
        }

        public string Version
        {
            get
            {
                return "0.1";
            }
        }

        /// <summary>
        /// Set by OnLevelWasInitialized; OnUpdate does its work only while this equals 1.
        /// </summary>
        int currentLevelId = 0;

        const int icSaveSpots = 4;
        const int icKeysSpots = 4;
        /// <summary>
        /// Button size passed to every Button; fSizeY also sets the vertical spacing between button
        /// rows.
        /// </summary>
        const float fSizeX = 0.18050f;
        const float fSizeY = 0.03535f;
        const float fSizeZ = 0.01500f;
        const float fBelowMenuX = 0.03711f;
        const float fBelowMenuY = -0.09566f;
        const float fBelowMenuZ = 0.01281f;
        /// <summary>
        /// A slot whose binding failed to parse stays null, and OnUpdate skips it.
        /// </summary>
        KeyCode?[] eKeySave = null;
        KeyCode?[] eKeyLoad = null;
        /// <summary>
        /// A null entry is an empty slot; index i holds slot i+1.
        /// </summary>
        Vector3?[] v3Position = null;

        public void OnApplicationQuit() { }

        public void OnApplicationStart()
        {
            KeyboardUtility.bDebug = true;

            // All three arrays are sized by icSaveSpots, so index i means the same slot in each.
            v3Position = new Vector3?[icSaveSpots];
            eKeySave = new KeyCode?[icSaveSpots];
            eKeyLoad = new KeyCode?[icSaveSpots];

            Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "UserData/"));

            bool bOk;
            KeyCode eTemp;

            for (int i = 0; i < icSaveSpots; i++)
            {
                // Preference names count from 1, so i=0 reads "SavePosition1OnKeyboardPress"; when
                // GetKeyCode reports bOk false, the slot keeps no key.
                eTemp = KeyboardUtility.GetKeyCode(ModPrefs.GetString(Name, "SavePosition" + (i + 1) + "OnKeyboardPress", "null", true), out bOk);
                if (bOk) eKeySave[i] = eTemp;

                eTemp = KeyboardUtility.GetKeyCode(ModPrefs.GetString(Name, "LoadPosition" + (i + 1) + "OnKeyboardPress", "null", true), out bOk);
                if (bOk) eKeyLoad[i] = eTemp;
            }

            v3Position = VectorMath.DeserializeVector3Array(ModPrefs.GetString(Name, "PositionArray", "null|null|null|null", true), out bOk);
            // If parsing fails or the stored list has a different count, every slot resets to
            // empty, so indexing 0 to 3 later stays in range.
            if (!bOk || v3Position.Length != icSaveSpots) v3Position = new Vector3?[icSaveSpots];
        }

        public void OnFixedUpdate() { }

        // level stuff
        public void OnLevelWasInitialized(int level)
        {
            currentLevelId = level;
        }

        public void OnLevelWasLoaded(int level) { }

        List<Button> oaButton = null;
        public void OnUpdate()
        {
            if (currentLevelId != 1) return;

            // Buttons are built lazily here, after OnApplicationStart has loaded v3Position, so
            // their labels reflect saved slots.
            if (oaButton == null)
            createButtons();

            foreach (Button btn in oaButton)
            btn.Update(PlayerBody.localPlayer);

            bool bSave, bLoad;
            int index;

            // key input
            bSave = false;
            bLoad = false;
            index = 0;

            // If several keys go down in one frame, the last matching slot wins index; save and
            // load can both be set but share that one index.
            for (int i = 0; i < icSaveSpots; i++)
            {
                if (eKeySave[i].HasValue && Input.GetKeyDown(eKeySave[i].Value))
                {
                    bSave = true;
                    index = i;
                }
                if (eKeyLoad[i].HasValue && Input.GetKeyDown(eKeyLoad[i].Value))
                {
                    bLoad = true;
                    index = i;
                }
            }

            // ingame button
            for (int i = 0; i < icSaveSpots; i++)
            {
                // Load buttons sit at 0 to 3 and save buttons at 4 to 7; button i acts on slot i.
                if (oaButton[i + icSaveSpots].buttonPressed)
                {
                    // Button presses are checked after keys, so a pressed button overrides a key's
                    // index.
                    bSave = true;
                    index = i;
                }
                if (oaButton[i].buttonPressed)
                {
                    bLoad = true;
                    index = i;
                }
            }

            // apply
            if (bSave)
            {
                // Save runs before load, so if both fire in one frame the player is sent back to
                // the point just stored.
                v3Position[index] = PlayerBody.localPlayer.transform.root.position;
                // oaButton[index] is the load button for this slot, so its label turns from "#n
                // Blank" to "Load #n".
                oaButton[index].UpdateText(GetButtonText(v3Position[index], index + 1));
                ModPrefs.SetString(Name, "PositionArray", VectorMath.SerializeVector3Array(v3Position));

            }
            if (bLoad)
            {
                // Loading an empty slot does nothing.
                if (v3Position[index].HasValue)
                {
                    // Clears currentMovement before moving the root so the teleport does not keep
                    // the previous movement vector.
                    PlayerBody.localPlayer.movement.currentMovement = Vector3.zero;
                    PlayerBody.localPlayer.transform.root.position = v3Position[index].Value;
                }
            }
        }

        public void createButtons()
        {
            try
            {
                if (oaButton == null)
                {
                    oaButton = new List<Button>();

                    // Count is read before each Add: the first button gets y = -0.09566 +
                    // 0.03535*1*1.7 ≈ -0.03557 and z = 0.01281; the second gets y ≈ 0.02453 and z
                    // = -0.01269, so rows step up and back.
                    oaButton.Add(new Button( GetButtonText(v3Position[0],1), new Vector3(-0.17949f, fBelowMenuY + (fSizeY * (oaButton.Count + 1) * 1.7f), fBelowMenuZ - (0.0255f * (oaButton.Count))), new Vector3(fSizeX, fSizeY, fSizeZ), 0.2f, false, HologramButtonScript.Menu.Movement));
                    oaButton.Add(new Button( GetButtonText(v3Position[1],2), new Vector3(-0.17949f, fBelowMenuY + (fSizeY * (oaButton.Count + 1) * 1.7f), fBelowMenuZ - (0.0255f * (oaButton.Count))), new Vector3(fSizeX, fSizeY, fSizeZ), 0.2f, false, HologramButtonScript.Menu.Movement));
                    oaButton.Add(new Button( GetButtonText(v3Position[2],3), new Vector3(-0.17949f, fBelowMenuY + (fSizeY * (oaButton.Count + 1) * 1.7f), fBelowMenuZ - (0.0255f * (oaButton.Count))), new Vector3(fSizeX, fSizeY, fSizeZ), 0.2f, false, HologramButtonScript.Menu.Movement));
                    oaButton.Add(new Button( GetButtonText(v3Position[3],4), new Vector3(-0.17949f, fBelowMenuY + (fSizeY * (oaButton.Count + 1) * 1.7f), fBelowMenuZ - (0.0255f * (oaButton.Count))), new Vector3(fSizeX, fSizeY, fSizeZ), 0.2f, false, HologramButtonScript.Menu.Movement));

                    // Here Count starts at 4, so Count-3 is 1 and Count-4 is 0, giving each save
                    // button the same height and depth as its slot's load button on the opposite
                    // side.
                    oaButton.Add(new Button("Save #1", new Vector3(0.25371f, fBelowMenuY + (fSizeY * (oaButton.Count - 3) * 1.7f), fBelowMenuZ - (0.0255f * (oaButton.Count - 4))), new Vector3(fSizeX, fSizeY, fSizeZ), 0.2f, false, HologramButtonScript.Menu.Movement));
                    oaButton.Add(new Button("Save #2", new Vector3(0.25371f, fBelowMenuY + (fSizeY * (oaButton.Count - 3) * 1.7f), fBelowMenuZ - (0.0255f * (oaButton.Count - 4))), new Vector3(fSizeX, fSizeY, fSizeZ), 0.2f, false, HologramButtonScript.Menu.Movement));
                    oaButton.Add(new Button("Save #3", new Vector3(0.25371f, fBelowMenuY + (fSizeY * (oaButton.Count - 3) * 1.7f), fBelowMenuZ - (0.0255f * (oaButton.Count - 4))), new Vector3(fSizeX, fSizeY, fSizeZ), 0.2f, false, HologramButtonScript.Menu.Movement));
                    oaButton.Add(new Button("Save #4", new Vector3(0.25371f, fBelowMenuY + (fSizeY * (oaButton.Count - 3) * 1.7f), fBelowMenuZ - (0.0255f * (oaButton.Count - 4))), new Vector3(fSizeX, fSizeY, fSizeZ), 0.2f, false, HologramButtonScript.Menu.Movement));                
                }
            }
            catch (Exception) { Debug.LogError("createButtons"); }
        }

        /// <summary>
        /// A slot with a position reads "Load #n"; an empty one reads "#n Blank".
        /// </summary>
        private string GetButtonText(Vector3? v3, int iIndex) { return (v3.HasValue ? "Load #" + iIndex : "#" + iIndex + " Blank"); }

    }
}
