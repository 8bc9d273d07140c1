/*
 * Holds the player's and the opponent's language and converts Unicode text into the character
 * encoding used with the Chanakya font. ConvertToChanakya hands text to Replace_Symbols, which
 * first moves the sign 'ि' in front of its consonant cluster and moves each 'र्' behind the
 * syllable that follows it. It then replaces every array_one entry with the array_two entry at the
 * same index, and finally applies a fixed set of swaps to the output. ChangeHindiGlyph is a
 * separate word-by-word pass that only moves that sign one or two places left.
 */
using UnityEngine;
namespace com.peltaria.localization
{
    public class Utility
    {
        public const string ENGLISH = "English";
        public const string HINDI = "Hindi";
        public static char UNICODE_AA = 'ऑ';
        private static char UNICODE_CHOTTI_E_KI_MATRA = 'ि';
        private static char UNICODE_VOWEL_I = 'ि';
        private static char UNICODE_DOT_BOTTOM = '़';
        private static string m_StringUnicode;
        private static string m_StringChanakya;
        // Chanakya array_one 
        private static string[] array_one = { "ॐ", "॥", "ख़्", "ज़्", "फ़्", "क़", "ख़", "ग़", "ज़", "ड़", "ढ़", "फ़", "य़", "ऱ", "ऩ", "ऴ", "‘", "’", "“", "”", "–", "ं", "ऑ", "त्र्", "श्र्", "क्र", "ग्र", "घ्र", "छ्र", "ट्र", "ड्र", "ढ्र", "त्र", "द्र", "ध्र", "प्र", "फ्र", "ब्र", "भ्र", "म्र", "व्र", "श्र", "स्र", "ह्र", "ष्ट्र", "रु", "रू", "क्ष्", "क्ष", "ज्ञ", "् ", "्,", "्;", "ख़्", "क़", "ख़", "ग़", "ज़्", "ज़", "ड़", "ढ़", "फ़्", "फ़", "य़", "ऱ", "ऩ", "ऴ", "हृ", "।", "्र", "शृ", "शॄ", "कॢ", "ओ", "औ", "आ", "अ", "ईं", "ई", "इ", "उ", "ऊ", "ऋ", "ॠ", "ऌ", "ऐ", "ए", "के", "कै", "फे", "फै", "क्", "क", "ख्", "ख", "ग्", "ग", "घ्", "घ", "ङ", "च्च्", "च्", "च", "छ", "ज्ज्", "ज्", "ज", "झ्", "झ", "ञ्", "ञ", "ट", "ठ", "ड", "ढ", "ण्", "ण", "त्", "त", "थ्", "थ", "द", "ध्", "ध", "न्न्", "न्न", "न्", "न", "प्", "प", "फ्", "फ", "ब्", "ब", "भ्", "भ", "म्", "म", "य्", "य", "र", "ल्", "ल", "ळ", "व्", "व", "श्", "श", "ष्", "ष", "स्", "स", "ह्", "ह", "्य", "x", "ॉ", "ा", "ी", "ु", "ू", "ृ", "ॄ", "ॢ", "े", "ै", "ो", "ौ", "ं", "ं", "ँ", "ः", "़", "ॅ", "ऽ", "्", "०", "१", "२", "३", "४", "५", "६", "७", "८", "९" };

