using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public static class SolreTec
{
   /// <summary>
   /// This is the highest gauge index, so the gauge has 100 positions (0 to 99). Both log
   /// conversions and the self-test depend on it.
   /// </summary>
   private static int maxGuageIndex = 99;

   /// <summary>
   /// These limits match the width of the Int32 range, about 4.29E9, and are only representable as
   /// floats to within a few hundred.
   /// </summary>
   public const float MIN_VARIABLE_VAL = -4.2949673E9f;

   public const float MAX_VARIABLE_VAL = 4.2949673E9f;

   public const float MIN_ANALOG_RANGE = 0.001f;

   /// <summary>
   /// A float holds every integer exactly only up to 2^24, about 1.68E7; the range checks in
   /// RationalizeMinMax use this bound to decide whether min - 1 or max + 1 can be represented.
   /// </summary>
   public const float MAX_INT_ABLE_NUMBER = 1.6777115E+07f;

   public const float MIN_INT_ABLE_NUMBER = -1.6777115E+07f;

   //////////////////////////////////////////////////////////////////
   public static string WordWrap(string src, Int32 maxCharsPerLine)
   {
      string[] srcSplit;

      try
      {
         // Splitting on CRLF first, then CR, then LF keeps a CRLF pair from being counted as two
         // line breaks.
         srcSplit = Regex.Split(src, @"\r\n|\r|\n");
      }
      catch (Exception ex)
      {
         Gasket.Bug(ex.Message + " ID-36202228");
         return Environment.NewLine;
      }

      string fitStr = "";
      bool isFirstHardLine = true;

      foreach (string hardLine in srcSplit)
      {
         // Each hard line already ends with a newline from the leftover output below. This adds a
         // second one, so every hard line break in the input becomes a blank line in the output,
         // as the self-test expects.
         if (!isFirstHardLine)
            fitStr += Environment.NewLine;

         string cleanHardLine = hardLine.Trim(); // Get rid of leading or trailing spaces

         string[] words = cleanHardLine.Split(new char[] { ' ' });
         bool firstWord = true;
         string fitLine = "";
         foreach (string word in words)
         {
            int projectedCount = fitLine.Length + word.Length;
            // The trailing space in fitLine is included in the count. A line is therefore cut when
            // fitLine.Length + word.Length reaches maxCharsPerLine. The first word on a line is
            // always accepted, so a word longer than the limit gets a line of its own and is never
            // split.
            if (projectedCount < maxCharsPerLine || firstWord)
            {
               // Consecutive spaces produce empty words, and those are kept, so "012  45" keeps
               // its double space.
               fitLine += word + " ";
               firstWord = false;
            }
            else
            {
               // Line is too long with this word.  Output and start over.
               fitStr += fitLine.TrimEnd() + Environment.NewLine;
               fitLine = "";
               firstWord = false;

               // Add word to the next line; it is that line's first word, so the next one is not.
               fitLine += word + " ";
            }
         } // foreach sub "space delimited" part

         // Remember to output the "leftovers" if any.
         if (fitLine.Length > 0)
            fitStr += fitLine.TrimEnd() + Environment.NewLine;

         isFirstHardLine = false;

      } // foreach "CRLF delimited" line

      return fitStr;
   }

   //////////////////////////////////////////////////////////////////
   public static string GetMemoryKStr(int memoryBytes)
   {
      const int bytesPerKiloByte = 1024;

      double memoryK = memoryBytes;
      memoryK /= bytesPerKiloByte;

      // This uses the current culture's decimal separator; for example, 1536 bytes becomes "1.5k".
      string memoryKStr = memoryK.ToString() + "k";

      return memoryKStr;
   }

   //////////////////////////////////////////////////////////////////
   public static string GetPrettyTime(Double time)
   {
      // Turns a second value into something like "0:00" or "12:00:00"
      Int32 allsec = (Int32)time;

      Int32 seconds = allsec % 60;
      Int32 minutes = (allsec / 60) % 60;
      Int32 hours = (allsec / 3600);

      string prettyStr = "";
      if (hours > 0)
      {
         // H:MM:SS
         prettyStr = String.Format("{0}:{1:00}:{2:00}", hours, minutes, seconds);
      }
      else
      {
         // M:SS
         prettyStr = String.Format("{0}:{1:00}", minutes, seconds);
      }

      return prettyStr;
   }

   //////////////////////////////////////////////////////////////////
   public static Int32 MinMaxInt(Int32 min, Int32 i, Int32 max)
   {
      if (i < min)
         return min;
      else if (i > max)
         return max;
      return i;
   }

   //////////////////////////////////////////////////////////////////
   public static BrateRen.U96 MinU96(BrateRen.U96 a, BrateRen.U96 b)
   {
      // Returns the lower of the two numbers.
      if (!(a > b))
         return a;

      return b;
   }

   //////////////////////////////////////////////////////////////////
   public static BrateRen.U96 MaxU96(BrateRen.U96 a, BrateRen.U96 b)
   {
      // Returns the higher of the two numbers.
      if (a > b)
         return a;

      return b;
   }

   //////////////////////////////////////////////////////////////////
   public static BrateRen.U96 MinMaxU96(BrateRen.U96 min, BrateRen.U96 i, BrateRen.U96 max)
   {
      if (i < min)
         return min;
      else if (i > max)
         return max;
      return i;
   }

   //////////////////////////////////////////////////////////////////
   public static Single MinMaxFloat(Single min, Single i, Single max)
   {
      if (i < min)
         return min;
      else if (i > max)
         return max;
      return i;
   }

   //////////////////////////////////////////////////////////////////
   public static Double MinMaxDouble(Double min, Double i, Double max)
   {
      if (i < min)
         return min;
      else if (i > max)
         return max;
      return i;
   }

   //////////////////////////////////////////////////////////////////
   public static PASSFAIL PutOnIntegerBoundary(ref float val)
   {
      PASSFAIL result = PASSFAIL.FAIL;

      try
      {
         // Values outside ±4.29E9 are clamped and still return FAIL. Values beyond ±1E6 are left
         // unrounded and return PASS.
         if (val < MIN_VARIABLE_VAL)
            val = MIN_VARIABLE_VAL;
         else if (val > MAX_VARIABLE_VAL)
            val = MAX_VARIABLE_VAL;
         // Don't put big numbers out on an int boundary.
         else if ((val >= -1E6) && (val <= 1E6))
         {
            // The truncating cast is used only to detect a fraction. The rounding itself is done
            // by Convert.ToInt32, which uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes
            // 4.
            int intVal = (int)val;
            if (intVal == val)
               result = PASSFAIL.PASS;
            else
            {
               // Must put val on int boundary.
               val = Convert.ToInt32(val);
               intVal = (int)val;

               if (intVal != (int)val)
                  Gasket.Bug("Unable to put a float on an int boundary between -1e6 and 1e6???");
            }
         }
         else
            result = PASSFAIL.PASS;
      }
      catch
      {
         // This is reached only if the conversion throws. The value is then set to zero and the
         // result stays FAIL.
         val = 0.0f;
      }

      return result;
   }

   //////////////////////////////////////////////////////////////////
   /*
Rules:
1) min, and max should always represent a valid range, where min < max.  However, this is based
   on the igsFlcs.IsVariable() rule to determine if the level is Analog or Variable.  One known
   variable level contains both 0 and 65535.  The MiniTorXX will not accept this 0 or 65535 as an
   input, but it is asking us for a dynamic min and max here.  So rule 1 is that this function
   should return a valid min, max combination.
2) An isVariable level will have min and max on an int boundary.
3) If the min/max range changes a lot, then the levels state may change from variable/analog as a
   result.  But this function doesn't know anything about those layers.  So this function deals
   with a fixed value of min vs max, and that is what is used to determine the variable status of
   the variable.  So variables must stay within their current min/max range.  So, a level that has
   an isVariable min and max of 0,65535 (e.g., lflcsMirrorPos) will break either a 0 or a 65535
   limit.  So instead of returning (0,65535), the caller's min and/or max value will be moved in
   the caller's direction to move the most distance.
3) isVariable is the given paramter, so this function will not set it but will use it as passed in.
4) max cannot be neg or pos inf, or NaN.  These will be converted into the max float value.
5) The min/max cannot be negative or positive infinity, and it cannot be NaN.
6) The returned min and max will always differ by the minimum value.
7) If the isMaxAnchor is true, then the min value will be moved to support the max, and
   vice-versa.
*/

   public static PASSFAIL RationalizeMinMax(bool isVariable, bool isMaxAnchor, ref float min, ref float max)
   {
      PASSFAIL result = PASSFAIL.PASS;

      // Only max is replaced when it is not finite. A NaN or infinite min is not converted here.
      if ((max == Single.NegativeInfinity) || (max == Single.PositiveInfinity) || Single.IsNaN(max))
         max = Single.MaxValue;

      // Use isVariable to determine integer, or floating point min/max.
      if (isVariable)
      {
         // The clamps come before the rounding, so PutOnIntegerBoundary only sees values inside
         // its own limits.
         min = Math.Max(min, MIN_VARIABLE_VAL);
         max = Math.Min(max, MAX_VARIABLE_VAL);

         // We are assuming a variable is an int so no rounding.
         if (PutOnIntegerBoundary(ref min) == PASSFAIL.FAIL)
            result = PASSFAIL.FAIL;
         if (PutOnIntegerBoundary(ref max) == PASSFAIL.FAIL)
            result = PASSFAIL.FAIL;

         // The result is FAIL whenever the range had to be changed, even when the repair succeeds.
         // Callers should read FAIL as "adjusted," not as "unusable."
         if (min >= max)
         {
            result = PASSFAIL.FAIL;

            // An anchored max that lies within the exactly representable integer range makes max -
            // 1 a distinct float, so min can be placed one below it. Past that range, subtracting
            // 1 may leave the value unchanged, so the widening loop is used instead.
            if (isMaxAnchor && (max == MinMaxFloat(MIN_INT_ABLE_NUMBER, max, MAX_INT_ABLE_NUMBER)))
            {
               // max gets keep because it supports an Int, while min takes a chance.  This mean
               // that someone has dragged the whole range too far too the right.
               min = max - 1.0f;
            }
            else if (!isMaxAnchor && (min == MinMaxFloat(MIN_INT_ABLE_NUMBER, min, MAX_INT_ABLE_NUMBER)))
            {
               // min gets keep because it supports an Int, while max takes a chance.  This mean
               // that someone has dragged the whole range too far too the left.
               max = min + 1.0f;
            }
            else
            {
               // Doubling delt makes each step bigger. Near 4.29E9 a float steps by 512, so adding
               // 1 or 2 leaves the value the same; delt has to grow until the step actually
               // changes max or min. The loop stops because each bound is clamped and min goes
               // down as max goes up.
               int delt = 1;

               // Keep trying to separate min and max.  Need to separate min and max until they
               // fit inside the valid bounds.  Then we can't keep them separated anymore.
               while (min >= max)
               {
                  max = Math.Min(max + delt, MAX_VARIABLE_VAL);
                  min = Math.Max(min - delt, MIN_VARIABLE_VAL);

                  delt <<= 1;
               }
            }

            // This is reached only when both clamps are hit and min is still not below max, which
            // the loop above cannot normally produce.
            if (min >= max)
               Gasket.Bug("Unable to separate variable, min, max");
         }
      }
      else
      {
         // The range is set slightly wider than MIN_ANALOG_RANGE, so float rounding in max - min
         // still leaves the gap at or above MIN_ANALOG_RANGE. For example, 872.1221 and 872.123
         // are 0.0009 apart, so min moves to about 872.122. From about 8192 up a float steps by
         // more than that, so the range is at least one step of the anchored value there.
         Single absoluteMinimumRange = Math.Max(MIN_ANALOG_RANGE * 1.002002F, Math.Abs(isMaxAnchor ? max : min) * 1.2e-7F);

         // Min and Max should never be close together.  Require the std DALRALIO analog size.
         if ((max - min) < MIN_ANALOG_RANGE)
         {
            result = PASSFAIL.FAIL;

            if (isMaxAnchor)
            {
               min = max - absoluteMinimumRange;
            }
            else
            {
               max = min + absoluteMinimumRange;
            }
            if (min >= max)
               Gasket.Bug("Unable to separate analog, min, max");
         }
      }

      return result;
   }

   //////////////////////////////////////////////////////////////////
   public static bool IsValidStr(string str)
   {
      // "Invalid" is treated as a missing value, so StrEqualsUns and StrEqualsSigned never report
      // two invalid strings as equal.
      if ((str == null) || (str == "") ||
          str.Equals("Invalid", StringComparison.CurrentCultureIgnoreCase))
         return false;
      return true;
   }

   //////////////////////////////////////////////////////////////////
   public static bool IsBearingValid(double bearing)
   {
      if ((bearing < 0.0) || (bearing > 360.0))
         return false;

      return true;
   }

   //////////////////////////////////////////////////////////////////
   public static bool IsSpeedValid(double speed)
   {
      // Speed must not be negative.
      if ((speed < 0.0))
         return false;

      return true;
   }

   //////////////////////////////////////////////////////////////////
   public static bool IsETpuChanNumMatch(Int32 chanNumA, Int32 chanNumB)
   {
      // Both negative or equal.
      bool result = ((chanNumA == chanNumB) || ((chanNumA < 0) && (chanNumB < 0)));

      return result;
   }

   //////////////////////////////////////////////////////////////////
   public static bool StrEqualsUns(string s1, string s2)
   {
      if (!IsValidStr(s1))
         return false;
      if (!IsValidStr(s2))
         return false;

      return s1.Equals(s2, StringComparison.CurrentCultureIgnoreCase);
   }

   //////////////////////////////////////////////////////////////////
   public static bool IsStringInListUns(string str, System.Collections.Generic.List<string> list)
   {
      // A null list throws. A null or "Invalid" str never matches any entry.
      foreach (string item in list)
      {
         if (StrEqualsUns(str, item))
            return true;
      }

      return false;
   }

   //////////////////////////////////////////////////////////////////
   public static bool StrEqualsSigned(string s1, string s2)
   {
      if (!IsValidStr(s1))
         return false;
      if (!IsValidStr(s2))
         return false;

      // String.Compare is culture-sensitive and case-sensitive here.
      int compareRes = String.Compare(s1, s2);

      return (compareRes == 0);
   }

   //////////////////////////////////////////////////////////////////
   // This string cleans up delimeters used between parts of a full path to a resource.
   // It does not do anything to parent-child delimiters inside of that string.  For instance,
   // passing in: "IGsDriver:'ABS Active': CAN Channel 1:<Hex>4AC:Bit 32" it will not
   // remove the delimiters inside of "'ABS Active':".
   public static string CleanString(string src)
   {
      // Quote delimiters used between the parts of a full path.
      if (!IsValidStr(src))
         return null;

      // Apostrophes become spaces, but angle brackets are dropped outright.
      string clean1 = src.Replace("'", " ");
      string clean2 = clean1.Replace("<", "");
      string clean3 = clean2.Replace(">", "");

      return clean3;
   }

   //////////////////////////////////////////////////////////////////
   // Turns this:   "c:\\dog\\cat\\bird\stuff.txt" into "stuff"
   public static string StripPathAndExtension(string fullFileName)
   {
      FileInfo fi = new FileInfo(fullFileName);
      string fileName = fi.Name;
      string extension = fi.Extension;

      // Now remove the extension from the Name.
      int extensionDotIndex = fileName.Length - extension.Length;
      // When there is no extension, Extension is empty and the name is returned whole. For
      // "a.tar.gz" only ".gz" is removed.
      string bareFileName = fileName.Remove(extensionDotIndex);  // Removes both dot and .ext.

      return bareFileName;
   }

   //////////////////////////////////////////////////////////////////
   // Takes a minVal and a maxVal and returns a log guage value in the range 0 .. maxGuageIndex
   public static int ConvertToLogGuage(Double val, Double minVal, Double maxVal)
   {
      // minVal is forced into the range from maxVal/1E6 to maxVal/2. This keeps it above zero, so
      // the logarithm is defined, and keeps the gauge span at least a factor of 2. For example,
      // with min 0 and max 10, min becomes 1E-5. maxVal must be positive.
      minVal = MinMaxDouble(maxVal / 1E6, minVal, maxVal / 2); // Avoid minVal of zero or max.
      val = MinMaxDouble(minVal, val, maxVal);

      // logBase is the ratio between neighbouring gauge steps. With min 0.1 and max 10 it is
      // 100^(1/99), about 1.0476, so index 0 maps to 0.1 and index 99 maps to 10.
      Double logBase = Math.Exp(Math.Log(maxVal / minVal) / maxGuageIndex);

      Double logN = Math.Log(val / minVal);
      Double logB = Math.Log(logBase);

      // Adding 0.5 before the truncating cast rounds to the nearest index. This is what lets
      // ConvertFromLogGuage followed by ConvertToLogGuage return the same index. val was already
      // clamped, so the result stays between 0 and 99.
      int result = (int)((logN / logB) + .5);

      return result;
   }

   //////////////////////////////////////////////////////////////////
   // Takes a minVal and a maxVal and returns a value in the range minVal .. maxVal
   public static Double ConvertFromLogGuage(int index, Double minVal, Double maxVal)
   {
      // This must use the same minVal clamp as ConvertToLogGuage, or the two conversions would no
      // longer reverse each other.
      minVal = MinMaxDouble(maxVal / 1E6, minVal, maxVal / 2); // Avoid minVal of zero or max.
      index = MinMaxInt(0, index, maxGuageIndex);

      Double logBase = Math.Exp(Math.Log(maxVal / minVal) / maxGuageIndex);

      Double result = Math.Pow(logBase, index);
      result *= minVal;
      return result;
   }

   //////////////////////////////////////////////////////////////////
   public static string GetBearingStr(double bearing)

   {
      string result;

      // A bearing of exactly 360 is valid and maps to North.
      if ((bearing < 0.0) || (bearing > 360.0))
         result = "Invalid";
      else if ((bearing < 22.5) || (bearing >= 337.5))
         result = "North";
      else if (bearing < 67.5)
         result = "North-East";
      else if (bearing < 112.5)
         result = "East";
      else if (bearing < 157.5)
         result = "South-East";
      else if (bearing < 202.5)
         result = "South";
      else if (bearing < 247.5)
         result = "South-West";
      else if (bearing < 292.5)
         result = "West";
      else if (bearing < 337.5)
         result = "North-West";
      else

         // "Can't get here!";
         result = "CODING ERROR!";

      return result;
   }

   //////////////////////////////////////////////////////////////////
   // A string has 0xFA09.
   public static bool IsHex(string val)
   {
      Regex regexHex = new Regex(@"^0x[0-9a-f]+$",
         RegexOptions.IgnoreCase); // Ignore case sensitivity

      return regexHex.IsMatch(val);
   }

   //////////////////////////////////////////////////////////////////
   public static PASSFAIL ParseDalraLioVersionStr(string str, out int verHi, out int verLo, out int buildChar)
   {
      PASSFAIL result = PASSFAIL.FAIL;

      verHi = verLo = buildChar = -1;

      // Example:  "DALRALIO C Compiler Version 4.4 Build C"
      // Example2:  0001440 0412 0000 0040 0457 0000 0000 0000 0000  >DALRALIO C Compiler Version 4.4 Bui<
      // member31:02:  3437 3039 3530 2030 3035 3036 0460 0000 2078 004d  >lC<.`....CompilerVe.M<
      // member31:02:  3537 3039 3532 2032 3030 3030 4145 5445 0a43 0043  >rsion4.471147445<.
      try
      {
         // Upper-casing is not needed for matching because the regex already ignores case. A build
         // letter written in lower case comes back upper case.
         str = str.ToUpper();  // "build" should match "Build".

         Regex regexVer = new Regex(@"\s*DALRALIO\s+C\s+Compiler\s+Version\s+(?<hi>[0-9]+)\.(?<lo>[0-9]+)\s+Build\s+(?<build>[a-zA-Z]+)",
            RegexOptions.IgnoreCase); // Ignore case sensitivity
         MatchCollection match = regexVer.Matches(str);
         // The string must contain exactly one version phrase. Two matches give FAIL, and in that
         // case the outputs stay -1.
         if (match.Count == 1)
         {
            // Minimum required input.
            Match m = match[0];
            Group hi = m.Groups["hi"];
            Group lo = m.Groups["lo"];
            Group build = m.Groups["build"];

            verHi = Int32.Parse(hi.ToString());
            verLo = Int32.Parse(lo.ToString());
            buildChar = build.ToString()[0];
            // The bounds are inclusive: hi and lo run from 0 to 100, and the build letter from 'A'
            // to 'Z'. A number too large for Int32 throws in Parse and is reported through
            // Gasket.Bug.
            if ((verHi == MinMaxInt(0, verHi, 100)) &&
                (verLo == MinMaxInt(0, verLo, 100)) &&
                (buildChar == MinMaxInt(65, buildChar, (int)'Z')))
            {
               result = PASSFAIL.PASS;
            }
         }
      }
      // This function takes a s ring from an external source.
      catch (Exception ex)
      {
         Gasket.Bug(ex.Message + " ID-EAA832C6");
      }
      return result;
   }

   //////////////////////////////////////////////////////////////////
   public static PASSFAIL VerifyVersion(Int32 minVerHi, Int32 minVerLo, Int32 minBuildChar,
      Int32 verHi, Int32 verLo, Int32 buildChar)
   {
      // Versions compare in order hi, lo, then build letter. A higher major version passes
      // regardless of the minor version.
      if (verHi > minVerHi)
         return PASSFAIL.PASS;

      if (verHi == minVerHi)
      {
         if (verLo > minVerLo)
            return PASSFAIL.PASS;

         if ((verLo == minVerLo) &&
             (buildChar >= minBuildChar))
            return PASSFAIL.PASS;
      }

      return PASSFAIL.FAIL;
   }

   //////////////////////////////////////////////////////////////////
   /* Trying to get the version from the assembly causes problems on some machines.
   This works well instead.  If no version could be found, then PASSFAIL.FAIL is
   returned. */
   public static PASSFAIL GetProductVersion(out Int32 verHi, out Int32 verLo, out Int32 verBuild)
   {
      PASSFAIL result = PASSFAIL.FAIL;

      verHi = verLo = -1;
      verBuild = 'z';

      // "3.3.00.4419"

      string ver = Application.ProductVersion;

      // All four parts are required. Only the first three are used, and the fourth is ignored.
      Regex regexVer = new Regex(@"(?<verHi>[0-9]+)\.(?<verLo>[0-9]+)\.(?<verBuild>[0-9]+)\.(?<unused>[0-9]+)");  // No ignore case

      MatchCollection match = regexVer.Matches(ver);
      if (match.Count == 1)
      {
         // Minimum required input.
         Match m = match[0];
         Group verHiGrp = m.Groups["verHi"];
         Group verLoGrp = m.Groups["verLo"];
         Group verBuildGrp = m.Groups["verBuild"];

         if (verHiGrp.Success && verLoGrp.Success && verBuildGrp.Success)
         {
            Int32.TryParse(verHiGrp.Value, out verHi);
            Int32.TryParse(verLoGrp.Value, out verLo);
            Int32.TryParse(verBuildGrp.Value, out verBuild);

            // Changing the version scheme from BX.XX.## to A.B.##.####, where BX.XX is really just constant BETA_1.xx, the
            // A.B is (0 + '.' + minor_ver) and we increment bunid so that it is a small letter as needed for engines team app.

            verBuild = verBuild + 65; // Same as 'A'

            result = PASSFAIL.PASS;
         }
      }

      return result;
   }

   //////////////////////////////////////////////////////////////////
   // For when val is not a pure float, but it is a pure int.
   public static bool IsDec(string val)
   {
      Regex regexDec = new Regex(@"^[0-9]+$");

      return regexDec.IsMatch(val);
   }

   public static PASSFAIL GetDecOrHexInt(string str, out int val)
   {
      PASSFAIL result = PASSFAIL.FAIL;
      val = -1;
      try
      {
         Regex regexInt = new Regex(@"(0x(?<hex>[0-9a-fA-F]+)|(?<dec>[0-9]+))",
            RegexOptions.IgnoreCase); // Ignore case sensitivity

         MatchCollection match = regexInt.Matches(str);
         if (match.Count == 1)
         {
            Match m = match[0];

            // The match must cover the whole string. "0x3g7" gives two matches and "0x" matches
            // only "0" as a decimal, so both fail. Hex parsing accepts up to 8 digits, so
            // 0xFFFFFFFF gives -1. Larger values throw and are reported.
            if (m.Length == str.Length)
            {
               // Minimum required input.
               Group hex = m.Groups["hex"];
               Group dec = m.Groups["dec"];

               if (hex.Success)
               {
                  val = Int32.Parse(hex.ToString(), System.Globalization.NumberStyles.HexNumber);
                  result = PASSFAIL.PASS;
               }
               else if (dec.Success)
               {
                  val = Int32.Parse(dec.ToString());
                  result = PASSFAIL.PASS;
               }
            }
         }
      }
      // This function takes a s ring from an external source.
      catch (Exception ex)
      {
         Gasket.Bug(ex.Message + " ID-7B0195E2");
      }

      return result;
   }

   //////////////////////////////////////////////////////////////////
   public static string GetDecOrHexStr(int val, bool isDecimal)
   {
      if (isDecimal)
      {
         return val.ToString();
      }
      // Negative values come out in two's complement hex, for example -1 gives 0xFFFFFFFF.
      return "0x" + val.ToString("X");
   }

   //////////////////////////////////////////////////////////////////
   public static string RemoveOuterChars(string str)
   {
      // This was written for taking delimiter chars off of an include string as you import
      // description lines.

      // Before this fn, you must determine if it starts with a lt or quote, which determines
      // if the include statement is a project, or vendor include statement.

      const int minLen = 2;  // Must be more than the two outer chars.
      // Strings of length 2 or less are returned unchanged, so "<>" stays "<>". A null string
      // throws.
      if (str.Length > minLen)
      {
         // When removing the quotes (<" and ">"), it is nice to be sure
         // that you are removing the same character that you found above.
         str = str.Remove(0, 1);  // Remove first char.
         str = str.Remove(str.Length - 1, 1);  // Remove last char.
      }

      return str;
   }

   //////////////////////////////////////////////////////////////////
   public static PASSFAIL AddEscapeSequences(ref string str)
   {
      string cleanStr = str;
      str = "";
      foreach (char next in cleanStr)
      {
         if (next == '\t')
            str += "\\t";
         else if (next == '\n')
            str += "\\n";
         else if (next == '\r')
            str += "\\r";
         else if (next == (char)12)
            str += "\\f";
         else
            str += next;
      }

      // This function always passes at the moment, but eventually could find escape characters
      // like \ or " that cannot be blindly put back into a string as escape chars.  It might
      // have to over-ride that error.
      return PASSFAIL.PASS;
   }

   //////////////////////////////////////////////////////////////////
   public static void BoundInMonitor(Control control)
   {
      // Keep the control from falling off the left of the monitor.
      if (control.Left < 1)
      {
         control.Left = 1;
      }
      if (control.Top < 1)
      {
         control.Top = 1;
      }

      Int32 screenWidth = Screen.PrimaryScreen.Bounds.Width;
      Int32 overwiff = control.Right - screenWidth;
      // The right and bottom corrections are skipped when the primary screen reports 500 pixels or
      // fewer. Only the primary screen is considered, so a control on another monitor can be
      // pulled onto the primary one.
      if ((screenWidth > 500) && (overwiff > 0))
      {
         control.Left -= overwiff;
      }

      int screenHeight = Screen.PrimaryScreen.Bounds.Height;
      int overHit = control.Bottom - screenHeight;
      if ((screenHeight > 500) && (overHit > 0))
      {
         control.Top -= overHit;
      }
   }

   //////////////////////////////////////////////////////////////////
   public static bool IsPointInControl(Control control, Point point)
   {
      Rectangle rect = new Rectangle(control.Location, control.Size);
      bool result = rect.Contains(point);
      return result;
   }

   //////////////////////////////////////////////////////////////////
   public static Point CenterToLeftTop(string textStr, Point center, Font font)
   {
      // The center parameter refers to the center of the text.
      Size textSize = TextRenderer.MeasureText(textStr, font);
      // Integer halving loses one pixel for odd sizes. The two text-position conversions still
      // reverse each other because they halve the same way.
      Size half = new Size(textSize.Width / 2, textSize.Height / 2);
      Point leftTop = new Point(center.X - half.Width, center.Y - half.Height);

      return leftTop;
   }

   //////////////////////////////////////////////////////////////////
   public static Point LeftTopToCenter(string textStr, Point leftTop, Font font)
   {
      // The returned point refers to the center of the text.
      Size textSize = TextRenderer.MeasureText(textStr, font);
      Size half = new Size(textSize.Width / 2, textSize.Height / 2);
      Point center = new Point(leftTop.X + half.Width, leftTop.Y + half.Height);

      return center;
   }

   //////////////////////////////////////////////////////////////////
   public static Point GetMidPoint(Point p1, Size size1, Point p2, Size size2)
   {
      Int32 p1xCenter = p1.X + (size1.Width / 2);
      Int32 p1yCenter = p1.Y + (size1.Height / 2);

      Int32 p2xCenter = p2.X + (size2.Width / 2);
      Int32 p2yCenter = p2.Y + (size2.Height / 2);

      // Integer division truncates toward zero, so the midpoint can be off by one.
      Point mid = new Point((p1xCenter + p2xCenter) / 2, (p1yCenter + p2yCenter) / 2);

      return mid;
   }

   //////////////////////////////////////////////////////////////////
   public static void ValidateTextBox_0_to_N(ref TextBox textBox, int max)
   {
      try
      {
         // When textBox.Text = "", you can let it be null.  This will be stored that way in the XML.
         if (textBox.Text.Length == 0)
            return;

         // Only the first run of digits is used, so "Dog 8822" becomes "8822". Minus signs are
         // ignored, so a value is never below 0.
         Regex regex = new Regex(@"[0-9]+");

         MatchCollection matches = regex.Matches(textBox.Text);
         if (matches.Count > 0)
         {
            Match m = matches[0];
            string match = m.ToString();
            Int32 val = 0;
            try
            {
               val = Convert.ToInt32(match);
            }
            catch
            {
               // Can't fit int, so set to max.
               val = Int32.MaxValue;
            }

            val = SolreTec.MinMaxInt(0, val, max);

            string str = val.ToString();
            // The text is rewritten only when it changes. Each write raises TextChanged and moves
            // the caret.
            if (!StrEqualsUns(textBox.Text, str))
            {
               textBox.Text = str;
               textBox.Select(str.Length, 0);
            }
         }
         else
         {
            // This an be "0", or it could be ""
            textBox.Text = "";
         }
      }
      // This function takes a s ring from an external source.
      catch (Exception ex)
      {
         Gasket.Bug(ex.Message + " ID-F5CE8DA4");
      }
   }

   //////////////////////////////////////////////////////////////////
   public static bool AreOverlappingRectangles(Rectangle r1, Rectangle r2)
   {
      bool result = false;

      if ((r1.Left < r2.Right) && (r1.Right > r2.Left) &&
          (r1.Top < r2.Bottom) && (r1.Bottom > r2.Top))
      {
         result = true;
      }

      return result;
   }

   //////////////////////////////////////////////////////////////////
   public static Rectangle GetOverlappingRectangle(Rectangle r1, Rectangle r2)
   {
      Rectangle overlap = new Rectangle(0, 0, 0, 0);

      Int32 top = Math.Max(r1.Top, r2.Top);
      Int32 bottom = Math.Min(r1.Bottom, r2.Bottom);
      Int32 height = bottom - top;
      if (height >= 1)
      {
         Int32 left = Math.Max(r1.Left, r2.Left);
         Int32 right = Math.Min(r1.Right, r2.Right);
         Int32 width = right - left;
         if (width >= 1)
         {
            overlap = new Rectangle(left, top, width, height);
         }
      }

      return overlap;
   }

   //////////////////////////////////////////////////////////////////
   public static void BeepTheDumbUser()
   {
      // Played when the user attempts an invalid operation.
      Console.Beep(700, 25); ;
      Console.Beep(500, 25); ;
   }

   //////////////////////////////////////////////////////////////////
   public static void ValidateTextBoxInt(ref TextBox textBox)
   {
      try
      {
         // When textBox.Text = "", you can let it be null.  This will be stored that way in the XML.
         if (textBox.Text.Length == 0)
            return;

         // Every part is optional, so empty matches happen. The loop takes the first non-empty
         // one; for example "-3-" becomes "-3", and "-" alone is kept so the user can keep typing
         // a negative number.
         Regex regexInt = new Regex(@"[-+]?([0-9]*)");

         MatchCollection matches = regexInt.Matches(textBox.Text);

         bool foundAtLeastOneMatch = false;

         foreach (Match m in matches)
         {
            string match = m.ToString();
            if (match.Length > 0)
            {
               foundAtLeastOneMatch = true;

               textBox.Text = match;

               // Select the end of the input.  To select the end of the
               // input, handle the TextChanged event.  In the handler,
               // call the Select method(with length set to 0) to set the
               // location of the selected area to the end of the text
               // display area (indicated with the blinking cursor)
               textBox.Select(match.Length, 0);
               break;
            }
         }

         if (!foundAtLeastOneMatch)
            textBox.Text = "";
      }
      // This function takes a s ring from an external source.
      catch (Exception ex)
      {
         Gasket.Bug(ex.Message + " ID-F5CE8DA4");
      }
   }

   //////////////////////////////////////////////////////////////////
   public static void ValidateTextBoxFloat(ref TextBox textBox)
   {
      try
      {
         // When textBox.Text = "", you can let it be null.  This will be stored that way in the XML.
         if (textBox.Text.Length == 0)
            return;

         // Partial numbers such as "2." or "-" are allowed on purpose so typing can continue. The
         // result is not guaranteed to parse as a float.
         Regex regexFloat = new Regex(@"[-+]?([0-9]*\.[0-9]*|[0-9]*)([eE][-+]?[0-9]*)?");

         MatchCollection matches = regexFloat.Matches(textBox.Text);

         bool foundAtLeastOneMatch = false;

         foreach (Match m in matches)
         {
            string match = m.ToString();
            if (match.Length > 0)
            {
               foundAtLeastOneMatch = true;

               textBox.Text = match;

               // Select the end of the input.
               textBox.Select(match.Length, 0);
               break;
            }
         }

         if (!foundAtLeastOneMatch)
            textBox.Text = "";
      }
      // This function takes a s ring from an external source.
      catch (Exception ex)
      {
         Gasket.Bug(ex.Message + " ID-F5CE8DA4");
      }
   }

   //////////////////////////////////////////////////////////////////
   public static string ConvertByteArrayToString(Byte[] bytes)
   {
      string str;
      // A leading NUL is read as an empty string. Trim removes NULs from both ends only, so
      // embedded NULs remain. Bytes above 127 decode as '?'.
      if ((bytes.Length < 1) || (bytes[0] == 0))
         str = "";
      else
      {
         str = Encoding.ASCII.GetString(bytes);
         char[] seps = { '\0' };
         str = str.Trim(seps); // Get rid of padded NULs.
      }
      return str;
   }

   //////////////////////////////////////////////////////////////////
   public static Byte[] ConvertStringToByteArray(string str, int minLen)
   {
      Byte[] bytes;
      if (str == null)
      {
         // Even null strings will still get a null, so a string is randomly allocated sized >= 1.
         bytes = new Byte[Math.Max(1, minLen)];  // This gets 0-ed in the constructor.
         bytes[0] = 0;
         return bytes;
      }

      ASCIIEncoding ascii = new ASCIIEncoding();

      Byte[] byteArray = ascii.GetBytes(str);
      // Add the extra NUL, and by initializing to 0, everything gets padded.
      bytes = new Byte[Math.Max(byteArray.Length + 1, minLen)];

      int padIndex = 0;
      foreach (Byte b in byteArray)
         bytes[padIndex++] = b;

      bytes[padIndex] = 0;

      return bytes;
   }

   //////////////////////////////////////////////////////////////////
   public static Int32 TestSolreTec()
   {
      // The test returns 0 when every check passes and -1 when any check fails. It does not say
      // which check failed.
      Int32 err = 0;

      const double epsilon = 0.0001;

      TextBox textBox = new TextBox();

      // MinMaxDouble()
      {
         double expectedPass = 0.5;
         double foundPass = MinMaxDouble(0.5, -5.5, 1.5);
         if ((foundPass > (expectedPass + epsilon)) ||
             (foundPass < (expectedPass - epsilon)))
         {
            err = -1;
         }

         expectedPass = 1.5;
         foundPass = MinMaxDouble(0.5, 15.5, 1.5);
         if ((foundPass > (expectedPass + epsilon)) ||
             (foundPass < (expectedPass - epsilon)))
         {
            err = -1;
         }

         expectedPass = 1.0;
         foundPass = MinMaxDouble(0.5, 1.0, 1.5);
         if ((foundPass > (expectedPass + epsilon)) ||
             (foundPass < (expectedPass - epsilon)))
         {
            err = -1;
         }
      }

      // MinMaxInt()
      {
         Int32 expected = 5;
         Int32 found = MinMaxInt(5, -55, 15);
         if ((found > expected) || (found < expected))
         {
            err = -1;
         }

         expected = 15;
         found = MinMaxInt(5, 55, 15);
         if ((found > expected) || (found < expected))
         {
            err = -1;
         }

         expected = 7;
         found = MinMaxInt(5, 7, 15);
         if ((found > expected) || (found < expected))
         {
            err = -1;
         }
      }

      // RationalizeMinMax()
      {
         Single min = 5;
         Single max = 6;
         if (RationalizeMinMax(true, true, ref min, ref max) != PASSFAIL.PASS)
            err = -1;
         else if ((min != 5) || (max != 6))
            err = -1;

         min = 10;
         max = 10;
         if (RationalizeMinMax(true, true, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         else if ((min != 9) || (max != 10))
            err = -1;

         min = 9005;
         max = 27;
         if (RationalizeMinMax(true, false, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         else if ((min != 9005) || (max != 9006))
            err = -1;

         min = 8.9f;
         max = 27;
         if (RationalizeMinMax(true, false, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         else if ((min != 9) || (max != 27))
            err = -1;

         min = 17;
         max = 2004.1f;
         if (RationalizeMinMax(true, false, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         else if ((min != 17) || (max != 2004))
            err = -1;

         // Near 4.29E9 the widening loop moves both bounds by a few hundred. The test accepts
         // anything within 1000 and then checks that a second call leaves the result alone.
         min = MAX_VARIABLE_VAL;
         max = min;
         if (RationalizeMinMax(true, false, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         else if ((min >= max))
            err = -1;
         else if (min != MinMaxFloat(MAX_VARIABLE_VAL - 1000, min, MAX_VARIABLE_VAL + 1000))
            err = -1;
         else if (max != MinMaxFloat(MAX_VARIABLE_VAL - 1000, max, MAX_VARIABLE_VAL + 1000))
            err = -1;
         // Here we have min=4,294,.663,000, and max=4,294,.683,000, which is an OK Variable min/max.
         else if (RationalizeMinMax(true, false, ref min, ref max) != PASSFAIL.PASS)
            err = -1;

         min = MAX_VARIABLE_VAL;
         max = min;
         if (RationalizeMinMax(true, true, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         else if ((min >= max))
            err = -1;
         else if (min != MinMaxFloat(MAX_VARIABLE_VAL - 1000, min, MAX_VARIABLE_VAL + 1000))
            err = -1;
         else if (max != MinMaxFloat(MAX_VARIABLE_VAL - 1000, max, MAX_VARIABLE_VAL + 1000))
            err = -1;
         // Here we have min=4,294,.663,000, and max=4,294,.683,000, which is an OK Variable min/max.
         else if (RationalizeMinMax(true, true, ref min, ref max) != PASSFAIL.PASS)
            err = -1;

         min = -MAX_VARIABLE_VAL;
         max = min;
         if (RationalizeMinMax(true, false, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         // This does not sub out of range
         else if (min >= max)
            err = -1;
         else if (min != MinMaxFloat(-MAX_VARIABLE_VAL - 1000, min, -MAX_VARIABLE_VAL + 1000))
            err = -1;
         else if (max != MinMaxFloat(-MAX_VARIABLE_VAL - 1000, max, -MAX_VARIABLE_VAL + 1000))
            err = -1;
         else if (RationalizeMinMax(true, false, ref min, ref max) != PASSFAIL.PASS)
            err = -1;

         min = -MAX_VARIABLE_VAL;
         max = min;
         if (RationalizeMinMax(true, true, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         // This does not sub out of range
         else if (min >= max)
            err = -1;
         else if (min != MinMaxFloat(-MAX_VARIABLE_VAL - 1000, min, -MAX_VARIABLE_VAL + 1000))
            err = -1;
         else if (max != MinMaxFloat(-MAX_VARIABLE_VAL - 1000, max, -MAX_VARIABLE_VAL + 1000))
            err = -1;
         else if (RationalizeMinMax(true, true, ref min, ref max) != PASSFAIL.PASS)
            err = -1;

         min = 4.9f;
         max = 6.4f;
         if (RationalizeMinMax(false, true, ref min, ref max) != PASSFAIL.PASS)
            err = -1;
         else if ((min != 4.9f) || (max != 6.4f))
            err = -1;

         min = 872.1221f;
         max = 872.123f;
         if (RationalizeMinMax(false, true, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         // Rule 3.3 says that the maxAnchor case gets the smallest change.
         else if ((min != MinMaxDouble(872.1218872070312, min, 872.1220703125))
                  || (max != 872.123f))
            err = -1;

         min = 925.6f;
         max = 14;
         if (RationalizeMinMax(false, false, ref min, ref max) != PASSFAIL.FAIL)
            err = -1;
         // Rule 3.3 says that the minAnchor case gets the smallest change.
         else if ((min != 925.6f) || (max != MinMaxDouble(925.6008911132812, max, 925.60107421875)))
            err = -1;
      }

      // ConvertToLogGuage()
      // ConvertFromLogGuage()
      {
         double minVal = 0.1;
         double maxVal = 10.0;

         double val = ConvertFromLogGuage(0, minVal, maxVal);
         if (val != MinMaxDouble(minVal - epsilon, val, minVal + epsilon))
            err = -1;

         val = ConvertFromLogGuage(maxGuageIndex, minVal, maxVal);
         if (val != MinMaxDouble(maxVal - epsilon, val, maxVal + epsilon))
            err = -1;

         for (int inVal = 0; inVal <= maxGuageIndex; ++inVal)
         {
            val = ConvertFromLogGuage(inVal, minVal, maxVal);
            int outVal = ConvertToLogGuage(val, minVal, maxVal);
            if (outVal != inVal)
               err = -1;
         }
      }

      // RemoveOuterChars()
      string str;
      {
         str = RemoveOuterChars("<std_lib.h>");
         if (!StrEqualsSigned("std_lib.h", str))
            err = -1;

         str = RemoveOuterChars("\"happy.sad.h\"");
         if (!StrEqualsSigned("happy.sad.h", str))
            err = -1;

         str = RemoveOuterChars("t");
         if (!StrEqualsSigned("t", str))
            err = -1;

         str = RemoveOuterChars("");
         if (str.Length != 0)
            err = -1;
      }

      // WordWrap()
      {
         str = WordWrap("First Sentence" + Environment.NewLine + "Second Sentence", 80);
         if (!StrEqualsSigned(str, "First Sentence" + Environment.NewLine + Environment.NewLine + "Second Sentence" + Environment.NewLine))
            err = -1;

         str = WordWrap("", 80);
         if (!StrEqualsSigned(str, ("" + Environment.NewLine)))
            err = -1;

         str = WordWrap("012 45678 012 45678 012 45678 ", 11);
         if (!StrEqualsSigned(str, ("012 45678" + Environment.NewLine + "012 45678" + Environment.NewLine + "012 45678" + Environment.NewLine)))
            err = -1;

         str = WordWrap("012  45", 11);
         if (!StrEqualsSigned(str, ("012  45" + Environment.NewLine)))
            err = -1;

         str = WordWrap("ONE_WORD_LINE_WAY_TOO_LONG", 11);
         if (!StrEqualsSigned(str, ("ONE_WORD_LINE_WAY_TOO_LONG" + Environment.NewLine)))
            err = -1;

         str = WordWrap("FIRST_WORD_LINE_WAY_TOO_LONG SECOND_WORD_WAY_TOO_LONG", 11);
         if (!StrEqualsSigned(str, ("FIRST_WORD_LINE_WAY_TOO_LONG" + Environment.NewLine + "SECOND_WORD_WAY_TOO_LONG" + Environment.NewLine)))
            err = -1;

         str = WordWrap("FIRST_LINE_LINE_WAY_TOO_LONG" + Environment.NewLine + "SECOND_LINE_WAY_TOO_LONG", 11);
         if (!StrEqualsSigned(str, ("FIRST_LINE_LINE_WAY_TOO_LONG" + Environment.NewLine + Environment.NewLine + "SECOND_LINE_WAY_TOO_LONG" + Environment.NewLine)))
            err = -1;
      }

      {
         // Changing this function will make needed changes to MinSetMax.cs!!!
         float maxNumber = CalculateExtremeIntableNumberDbg(true);
         if (maxNumber != MinMaxFloat(1.6776517E+07f, maxNumber, 1.6777712E+07f))
            err = -1;

         // Changing this function will make needed changes to MinSetMax.cs!!!
         float minNumber = CalculateExtremeIntableNumberDbg(false);
         if (minNumber != MinMaxFloat(-1.6777712E+07f, minNumber, -1.6776517E+07f))
            err = -1;
      }

      // GetDecOrHexInt()
      {
         Int32 val;
         if (GetDecOrHexInt("0xFA09", out val) != PASSFAIL.PASS || val != 64009)
            err = -1;

         if (GetDecOrHexInt("0x0", out val) != PASSFAIL.PASS || val != 0)
            err = -1;

         if (GetDecOrHexInt("91203", out val) != PASSFAIL.PASS || val != 91203)
            err = -1;

         if (GetDecOrHexInt("0", out val) != PASSFAIL.PASS || val != 0)
            err = -1;

         if (GetDecOrHexInt("0x", out val) != PASSFAIL.FAIL)
            err = -1;

         if (GetDecOrHexInt("x", out val) != PASSFAIL.FAIL)
            err = -1;

         if (GetDecOrHexInt("ABC", out val) != PASSFAIL.FAIL)
            err = -1;

         if (GetDecOrHexInt("0x3g7", out val) != PASSFAIL.FAIL)
            err = -1;
      }

      // GetDecOrHexStr()
      {
         str = GetDecOrHexStr(64009, false);
         if (!StrEqualsUns(str, "0xFA09"))
            err = -1;

         str = GetDecOrHexStr(64009, true);
         if (!StrEqualsUns(str, "64009"))
            err = -1;
      }

      // StripPathAndExtension(),
      {
         string st1 = StripPathAndExtension("C:\\Apps\\Android\\eDriver\\assets\\html\\icons\\apple_0.png");
         if (!StrEqualsUns(st1, "apple_0"))
            err = -1;
      }

      // StrEqualsUns(
      {
         // Invalid strings never equal each other.
         if (StrEqualsUns("", ""))
            err = -1;

         if (StrEqualsUns(null, ""))
            err = -1;

         if (StrEqualsUns("", null))
            err = -1;

         if (StrEqualsUns("Invalid", "Invalid"))
            err = -1;

         if (!StrEqualsUns("equAL", "EQUal"))
            err = -1;
      }

      // ParseDalraLioVersionStr()
      {
         Int32 verHi, verLo, build;

         if (ParseDalraLioVersionStr("DALRALIO C Compiler Version 2.34 Build C",
            out verHi, out verLo, out build) != PASSFAIL.PASS)
            err = -1;

         if ((verHi != 2) || (verLo != 34) || (build != 'C'))
            err = -1;

         if (ParseDalraLioVersionStr("DALRALIO C Compiler Version 99.00 Build A",
            out verHi, out verLo, out build) != PASSFAIL.PASS)
            err = -1;

         if ((verHi != 99) || (verLo != 0) || (build != 'A'))
            err = -1;

         if (ParseDalraLioVersionStr("DALRALIO C Compiler Version 0.99 Build Z",
            out verHi, out verLo, out build) != PASSFAIL.PASS)
            err = -1;

         if ((verHi != 0) || (verLo != 99) || (build != 'Z'))
            err = -1;

         if (ParseDalraLioVersionStr("DALRALIO C Compiler Version 0.99 BuildX Z",
            out verHi, out verLo, out build) != PASSFAIL.FAIL)
            err = -1;

         if ((verHi != -1) || (verLo != -1) || (build != -1))
            err = -1;
      }

      // VerifyVersion()
      {
         // Exact same version.
         if (VerifyVersion(3, 4, 'C', 3, 4, 'C') != PASSFAIL.PASS)
            err = -1;

         if (VerifyVersion(3, 4, 'C', 3, 4, 'B') != PASSFAIL.FAIL)
            err = -1;

         if (VerifyVersion(3, 4, 'C', 3, 4, 'D') != PASSFAIL.PASS)
            err = -1;

         if (VerifyVersion(3, 4, 'C', 3, 3, 'A') != PASSFAIL.FAIL)
            err = -1;

         if (VerifyVersion(3, 4, 'C', 3, 5, 'A') != PASSFAIL.PASS)
            err = -1;

         if (VerifyVersion(3, 4, 'C', 2, 0, 'A') != PASSFAIL.FAIL)
            err = -1;

         if (VerifyVersion(3, 4, 'C', 4, 0, 'A') != PASSFAIL.PASS)
            err = -1;
      }

      // IsValidStr(),
      {
         if (IsValidStr(null))
            err = -1;

         if (IsValidStr(""))
            err = -1;

         if (IsValidStr("INValiD"))
            err = -1;

         if (!IsValidStr("This is a valid string"))
            err = -1;
      }

      // ValidateTextBoxInt(), ValidateTextBoxFloat(), ValidateTextBox_0_to_N(),
      {
         // Each row holds the typed text and the text that must be left in the box.
         string[,] intCases =
         {
            { "2", "2" },
            { "1234567890", "1234567890" },
            { "-0123456789", "-0123456789" },
            { "-", "-" },
            { "9955500", "9955500" },
            { "01900", "01900" },
            { "  33Happy", "33" },
            { "Dog 8822", "8822" },
            { "--", "-" },
            { "-3-", "-3" },
         };
         for (int row = 0; row < intCases.GetLength(0); ++row)
         {
            textBox.Text = intCases[row, 0];
            ValidateTextBoxInt(ref textBox);
            if (!StrEqualsUns(textBox.Text, intCases[row, 1]))
               err = -1;
         }

         string[,] floatCases =
         {
            { "2", "2" },
            { "2.", "2." },
            { "2.9", "2.9" },
            { "-", "-" },
            { "-35", "-35" },
            { "-21.", "-21." },
            { "-21.43", "-21.43" },
            { "-0.43", "-0.43" },
            { "  33Happy", "33" },
            { "-7.8.", "-7.8" },
            { "-3-", "-3" },
         };
         for (int row = 0; row < floatCases.GetLength(0); ++row)
         {
            textBox.Text = floatCases[row, 0];
            ValidateTextBoxFloat(ref textBox);
            if (!StrEqualsUns(textBox.Text, floatCases[row, 1]))
               err = -1;
         }

         string[] rangeInputs = { "33Happy", "33Happy", "33Happy", "78", "Dog 8822" };
         int[] rangeMaxes = { 99, 33, 32, 38, 10000 };
         string[] rangeExpected = { "33", "33", "32", "38", "8822" };
         // The cases cover each range rule: within max, equal to max, clamped to max, and the
         // first digit run taken from mixed text.
         for (int row = 0; row < rangeInputs.Length; ++row)
         {
            textBox.Text = rangeInputs[row];
            ValidateTextBox_0_to_N(ref textBox, rangeMaxes[row]);
            if (!StrEqualsUns(textBox.Text, rangeExpected[row]))
               err = -1;
         }
      }

      // CenterToLeftTop(), LeftTopToCenter()
      {
         Font font = new Font("Courier New", 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         textBox.Font = font;

         string str1 = "Happy";
         Size textSize = TextRenderer.MeasureText(str1, font);

         // The center parameter refers to the center of the text.
         Point center = new Point(100, 200);
         Point leftTop = SolreTec.CenterToLeftTop(str1, center, font);
         if (leftTop.X != (100 - (textSize.Width / 2)))
            err = -1;
         if (leftTop.Y != (200 - (textSize.Height / 2)))
            err = -1;

         // The returned point refers to the center of the text.
         center = SolreTec.LeftTopToCenter(str1, leftTop, font);
         if ((center.X != 100) || (center.Y != 200))
            err = -1;
      }

      return err;
   }

   //////////////////////////////////////////////////////////////////
   private static float CalculateExtremeIntableNumberDbg(bool isMax)
   {
      const int range = 100;

      int[] intVals = new int[range];

      // The starting span is the full Int32 width, about 4.29E9, the same magnitude as
      // MAX_VARIABLE_VAL.
      Int64 diff = (Int64)Int32.MaxValue - Int32.MinValue;

      Double maxInt = (Double)diff;
      Double minInt = -maxInt;

      // Nail it with a binary search.
      const int confidenceCount = 1000;

      float floatVal = 0;
      Int32 nonMatchCount = 0;
      // Bisects between the two bounds 1000 times; each pass keeps the half where 100 consecutive
      // offsets from floatVal still round-trip through float and int unchanged.
      for (int i1 = 0; i1 < confidenceCount; ++i1)
      {
         floatVal = (float)(minInt + maxInt) / 2.0f;

         // Do the range check.
         for (int i2 = 0; i2 < range; ++i2)
         {
            Single found1 = floatVal + i2;
            int found2 = (int)found1;

            Single foundF1 = found2;

            int foundF2 = (int)foundF1;
            intVals[i2] = foundF2;
            if (found2 != foundF2)
               ++nonMatchCount;
         }

         // The count from the first loop is discarded here; only the comparison against center +
         // i2 decides which bound moves.
         nonMatchCount = 0;
         int center = (int)floatVal;
         for (int i2 = 0; i2 < range; ++i2)
         {
            int equival = center + i2;
            if (intVals[i2] != equival)
               ++nonMatchCount;
         }

         // For the max search a clean pass raises the lower bound, and for the min search a clean
         // pass lowers the upper bound, so both close in on the edge where float loses integer
         // precision.
         if (isMax)
         {
            if (nonMatchCount == 0)
               minInt = floatVal;
            else
               maxInt = floatVal;
         }
         else
         {
            if (nonMatchCount == 0)
               maxInt = floatVal;
            else
               minInt = floatVal;
         }
      }

      return floatVal;
   }
}
