using System;
using UnityEngine;

namespace JetIsland_LorvelioUtility
{
    /// <summary>
    /// A labelled box of v3Size at v3Position on the player's hologram menu, shown only while page
    /// eMenu is open. buttonPressed is true in the frame in which the fingertip enters it, and with
    /// bRepeat in every frame that it stays in.
    /// </summary>
    public class Button
    {
        public bool buttonPressed = false;

        GameObject oBox = new GameObject();
        TextMesh oLabel;
        Vector3 v3Size;
        bool bRepeat;
        HologramButtonScript.Menu eMenu;
        bool bInside = false;

        public Button(string sText, Vector3 v3Position, Vector3 v3Size, float fTextSize, bool bRepeat, HologramButtonScript.Menu eMenu)
        {
            oLabel = oBox.AddComponent<TextMesh>();
            oLabel.text = sText;
            oLabel.characterSize = fTextSize;
            oBox.transform.localPosition = v3Position;
            this.v3Size = v3Size;
            this.bRepeat = bRepeat;
            this.eMenu = eMenu;
        }

        public void Update(PlayerBody oPlayer)
        {
            oBox.transform.parent = oPlayer.menuTransform;
            bool bShown = oPlayer.openMenu == eMenu;
            oBox.SetActive(bShown);
            Vector3 v3Offset = oPlayer.fingertip.position - oBox.transform.position;
            bool bWasInside = bInside;
            bInside = bShown && Math.Abs(v3Offset.x) * 2f <= v3Size.x && Math.Abs(v3Offset.y) * 2f <= v3Size.y && Math.Abs(v3Offset.z) * 2f <= v3Size.z;
            buttonPressed = bInside && (bRepeat || !bWasInside);
        }

        public void UpdateText(string sText) { oLabel.text = sText; }
    }
}
