using System.Text;
using UnityEngine;

/// <summary>
/// This class contains utility methods for shifting Choti-Matra.
/// </summary>
public class ChotiMatraUtility
{
    private static string CHOTTI_E = "ਿ";
    /// <summary>
    /// Returns empty for null or empty input; otherwise the result has the same length, with each
    /// Gurmukhi sign i moved one place left so it comes before its consonant.
    /// </summary>
    public static string ShiftChotiMatra(string originalString)
    {
        if (originalString == null || originalString.Length <= 0)
        {
            return string.Empty;
        }

        string str = originalString[0].ToString();

        StringBuilder returnStr = new StringBuilder(str);

        // Iterate all other characters
        for (int i = 1; i < originalString.Length; i++)
        {
            // Append this character
            returnStr.Append(originalString[i]);

            // Now check if this is CHOTI-E
            if (originalString[i].ToString().Equals(CHOTTI_E))
            {
                // Shift it
                char temp = returnStr[i - 1];
                // The swap works because returnStr and the input share indices; the sign at i
                // trades places with whatever sits at i - 1, so a sign at index 0 is never moved.
                returnStr[i - 1] = returnStr[i];
                returnStr[i] = temp;
            }
        }
        return returnStr.ToString();
    }
}
