using System;

/// <summary>
/// Time processing utility library
/// </summary>
namespace BrateRen
{
    #region U96

    /// <summary>
    /// U96 is a 96 bit unsigned quantity packed into upper 24 bits
    /// of tick register (most/upper/most significant) and 32 bits of
    /// both mid and least (lower / less significant). Internally the
    /// most is always 0.  So really it is only a 64 bit unsigned quantity.
    /// </summary>
    public class U96
    {
        #region Constants


        /// <summary>
        /// Force minimum of this octilion
        /// </summary>
        private const double MIN_FLOAT_TICKS = 0.0;

        /// <summary>
        /// Force maximum to this octilion
        /// </summary>
        private const double MAX_FLOAT_TICKS = 1.2e18;

        /// <summary>
        /// Most Significant Long 32 bit value
        /// </summary>
        private const double CLOCK_MSL_WEIGHT = 4294967296.0;

        /// <summary>
        /// Minimum entity value
        /// </summary>
        private const double MIN_U96_UNITS = 0.0;

        /// <summary>
        /// Maximum entity value
        /// </summary>
        private const double MAX_U96_UNITS = 39614081257132168796771975168.0;

        #endregion

        #region Member Fields

        /// <summary>
        /// Most Signifigant 32 bit
        /// </summary>
        public uint most;

        /// <summary>
        /// Middle bits
        /// </summary>
        public uint middle;

        /// <summary>
        /// Least signifigant 32 bit
        /// </summary>
        public uint least;

        /// <summary>
        /// overflow indicator
        /// </summary>
        protected bool overflow;


        #endregion

        #region Computed Properties

        /// <summary>
        /// True when the value has reached its maximum
        /// </summary>
        public bool IsMaxUnits
        {
            // MAX_U96_UNITS is 2^95. Values at or beyond it, as a double, count as saturated.
            get
            {
                return ReadUnits() >= MAX_U96_UNITS;
            }
        }

        #endregion

        #region Class Constructors

        /// <summary>
        /// Force a U96 to values of zero
        /// </summary>
        public U96()
        {
            // SetUnitsTo also clears overflow, so the assignment after it is only a restatement.
            SetUnitsTo(0, 0, 0);
            overflow = false;
        }

