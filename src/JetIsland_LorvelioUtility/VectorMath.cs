using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace JetIsland_LorvelioUtility
{
    /// <summary>
    /// Slots as text: one field a slot split by '|', "null" for an empty slot and "x,y,z" in the
    /// invariant culture for a position.
    /// </summary>
    public static class VectorMath
    {
        public static string SerializeVector3Array(Vector3?[] v3aArray)
        {
            return string.Join("|", v3aArray.Select(v3 => v3.HasValue ? FormattableString.Invariant($"{v3.Value.x},{v3.Value.y},{v3.Value.z}") : "null"));
        }

        public static Vector3?[] DeserializeVector3Array(string sArray, out bool bOk)
        {
            string[] saField = sArray.Split('|');
            Vector3?[] v3aArray = new Vector3?[saField.Length];
            bOk = true;
            for (int i = 0; i < saField.Length && bOk; i++)
            {
                if (saField[i] == "null") continue;
                string[] saPart = saField[i].Split(',');
                float[] faPart = new float[3];
                bOk = saPart.Length == 3 && Enumerable.Range(0, 3).All(j => float.TryParse(saPart[j], NumberStyles.Float, CultureInfo.InvariantCulture, out faPart[j]));
                v3aArray[i] = new Vector3(faPart[0], faPart[1], faPart[2]);
            }
            return v3aArray;
        }
    }
}
