using System;
using UnityEngine;

namespace JetIsland_LorvelioUtility
{
    public static class KeyboardUtility
    {
        public static bool bDebug = false;

        /// <summary>
        /// Reads a key name such as "F5". "null", an empty value, or a name or number that is no
        /// KeyCode gives bOk false.
        /// </summary>
        public static KeyCode GetKeyCode(string sKey, out bool bOk)
        {
            KeyCode eKey;
            bOk = Enum.TryParse(sKey, out eKey) && Enum.IsDefined(eKey);
            if (bDebug) Debug.Log("GetKeyCode \"" + sKey + "\": " + (bOk ? eKey.ToString() : "no key"));
            return eKey;
        }
    }
}