        /// <summary>
        /// Force a clock based upon its units
        /// </summary>
        /// <param name="mo">most signifigant 32 bit clk << 64</param>
        /// <param name="mi">middle significant 32 bit clk << 32</param>
        /// <param name="l">least significicant 32 bit</param>
        public U96(uint mo, uint mi, uint l)
        {
            SetUnitsTo(mo, mi, l);
            overflow = false;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public U96(U96 c)
        {
            SetUnitsTo(c.most, c.middle, c.least);
            overflow = c.overflow;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Pin U96 to min value
        /// </summary>
        protected void SetToMin()
        {
            // Underflow clamps to zero but still sets overflow, so callers can tell a true zero
            // from a clamped one.
            most = middle = least = 0;
            overflow = true;
        }

        /// <summary>
        /// Force the integer value
        /// </summary>
        public void SetUnitsTo(
            uint l_most,
            uint l_middle,
            uint l_least)
        {
            most = l_most;
            middle = l_middle;
            least = l_least;
            overflow = false;
        }

        /// <summary>
        /// Pins a U96 to its maximum value
        /// </summary>
        public void SetToMax()
        {
            // 2^95 - 1, which reads as MAX_U96_UNITS through double, so IsMaxUnits reports it
            most = 0x7fffffff;
            middle = least = 0xffffffff;
            overflow = true;
        }

        /// <summary>
        /// write clock data as a double
        /// </summary>
        /// <param name="l_units">the time value</param>
        public void WriteUnits(double l_units)
        {
            // Negative input clamps to zero and input above 2^95 saturates. Both cases set
            // overflow.
            overflow = false;
            if (l_units < 0.0)
            {
                SetToMin();
                return;
            }
            if (l_units > MAX_U96_UNITS)
            {
                SetToMax();
                return;
            }

            double dDat;

            // find the MSL of current units by
            // assigning an exact integer out of function
            // non integer bits are chopped
            dDat = l_units / CLOCK_MSL_WEIGHT / CLOCK_MSL_WEIGHT;
            // The value splits into 32-bit limbs. For example, 2^32 + 5 gives most 0, middle 1 and
            // least 5. Above 2^53 a double no longer holds every integer, so the low limb may be
            // inexact.
            most = (uint)dDat;

            // take away the whole part of the MSL
            dDat = most;
            l_units -= dDat * CLOCK_MSL_WEIGHT * CLOCK_MSL_WEIGHT;

            //now do the middle
            dDat = l_units / CLOCK_MSL_WEIGHT;
            middle = (uint)dDat;
            dDat = middle;
            l_units -= dDat * CLOCK_MSL_WEIGHT;

            // now all that is left is the LSL
            least = (uint)l_units;
        }

        /// <summary>
        /// Provide a method to read clock as double
        /// </summary>
        public double ReadUnits()
        {
            // calculate t as a double
            // shift 32 bits adding ls bits
            // mask msb field
            return ((((double)most * CLOCK_MSL_WEIGHT) + middle) * CLOCK_MSL_WEIGHT) + least;
        }

        /// <summary>
        /// Supports [r/w] of clock data via units.
        /// </summary>
        /// <returns>Return the ul32bit of clock LSW</returns>
        public uint GetLeast()
        {
            return least;
        }

        /// <summary>
        /// Supports [r/w] of clock data via units.
        /// </summary>
        public uint GetMiddle()
        {
            return middle;
        }

        /// <summary>
        /// Supports [r/w] of clock data via units.
        /// </summary>
        public uint GetMost()
        {
            return most;
        }
        #endregion

        #region Unit Conversion Methods

        /// <summary>
        /// Redefine clock based upon its units
        /// The method calculates a 96 bit full precision 
        /// engineering unit format.
        /// </summary>
        /// <param name="time">a reference to an Engineering_Units</param>
        /// <returns>PASSFAIL status</returns>
        public PASSFAIL GetEngineeringUnits(out Engineering_Units time)
        {
            // PROGRAMMING NOTE:
            // wanted to keep all these declared in sequential order
            // regardless to their input format (long,char,etc.)

            U96 pico = null;
            U96 nano = null;
            U96 micro = null;
            U96 milli = null;
            U96 units = null;/* unit is a keyword */
            U96 killo = null;
            U96 mega = null;
            U96 giga = null;
            U96 tera = null;

            // MSL
            U96 mag;

            // partial results
            U96 parRes = new U96();
            parRes.SetUnitsTo(most, middle, least);

            // now determine engineering units
            for (int i = 0; i < 9; ++i)
            {
                // create a scratch area
                mag = new U96();
                // mag holds the value rounded down to a multiple of 1000, so parRes - mag is the
                // low three digits (0 to 999). This is why GetLeast alone is enough for each
                // group.
                mag.SetUnitsTo(parRes.GetMost(), parRes.GetMiddle(), parRes.GetLeast());

                // truncate to the lower significance
                mag /= 1000;
                mag *= 1000;

                // since we "MSL" it 
                // i.e., division will truncate portion
                // we may subtract it to get remainder
                // fromt from the entire number or lose
                // the remainders
                if (i == 0) tera = parRes - mag;

                // repeat partial rrx and mag calculations
                // on lower units
                if (i == 1) giga = parRes - mag;
                if (i == 2) mega = parRes - mag;
                if (i == 3) killo = parRes - mag;
                if (i == 4) units = parRes - mag;
                if (i == 5) milli = parRes - mag;
                if (i == 6) micro = parRes - mag;
                if (i == 7) nano = parRes - mag;
                if (i == 8) pico = parRes - mag;

                // right shift by three decimal places to
                // chop applicable bits; in this case we
                // don't require remainder information
                // after calculating each lower unit
                // piece. Therefore the operator is used.
                parRes /= 1000;

                // In a perfect world each tick value should be
                // greater output's least signifigance bit
                // however, we are tolerant since we can mask
                // the error during measurement as long as we
                // indicate that the error is artificial; this
                // we are tolerant of smaller output word length
                // hence the use of GetLeast(); Another option
                // would be a stracture or array that would
                // allow us to output the bitstream and thereby
                // handle an arbitrarily wide output width
            }
            time = new Engineering_Units();

            // export the values
            time.SetTo(
                pico.GetLeast(),
                nano.GetLeast(),
                micro.GetLeast(),
                milli.GetLeast(),
                units.GetLeast(),
                killo.GetLeast(),
                mega.GetLeast(),
                giga.GetLeast(),
                tera.GetLeast());

            return PASSFAIL.PASS; /* return the PASS / FAIL status */
        }

        #endregion

        #region Support Methods


        #region Comparators
        /// <summary>
        /// Overload not equal operator
        /// </summary>
        public static bool operator !=(U96 x, U96 y)
        {
            // Compares value fields only, ignoring the overflow flag.
            return (x.least != y.least)
                || (x.middle != y.middle)
                || (x.most != y.most);
        }

        /// <summary>
        /// Overload equal operator
        /// </summary>
        public static bool operator ==(U96 x, U96 y)
        {
            return (x.least == y.least)
                && (x.middle == y.middle)
                && (x.most == y.most);
        }

        /// <summary>
        /// Overload the object equality method
        /// </summary>
        public override bool Equals(Object obj)
        {
            // Equal values compare equal even when their overflow flags differ.
            if (obj is U96)
            {
                // Time stamps are numeric primitives.  Ensure that we do a direct
                // comparison of this object's value versus the other object's value, as
                // opposed to a comparison of the object instances themselves.
                return ((U96)obj).least == this.least &&
                       ((U96)obj).middle == this.middle &&
                       ((U96)obj).most == this.most;
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Returns a hash code of the value, so equal values hash alike
        /// </summary>
        public override int GetHashCode()
        {
            return (int)(most ^ middle ^ least);
        }


        /// <summary>
        /// Less then or equal
        /// </summary>
        public static bool operator <=(U96 x, U96 y)
        {
            // Compares from the most significant limb down. The first limb that differs decides
            // the result.
            if (y.most < x.most) return false;
            if (y.most > x.most) return true;

            if (y.middle < x.middle) return false;
            if (y.middle > x.middle) return true;

            if (y.least < x.least) return false;

            return true;
        }

        /// <summary>
        /// Greater then or equal
        /// </summary>
        public static bool operator >=(U96 x, U96 y)
        {
            if (x.most < y.most) return false;
            if (x.most > y.most) return true;

            if (x.middle < y.middle) return false;
            if (x.middle > y.middle) return true;

            if (x.least < y.least) return false;

            return true;
        }

        /// <summary>
        /// Less Than
        /// </summary>
        public static bool operator <(U96 x, U96 y)
        {
            if (y.most < x.most) return false;
            if (y.most > x.most) return true;

            if (y.middle < x.middle) return false;
            if (y.middle > x.middle) return true;

            if (y.least <= x.least) return false;

            return true;
        }

        /// <summary>
        /// Greater then
        /// </summary>
        public static bool operator >(U96 y, U96 x)
        {
            // In this operator the left operand is named y, so this returns left > right.
            if (y.most < x.most) return false;
            if (y.most > x.most) return true;

            if (y.middle < x.middle) return false;
            if (y.middle > x.middle) return true;

            if (y.least <= x.least) return false;

            return true;
        }
        #endregion


        #region Engineering Unit Addition, Subtraction, Division and Multiplication

        /// <summary>
        /// This operator adds two clock values belonging to a U96.
        /// In normal pocket change terms, if t = 0:0:(0xfffffffe) 
        /// and  t2 = 0:0:2, then (t + t2).GetLeast == 0 and the middle
        /// field "records" the extra bit. The result is pinned to the
        /// maximum value on overflow.
        /// </summary>
        public static U96 operator +(U96 x, U96 y)
        {
            U96 ret = new U96();

            // Unsigned wraparound shows a carry: a sum smaller than an addend means the limb
            // overflowed, so one is carried into middle before the middle addends are added.
            ret.least = x.least + y.least;
            if (ret.least < x.least)
            {
                // 1st field overflow...
                if (++ret.middle == 0)
                {
                    // 2nd field...
                    if (++ret.most == 0)
                    {
                        ret.SetToMax();
                        return ret;
                    }
                }
            }

            // The carry from least may already be in ret.middle. With it, a y.middle of all ones
            // wraps the sum back to x.middle, so an equal sum with a nonzero y.middle also carries.
            ret.middle += x.middle + y.middle;
            if (ret.middle < x.middle || (ret.middle == x.middle && y.middle != 0))
            {
                // take overflow
                if (++ret.most == 0)
                {
                    ret.SetToMax();
                    return ret;
                }
            }

            // A carry out of most saturates instead of wrapping.
            ret.most += x.most + y.most;
            if (ret.most < x.most || (ret.most == x.most && y.most != 0))
            {
                ret.SetToMax();
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// This operator subtracts two clock values belonging to a U96.
        /// The result is pinned to the minimum value on underflow.
        /// </summary>
        public static U96 operator -(U96 x, U96 y)
        {
            U96 ret = new U96();

            ret.overflow = false;
            // Each limb is subtracted with wraparound, and borrows are applied afterwards. A
            // borrow that would go past zero in most clamps the result to zero through SetToMin.
            // The borrows of middle and most are read from their own limbs, before any borrow
            // from below changes them.
            ret.least = x.least - y.least;
            ret.middle = x.middle - y.middle;
            ret.most = x.most - y.most;

            if (ret.least > x.least)
            {
                if (ret.middle == 0)
                {
                    if (ret.most == 0)
                    {
                        ret.SetToMin();
                        return ret;
                    }
                    --ret.most;
                }
                --ret.middle;
            }

            if (x.middle < y.middle)
            {
                if (ret.most == 0)
                {
                    ret.SetToMin();
                    return ret;
                }
                --ret.most;
            }

            if (x.most < y.most)
            {
                ret.SetToMin();
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// Multiplication of U96 by unsigned 32 bit
        /// </summary>
        /// <param name="x">U96</param>
        /// <param name="l_dat">uint 32</param>
        public static U96 operator *(U96 x, uint l_dat)
        {
            // ret is the method return
            U96 ret = new U96();

            // resulting is a temporary computation space
            UInt64 resulting;

            // Each 32x32 product fits in 64 bits. The upper half is carried into the next higher
            // limb.
            resulting = (UInt64)l_dat * (UInt64)x.least;
            uint carry_0 = (uint)(resulting >> 32);
            ret.least = (uint)(resulting - ((UInt64)carry_0 << 32));

            resulting = (UInt64)l_dat * (UInt64)x.middle;
            uint carry_1 = (uint)(resulting >> 32);
            ret.middle = (uint)(resulting - ((UInt64)carry_1 << 32));

            resulting = (UInt64)l_dat * (UInt64)x.most;
            uint carry_2 = (uint)(resulting >> 32);
            ret.most = (uint)(resulting - ((UInt64)carry_2 << 32));

            uint nextmidcarry = ret.middle;
            ret.middle = ret.middle + carry_0;
            if (ret.middle < nextmidcarry)
            {
                if (++ret.most == 0)
                {
                    ret.SetToMax();
                    return ret;
                }
            }

            nextmidcarry = ret.most;
            ret.most = ret.most + carry_1;
            if (ret.most < nextmidcarry)
            {
                ret.SetToMax();
                return ret;
            }

            // Any carry out of the top limb means the product needs more than 96 bits, so the
            // result saturates.
            if (carry_2 > 0)
            {
                ret.SetToMax();
            }

            return ret;
        }

        /// <summary>
        /// Divide a U96 by an unsigned 32 bit
        /// </summary>
        /// <param name="x">U96</param>
        /// <param name="l_divisor">uint 32</param>
        public static U96 operator /(U96 x, uint l_divisor)
        {
            // ret is the method return
            U96 ret = new U96();

            // a 32 bit divisor is required
            if (l_divisor == 0)
            {
                ret.SetToMax();
                return ret;
            }

            UInt64 curVal;
            UInt64 resVal;

            U96 resClk = new U96();
            U96 subClk;
            U96 remClk = new U96();

            // upper result
            curVal = x.middle + ((UInt64)x.most << 32);

            resVal = curVal / l_divisor;
            resClk.most = (uint)(resVal >> 32);
            resClk.middle = (uint)(resVal - ((UInt64)resClk.most << 32));

            remClk = resClk;
            remClk = remClk * l_divisor;

            subClk = new U96(x);
            subClk = subClk - remClk;

            // lower result
            curVal = subClk.least + ((UInt64)subClk.middle << 32);

            resVal = curVal / l_divisor;
            uint lowerRes = (uint)(resVal >> 32);
            ret.least = (uint)(resVal - ((UInt64)lowerRes << 32));

            // combine upper and lower
            ret.most = resClk.most;
            ret.middle = resClk.middle;
            ret.middle = ret.middle + lowerRes;
            if (ret.middle < resClk.middle)
            {
                ++ret.most;
            }
            return ret;
        }
        #endregion


        #region Generic U96 Mutators / Accessors

        /// <summary>
        /// Provide a method to query overflow conditions
        /// </summary>
        public bool IsOverflow()
        {
            return overflow;
        }

        /// <summary>
        /// Provide a method to reset overflow 
        /// and set clock back to zero
        /// </summary>
        public void ResetU96()
        {
            SetUnitsTo(0, 0, 0);
        }


        #endregion

        #region Clk Ratio Methods

        /// <summary>
        /// Scale the value by a ratio and return the
        /// absolute value of the result
        /// </summary>
        public U96 GetRatio(double l_ratio)
        {
            U96 ret = new U96();
            double resTime;

            resTime = ReadUnits();
            resTime *= l_ratio;
            if (resTime < 0.0)
            {
                // Scaling by a negative ratio gives the magnitude. The result is then clamped to
                // [0, 2^95] by WriteUnits.
                resTime *= -1.0;
            }
            ret.WriteUnits(resTime);
            return ret;
        }

        /// <summary>
        /// Provide a method to get the ratio of two units
        /// second parameter is the maximum
        /// </summary>
        public double GetRatio(ref U96 max)
        {
            // For a zero (or sub-one) maximum this returns 0.5 rather than dividing by zero.
            double cur = ReadUnits();
            double maxim = max.ReadUnits();

            // check for a fringe...
            if (maxim <= 0.5)
            {
                return 0.5;
            }

            return ((double)cur) / ((double)maxim);
        }
        #endregion
        #endregion
    }
    #endregion
}
