using System;
using System.Text.RegularExpressions;

namespace TalvoTec
{
   /// <summary>
   /// Utilities dealing with manipulations of text.
   /// </summary>
   public class TextUtils
   {
      /// <summary>
      /// Creates an instance of a utility class
      /// </summary>
      public TextUtils() {}

      /// <summary>
      /// Truncates the input string if it is greater than the fieldLength and pads it
      /// to the right
      /// </summary>
      /// <param name="input">The string to pad or truncate</param>
      /// <param name="fieldLength">The length to truncate and pad the string to</param>
      /// <returns>A new string truncated and padded</returns>
      public static string TruncateAndPadRight(string input, int fieldLength)
      {
         // Pads with spaces. Example: "abc" with width 5 gives "abc  ", and "abcdef" gives
         // "abcde".
         return TruncateAndPadRight(input, fieldLength, ' ');
      }

      /// <summary>
      /// Truncates the input string if it is greater than the field lenght and pads it
      /// to the right using the specified padChar
      /// </summary>
      /// <param name="input">The string to pad or truncate</param>
      /// <param name="fieldLength">The length to truncate and pad the string to</param>
      /// <param name="padChar">The character to use to pad the string</param>
      /// <returns></returns>
      public static string TruncateAndPadRight(string input, int fieldLength, char padChar)
      {
         if(input.Length > fieldLength)
            return input.Substring(0, fieldLength);
         else
            return input.PadRight(fieldLength, padChar);
      }

      public static string TruncateAndPadLeft(string input, int fieldLength, char padChar)
      {
         // Truncation always keeps the leftmost characters, even though padding is on the left.
         // Example: "12345" with width 3 gives "123".
         if(input.Length > fieldLength)
            return input.Substring(0, fieldLength);
         else
            return input.PadLeft(fieldLength, padChar);
      }

      /// <summary>
      /// Returns a string with any occurances of characterToRemove removed from it.
      /// </summary>
      /// <param name="input">The input string from which to strip characters</param>
      /// <param name="characterToRemove">The character to remove from input</param>
      /// <returns>The input string without the stripped character</returns>
      public static string RemoveChar(string input, char characterToRemove)
      {
         // Builds the result by repeated concatenation, which takes quadratic time on long input.
         string newString = "";
         foreach (char c in input)
         {
            if (c == characterToRemove) continue;
            newString += c;
         }
         return newString;
      }

      /// <summary>
      /// Doubles up any occurences of an '&' char in the input.  This is useful for 
      /// WinControl text where an '&' is interpreted as a formatting character.
      /// </summary>
      /// <param name="input">The string that needs the &'s protected</param>
      /// <returns>A new string with the &s doubled up.</returns>
      public static string DoubleAmpersands(string input)
      {
         string retVal = "";
         foreach (char c in input)
         {
            // In Windows Forms a single '&' marks the mnemonic for the next letter, while "&&"
            // shows one ampersand. Example: "A&B" gives "A&&B".
            if (c == '&')
               retVal += "&&";
            else
               retVal += c;
         }
         return (retVal);
      }

      /// <summary>
      /// Undoubles up any occurences of an '&' char in the input.  This is useful for 
      /// WinControl text where an '&' is interpreted as a formatting character, so when
      /// they are inputed by the user they end up as '&&'s.
      /// </summary>
      /// <param name="input">The string that needs the &'s protected</param>
      /// <returns>A new string with hte &s un-doubled up.</returns>
      public static string UndoubleAmpersands(string input)
      {
         string retVal = "";
         bool foundAmpersand = false;

         foreach (char c in input)
         {
            // Each "&&" becomes "&", and a single '&' followed by another character is kept as-is.
            // Example: "A&&B&C" gives "A&B&C".
            if (foundAmpersand)
            {
               if (c == '&')
                  retVal += "&";
               else
                  retVal += "&" + c;

               foundAmpersand = false;
            }
            else if (c == '&')
               foundAmpersand = true;
            else
               retVal += c;
         }
         if (foundAmpersand)
            retVal += "&";
         return (retVal);
      }