        // Chanakya Array Two
        private static string[] array_two = { "ú", "H", "ख़्", "ज़्", "फ़्", "क़", "ख़", "ग़", "ज़", "ड़", "ढ़", "फ़", "य़", "ऱ", "ऩ", "ऴ", "Ò", "Ó", "\"", "\"", "-", "´", "¥æò", "˜", "Ÿ", "·ý¤", "»ý", "ƒæý", "Àþ", "Åþ", "Çþ", "Éþ", "˜æ", "Îý", "Ïý", "Âý", "Èý", "Õý", "Öý", "×ý", "ßý", "Ÿæ", "d", "O", "cÅþ", "L¤", "M¤", "ÿ", "ÿæ", "™æ", "÷ ", "÷,", "÷;", "\u0081¸", "·¸¤", "¹¸", "»¸", "Ê", "Á¸", "Ç¸", "É¸", "\u008D¸U", "È¸¤", "Ø¸", "Ú¸", "Ù¸", "Ý¸", "N", "Ð", "ý", "oë", "oì", "•í", "¥ô", "¥õ", "¥æ", "¥", "§Z", "§ü", "§", "©", "ª¤", "«¤", "¬¤", "\u00AD", "°ð", "°", "·Ô¤", "·ñ¤", "ÈÔ¤", "Èñ¤", "€U", "·¤", "w\u0081", "¹", "‚", "»", "ƒ", "ƒæ", "¾", "“", "‘", "¿", "À", "”", "’", "Á", "Û", "Ûæ", "†", "†æ", "ÅU", "Æ", "Ç", "É", "‡", "‡æ", "ˆ", "Ì", "‰", "Í", "Î", "Š", "Ï", "ó", "óæ", "‹", "Ù", "Œ", "Â", "\u008DU", "È¤", "Ž", "Õ", "z\u008F", "Ö", "{", "×", "Ä", "Ø", "ÚU", "Ë", "Ü", "Ý", "Ã", "ß", "à", "àæ", "c", "á", "S", "â", "±", "ã", "K", "&", "æò", "æ", "è", "é", "ê", "ë", "ì", "í", "ð", "ñ", "ô", "õ", "¢", "´", "¡", "Ñ", "¸", "ò", "ù", "÷", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        /// <summary>
        /// Reset from array_one on each ConvertToChanakya call; Replace_Symbols uses it as its loop
        /// bound, so it stays 0 until ConvertToChanakya has run.
        /// </summary>
        private static int array_one_length = 0;
        public static string TEST = "test";
        /// <summary>
        /// Set by LocalizationManager when a language loads; the text components read it to pick
        /// font and conversion.
        /// </summary>
        public static SupportedLanguages playerCurrentLanguage;
        /// <summary>
        /// Read by LocalizeMultiplayerName when autoStart is set.
        /// </summary>
        public static SupportedLanguages opponentCurrentLanguage;
        public static string ChangeHindiGlyph(string originalString)
        {
            Debug.LogFormat("ACTUAL HINDI STRING: {0}\n", originalString);
            // Splitting on single spaces and dropping empty entries means runs of spaces collapse
            // to one after the Join below.
            string[] words = originalString.Split(new[] { " " }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Contains(UNICODE_CHOTTI_E_KI_MATRA.ToString()))
                {
                    char[] arr = words[i].ToCharArray();

                    // Starts at 1 because each move swaps the sign with the character before it;
                    // for example, the two-character word 'कि' finds the sign at j = 1 and becomes
                    // 'िक'.
                    for (int j = 1; j < arr.Length; j++)
                    {
                        if (arr[j] == UNICODE_VOWEL_I)
                        {
                            // After the dot-below mark the sign moves two places, in front of the
                            // consonant carrying the dot, giving sign, consonant, dot.
                            if (arr[j - 1] == UNICODE_DOT_BOTTOM)
                            {
                                arr[j] = arr[j - 1];
                                arr[j - 1] = UNICODE_VOWEL_I;

                                arr[j - 1] = arr[j - 2];
                                arr[j - 2] = UNICODE_VOWEL_I;
                            }
                            else
                            {
                                arr[j] = arr[j - 1];
                                arr[j - 1] = UNICODE_VOWEL_I;
                            }
                        }
                    }
                    words[i] = new string(arr);
                }
            }

            originalString = string.Join(" ", words);
            Debug.LogFormat("HINDI STRING: {0}\n", originalString);
            return originalString;
        }
        public static string ConvertToChanakya(string originalText)
        {
            // Null or empty input yields an empty string.
            if (string.IsNullOrEmpty(originalText))
            {
                return string.Empty;
            }
            array_one_length = (array_one).Length;

            //hindi => chanakya
            originalText = Replace_Symbols(originalText);

            return originalText;
        }

