/*
 * Renders time values as text. It prints a two-word clock tick count as one hex number, and a
 * femtosecond count as a fixed-point decimal in a chosen base unit. ReadTimeStr lays the count out
 * as 27 digits, rounds it at the requested precision, then copies the digits out with a decimal
 * point, optional commas and an optional unit suffix.
 */
namespace BrateRen
{
	using System;

	public class Clock_String
	{
		public const int	g_minTimeLeadingDigits	= 1;
		public const int	g_defTimeLeadingDigits	= 1;
		public const int	g_maxTimeLeadingDigits	= 12;
		public const int	g_minTimeTrailingDigits	= 0;
		public const int	g_defTimeTrailingDigits	= 3;
		public const int	g_maxTimeTrailingDigits	= 6;
		/// <summary>
		/// Index in the 27-digit string of the first digit after the decimal point, picked by
		/// casting BASE_TIME: 18 starts the nano group, 21 pico, 24 femto.
		/// </summary>
		private int[]	g_baseTimeTable	= new int[3] { 18, 21, 24 };

		public string ReadClockTicksNoComma(ref Clock_Data clk)
		{
			// The high word is printed unpadded and the low word always as eight hex digits, so
			// the two join into one number.
			return string.Format("{0:X}{1,8:X8}", clk.GetMsl(), clk.GetLsl());
		}

		public string ReadTimeStr(ref U96 femtoSeconds, BASE_TIME baseTime, int minLeadingDigits, int trailingDigits, INC_UNITS isAppendUnits, INC_COMMA incCommas, out string baseStr)
		{
			Engineering_Units units;

			femtoSeconds.GetEngineeringUnits(out units);

			trailingDigits		= SolreTec.MinMaxInt(0, trailingDigits, g_maxTimeTrailingDigits);
			minLeadingDigits	= SolreTec.MinMaxInt(g_minTimeLeadingDigits, minLeadingDigits, g_maxTimeLeadingDigits);
			string speedToInsert = string.Format("{0,3:D3}{1,3:D3}{2,3:D3}{3,3:D3}{4,3:D3}{5,3:D3}{6,3:D3}{7,3:D3}{8,3:D3}", units.ReadGiga(), units.ReadMega(), units.ReadKilo(), units.ReadUnits(), units.ReadMilli(), units.ReadMicro(), units.ReadNano(), units.ReadPico(), units.ReadFemto());
			byte[] b = SolreTec.ConvertStringToByteArray(speedToInsert, 100);

			int baseOffset	= g_baseTimeTable[(int)baseTime];
			// Kept digits end here; e.g. baseOffset 21 with 3 trailing digits keeps indices 0 to
			// 23. With 0 trailing digits charEnd equals baseOffset, the loop below stops before
			// it, and no point is printed.
			int charEnd		= Math.Min((baseOffset + trailingDigits), 27);

			if (charEnd < 27)
			{
				// The first dropped digit decides rounding, and the carry runs left while digits
				// pass '9'.
				if (b[charEnd] >= (byte)'5')
				{
					int i;
					// Now round up
					for (i = (charEnd - 1); i > 0; i--)
					{
						++b[i];
						if (b[i] <= (byte)'9')
						{
							break;
						}
						b[i] = (byte)'0';
					}
				}
			}

			bool passedNonZero = false;
			byte[] circBuffer = new byte[100];
			int circPtr = 0;
			for (int i = 0; i < charEnd; i++)
			{
				if (i == baseOffset)
				{
					circBuffer[circPtr++] = (byte)'.';
				}
				else if ((passedNonZero == true) && (incCommas == INC_COMMA.YES_COMMA) && (((i % 3) == 0)))
				{
					circBuffer[circPtr++] = (byte)',';
				}
				if (passedNonZero == false)
				{
					// Leading zeros are dropped until a nonzero digit appears or only
					// minLeadingDigits integer digits remain; with baseOffset 21 and a minimum of
					// 1, index 20 always prints, giving e.g. "0.500".
					if ((b[i] != (byte)'0') || ((baseOffset - minLeadingDigits) - i <= 0))
					{
						passedNonZero = true;
					}
				}
				if (passedNonZero == true)
				{

					circBuffer[circPtr++] = b[i];
				}
			}

			if (isAppendUnits == INC_UNITS.YES_UNITS)
			{
				string tmp;

				switch (baseTime)
				{
					case BASE_TIME.BASE_PS:
						tmp = " pS";
						break;
					case BASE_TIME.BASE_NS:
						tmp = " nS";
						break;
					case BASE_TIME.BASE_US:
						tmp = " uS";
						break;
					default:
						tmp = " xx";
						break;
				}
				for (int j = 0; j < 3; j++)
				{
					circBuffer[circPtr++] = (byte)tmp[j];
				}
			}
			circBuffer[circPtr] = 0;
			string s = SolreTec.ConvertByteArrayToString(circBuffer);
			switch (baseTime)
			{
				case BASE_TIME.BASE_PS:
					baseStr = "pS";
					break;
				case BASE_TIME.BASE_NS:
					baseStr = "nS";
					break;
				case BASE_TIME.BASE_US:
					baseStr = "uS";
					break;
				default:
					baseStr = "xx";
					break;
			}
			return s;
		}
	}
}