      /// <summary>
      /// Replaces non-ascii characters with ascii equivilents (ex: à -> a).
      /// </summary>
      /// <param name="accentedString">A string that may or may not contain non ascii characters.</param>
      /// <returns>A string with only ascii characters.</returns>
      public static string ReplaceAccents(string accentedString)
      {
         // Only lowercase characters are mapped, so uppercase and other non-ASCII characters are
         // left unchanged.
         return accentedString.Replace("à","a").Replace("á","a").Replace("â","a").Replace("ã","a").Replace("ä","a").Replace("å","a")
                              .Replace("ç","c").Replace("è","e").Replace("é","e").Replace("ê","e")
                              .Replace("ë","e").Replace("ì","i").Replace("í","i").Replace("î","i")
                              .Replace("ï","i").Replace("ð","o").Replace("ñ","n").Replace("ò","o")
                              .Replace("ó","o").Replace("ô","o").Replace("õ","o").Replace("ö","o")
                              .Replace("ù","u").Replace("ú","u").Replace("û","u").Replace("ü","u")
                              .Replace("ý","y").Replace("ÿ","y");
      }
      /// <summary>
      /// If the entire string is enclosed in double quotes, the outermost quotes are removed.
      /// </summary>
      /// <param name="quotedString">A string possibly entirely enclosed in double quotes</param>
      /// <returns>A string that has had the enclosing quotes removed or the original string if it was not
      /// enclosed in quotes.</returns>
      public static string RemoveEnclosingQuotes (string quotedString)
      {
         // A length of at least 3 is required, so a bare "\"\"" is returned as-is rather than
         // becoming empty.
         if (quotedString.Length > 2 && quotedString.Substring (0, 1) == "\"" &&
             quotedString.Substring (quotedString.Length-1, 1) == "\"")
            return (quotedString.Substring (1, quotedString.Length - 2));
         else
            return (quotedString);
      }

      /// <summary>
      /// Encapsulates a string for csv purposes as well as it can.  If the string contains
      /// no commas or double quotes it will be left alone.<br></br>
      /// If the string passed in contains a Comma (,) or a double quote ("), 
      /// the whole string will be surrounded by double quotes ("), and double quotes will
      /// be converted to double double quotes ("")
      /// </summary>
      /// <param name="rawString">The string to encapsulate</param>
      /// <returns>Either the original string or a csv'd version of that string</returns>
      public static string EncapsulateForCsv (string rawString)
      {
         // Newlines don't trigger quoting here; only commas and double quotes do. Null is passed
         // through.
         if (rawString != null && 
             (rawString.IndexOf (",") != -1 || rawString.IndexOf ("\"") != -1))
            return ("\"" + rawString.Replace ("\"", "\"\"") + "\"");
         else
            return (rawString);
      }

      /// <summary>
      /// Converts a CSV row into an array of strings, removing enclosing quotes and un-doubling
      /// double quotes in each element.
      /// </summary>
      /// <param name="csvLine">The string of CSV to split up</param>
      /// <returns>An array of strings that represent the data of the string.</returns>
      public static string[] SplitCsvLine (string csvLine)
      {
         // A comma splits only when the quotes after it are even in number, so commas inside
         // quoted fields are kept. Example: a,"b,c",d gives a, b,c and d.
         Regex regex = new Regex (",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
         string[] answerArray = regex.Split (csvLine);
         for (int i=0; i < answerArray.Length; i++)
            answerArray[i] = DencapsulateForCsv (answerArray[i]);
         return (answerArray);
      }

      /// <summary>
      /// De-Encapsultatest a csv string so double quotes are un-doubled and leading / trailing quotes are removed
      /// </summary>
      /// <param name="csvValue">A csv encapsulated string</param>
      /// <returns></returns>
      public static string DencapsulateForCsv (string csvValue)
      {
         string retVal = "";
         // An empty value and a single "\"" go through unchanged.
         if (csvValue.Length > 1 && csvValue.IndexOf ('"', 0) == 0 && csvValue.LastIndexOf ('"') == csvValue.Length-1)
            retVal = csvValue.Substring (1, csvValue.Length - 2);
         else
            retVal = csvValue;

         // The quotes are un-doubled after the outer ones are removed, so "\"a\"\"b\"" becomes
         // a"b.
         Regex regex = new Regex ("\"\"");
         retVal = regex.Replace (retVal, "\"");
         return (retVal);
      }
   }
}