        private static string Replace_Symbols(string modified_substring)
        {
            string half = string.Empty;
            if (!string.IsNullOrEmpty(modified_substring))
            {
                // Ordinal search matches the sign by code unit; a sign at position 0 is never
                // moved because nothing precedes it.
                int t = modified_substring.IndexOf("ि", System.StringComparison.Ordinal);
                while (t > 0)
                {
                    // Replaces every occurrence of the preceding character plus the sign with the
                    // marker ç before that character, so 'कि' becomes 'çक'.
                    half = modified_substring[t - 1].ToString();
                    modified_substring = modified_substring.Replace(half + "ि", "ç" + half);
                    t--;
                    // While the character before is '्', the marker moves further left past each
                    // consonant-plus-'्' pair; for example, 'स्ति' becomes 'स्çत' and then 'çस्त'.
                    while (t > 0 && modified_substring[t - 1].ToString().Equals("्"))
                    {
                        half = modified_substring[t - 2] + "्";
                        modified_substring = modified_substring.Replace(half + "ç", "ç" + half);
                        t -= 2;
                    }
                    // Continues the search after the current position for the next remaining sign.
                    t = modified_substring.IndexOf("ि", t + 1, System.StringComparison.Ordinal);
                }
                // Vowel signs and marks skipped when finding where the syllable after 'र्' ends.
                string ya_pha = "ािीुूृेैोौं:ँॅ";
                // Two trailing spaces keep the lookahead below inside the string near its end;
                // they are stripped after the loop.
                modified_substring = modified_substring + "  ";
                // These two clusters are replaced whole before the general 'र्' handling.
                modified_substring = modified_substring.Replace("श्र्य", "ŸØ");
                modified_substring = modified_substring.Replace("त्र्य", "˜Ø");

                // Each 'र्' after position 0 moves behind the following consonant and its signs,
                // then gets ü; for example, 'कर्म' becomes 'कमü'. An 'र्' at the very start stays
                // in place.
                int l = modified_substring.IndexOf("र्", System.StringComparison.Ordinal);
                while (l > 0)
                {
                    char ch;
                    int ml = l + 2;
                    char mch = modified_substring[ml];
                    while (ya_pha.Contains(mch.ToString()))
                    {
                        ml++;
                        mch = modified_substring[ml];
                    }
                    int end = ml + 1;
                    if (end > 0)
                    {
                        ch = modified_substring[end];
                        // While the character after the syllable is code 2381, the span extends
                        // over the next consonant as well.
                        while (ch == (char)2381)
                        {
                            ml = end + 1;
                            mch = modified_substring[ml];
                            end = ml + 1;
                            ch = modified_substring[end];
                        }
                    }

                    // Length ml - l - 1 covers from the character after 'र्' up to and including
                    // position ml.
                    half = modified_substring.Substring(l + 2, ml - l - 1);
                    modified_substring = modified_substring.Replace("र्" + half, half + "ü");
                    l = modified_substring.IndexOf("र्", System.StringComparison.Ordinal);
                }
                // Removes the two padding spaces added above.
                modified_substring = modified_substring.Substring(0, modified_substring.Length - 2);
                // Entries are applied in array order, so earlier multi-character entries claim
                // text before later, shorter ones; reordering the arrays changes the output.
                for (int i = 0; i < array_one_length; i++)
                {
                    // Repeats the same Replace until array_one[i] no longer occurs or r reaches
                    // the string length.
                    for (int k = 0, r = 0; r < modified_substring.Length && k >= 0; r++)
                    {

                        modified_substring = modified_substring.Replace(array_one[i], array_two[i]);
                        k = modified_substring.IndexOf(array_one[i]);

                    }
                }

            }
            // After the table pass, these lines swap or merge specific adjacent output characters.
            modified_substring = modified_substring.Replace("üè", "èü");
            modified_substring = modified_substring.Replace("üô", "ôü");
            modified_substring = modified_substring.Replace("üæ", "æü");
            modified_substring = modified_substring.Replace("ü´", "Z");
            modified_substring = modified_substring.Replace("÷ ü", "÷ü");
            modified_substring = modified_substring.Replace("Çç¸", "çÇ¸");
            modified_substring = modified_substring.Replace("Éç¸", "çÉ¸");
            modified_substring = modified_substring.Replace("È¤ç¸", "çÈ¸¤");
            modified_substring = modified_substring.Replace("üè", "èü");
            modified_substring = modified_substring.Replace("Ž", "y");
            modified_substring = modified_substring.Replace("|", "|");
            modified_substring = modified_substring.Replace("€", "v");
            modified_substring = modified_substring.Replace("\u008D", "x");
            // The char overload replaces every ASCII colon.
            modified_substring = modified_substring.Replace(':', 'Ñ');

            return modified_substring;
        }
    }
}
