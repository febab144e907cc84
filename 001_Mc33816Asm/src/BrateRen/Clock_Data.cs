namespace BrateRen
{
    /// <summary>
    /// A time held in femtoseconds in the inherited U96 words, with a femtoseconds-per-tick factor
    /// for converting to clock ticks.
    /// </summary>
    public class Clock_Data : U96
    {
        private const double MAX_FREQUENCY_IN_MHZ = 1000.0;
        private const double MIN_FREQUENCY_IN_MHZ = 0.25;
        /// <summary>
        /// 4e9 fs is 4 microseconds, one tick at 250 kHz.
        /// </summary>
        private const double MAX_FS_PER_TICK = 4e9;	//250kHz
        /// <summary>
        /// 1e6 fs is 1 nanosecond, one tick at 1000 MHz.
        /// </summary>
        private const double MIN_FS_PER_TICK = 1e6;	//1000MHz

        protected uint _femtoSecondsPerClockTick;       // how long in fs in one clock tick

        //--------------------------------------------------------
        public int GetMsl()
        {
            // Ticks = femtoseconds / fs per tick; the MSL is the middle word of that count, and
            // any part in the most word is dropped.
            U96 numTicks = new U96();

            // convert our time in femto-seconds to clock ticks
            numTicks = (U96)this / _femtoSecondsPerClockTick;

            // return MSL part of number
            return (int)numTicks.middle;
        }

        //--------------------------------------------------------
        public uint GetLsl()
        {
            U96 numTicks = new U96();

            // convert our time in femto-seconds to clock ticks
            numTicks = (U96)this / _femtoSecondsPerClockTick;

            // Return LSL part of number
            return numTicks.least;
        }

        //--------------------------------------------------------
        // copy clock ticks
        protected void WriteClockTicks(Clock_Data c)
        {
            WriteClockTicks(c.GetMsl(), c.GetLsl());
        }

        //---------------------------------------------------------
        public void ResetClockData()
        {
            // Zero ticks clears all three words and the overflow flag.
            WriteClockTicks(0, 0);
        }

        // CTor
        public Clock_Data()
        {
            // Default tick length in femtoseconds; every constructor sets this same value.
            _femtoSecondsPerClockTick = (uint)59601859;
            ResetClockData();
        }

        // CTor
        public Clock_Data(int m, uint l)
        {
            _femtoSecondsPerClockTick = (uint)59601859;
            ResetClockData();
            WriteClockTicks(m, l);
        }

        // CTor
        public Clock_Data(U96 c)
        {
            _femtoSecondsPerClockTick = (uint)59601859;
            // Copies raw words unchanged; the overflow flag of c is not copied.
            SetUnitsTo(c.GetMost(), c.GetMiddle(), c.GetLeast());
        }

        //---------------------------------------------------------
        public void WriteClockTicks(int m, uint l)
        {
            U96 u96 = new U96();

            // m and l are the tick count's middle and least words; times the tick length it is
            // held in femtoseconds.
            u96.SetUnitsTo(0, (uint)m, l);
            u96 *= _femtoSecondsPerClockTick;
            overflow = false;
            most = u96.GetMost();
            middle = u96.GetMiddle();
            least = u96.GetLeast();
        }

        //---------------------------------------------------------
        public PASSFAIL SetFemtoSecondsPerClockTick(double dat)
        {
            // Accepts only values already inside 1e6..4e9, so MinMaxDouble returns them unchanged;
            // anything outside fails and leaves the tick length as it was.
            if (dat == SolreTec.MinMaxDouble(MIN_FS_PER_TICK, dat, MAX_FS_PER_TICK))
            {
                // The cast truncates any fraction; 4e9 fits within uint.
                _femtoSecondsPerClockTick = (uint)dat;
                return (PASSFAIL.PASS);
            }

            return (PASSFAIL.FAIL);
        }

        //-----------------------------------------------------
        // for gui
        public uint GetFemtoSecondsPerClockTick()
        {
            return _femtoSecondsPerClockTick;
        }
    }
}
