using System;

/// <summary>
/// Time processing utility library
/// </summary>
namespace BrateRen
{
    #region Clock_String

    /// <summary>
    /// method structure for engineering unit methods and constants
    /// </summary>
    public class Clock_String
    {
        #region Constants

        public const int g_minTimeLeadingDigits = 1;

        public const int g_defTimeLeadingDigits = 1;

        public const int g_maxTimeLeadingDigits = 12;

        public const int g_minTimeTrailingDigits = 0;

        public const int g_defTimeTrailingDigits = 3;

        public const int g_maxTimeTrailingDigits = 6;

        /// <summary>
        /// Provide a method to translate from the user input
        /// table into time decimal places we can print to.
        /// (Also used in "X.XXXXXXXXX" := nS type fields.)
        /// </summary>
        private int[] g_baseTimeTable = {18, 21, 24};


        #endregion

        public string ReadClockTicksNoComma(ref Clock_Data clk)
        {
            // The upper word is printed without padding and the lower word is zero padded to 8 hex
            // digits, so the two read as one number.
            return String.Format("{0:X}{1,8:X8}", clk.GetMsl(), clk.GetLsl());
        }



        #region TimeStr Methods


        /// <summary>
        /// Provide a method write TimeStr clock strings with comma support.
        /// </summary>
        public string ReadTimeStr(
            ref U96 femtoSeconds,
            BASE_TIME baseTime,
            int minLeadingDigits,
            int trailingDigits,
            INC_UNITS isAppendUnits,
            INC_COMMA incCommas,
            out string baseStr)
        {
            // get the time components
            Engineering_Units engUnits;
            femtoSeconds.GetEngineeringUnits(out engUnits);
            // Out-of-range digit counts are clamped, not rejected: trailing digits to 0..6 and
            // leading digits to 1..12.
            trailingDigits = SolreTec.MinMaxInt(0, trailingDigits, 6);
            minLeadingDigits = SolreTec.MinMaxInt(1, minLeadingDigits, g_maxTimeLeadingDigits);

            // get the string
            string buffer = String.Format("{0,3:D3}{1,3:D3}{2,3:D3}{3,3:D3}{4,3:D3}{5,3:D3}{6,3:D3}{7,3:D3}{8,3:D3}",
                engUnits.ReadGiga(), engUnits.ReadMega(), engUnits.ReadKilo(), engUnits.ReadUnits(),
                engUnits.ReadMilli(), engUnits.ReadMicro(), engUnits.ReadNano(), engUnits.ReadPico(), engUnits.ReadFemto());
            // Always 27 digits, giga through femto, three each with zero padding.
            byte[] string1 = SolreTec.ConvertStringToByteArray(buffer, 100);

            // round off the output
            // base 18:
            // 0000000000000xxxxxxxxxxxxxxxxr <= pico seconds
            int point = g_baseTimeTable[(int)baseTime];
            // count is the index of the first digit not shown. When that digit is 5 or more, the
            // kept digits are incremented from the right, and a digit passing 9 wraps to 0 and
            // carries left.
            int count = SolreTec.MinMaxInt(0, point + trailingDigits, 27);
            if (count < 27 && string1[count] >= (byte)'5')
            {
                // round up
                for (int i = count - 1; i > 0; i--)
                {
                    ++string1[i];
                    if (string1[i] <= (byte)'9')
                    {
                        break;
                    }
                    else
                    {
                        string1[i] = (byte)'0';
                    }
                }
            }

            // convert to display
            bool turnOn = false;
            // 100 bytes hold the worst case: 27 digits, a point, commas, a 3-byte unit suffix and
            // the nul.
            byte[] utf = new byte[100];
            int next = 0;
            int ii;
            for (ii = 0; ii < count; ++ii)
            {
                // time to start displaying?
                if (ii == point)
                {
                    utf[next++] = (byte)'.';
                }
                else if (turnOn && incCommas == INC_COMMA.YES_COMMA)
                {
                    if (ii % 3 == 0)
                    {
                        utf[next++] = (byte)',';
                    }
                }

                // Leading zeros are skipped until a nonzero digit appears or only minLeadingDigits
                // integer digits remain. For example, point 21 with minLeadingDigits 1 starts
                // output at index 20 at the latest.
                if (turnOn == false)
                {
                    // still in lead zero mode?
                    if (string1[ii] != (byte)'0' ||
                    /* have we reached the minimum leading digits left of decimal point? */
                    point - minLeadingDigits - ii <= 0)
                    {
                        turnOn = true;
                    }
                }

                if (turnOn)
                {
                    utf[next++] = string1[ii];
                }
            }


            if (isAppendUnits == INC_UNITS.YES_UNITS)
            {
                // append the s of nS, uS, etc (i.e., the units)
                string tmp;
                switch (baseTime)
                {
                    // An unknown base prints " xx" so the output stays three bytes long.
                    default:
                        tmp = " xx";
                        break;
                    case BASE_TIME.BASE_PS:
                        tmp = " pS";
                        break;
                    case BASE_TIME.BASE_NS:
                        tmp = " nS";
                        break;
                    case BASE_TIME.BASE_US:
                        tmp = " uS";
                        break;
                }

                for (int jj = 0; jj < 3; ++jj)
                {
                    utf[next++] = (byte)tmp[jj];
                }
            }

            // add nul termination
            utf[next] = 0;

            // convert to string
            string timeStr = SolreTec.ConvertByteArrayToString(utf);


            // return the units only
            switch (baseTime)
            {
                default: baseStr = "xx"; break;
                case BASE_TIME.BASE_PS: baseStr = "pS"; break;
                case BASE_TIME.BASE_NS: baseStr = "nS"; break;
                case BASE_TIME.BASE_US: baseStr = "uS"; break;
            }

            return timeStr;
        }


        #endregion


    }

    #endregion

}
