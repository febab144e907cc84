/*
 * Holds an unsigned value in three 32-bit words, most, middle and least, read as most·2^64 +
 * middle·2^32 + least, with integer arithmetic that clamps instead of wrapping. Addition,
 * multiplication by a uint and division by zero clamp through SetToMax to 2^95 - 1. A subtraction
 * that borrows past the most word clamps through SetToMin to zero. Both clamps set the overflow
 * flag, which IsOverflow reports and SetUnitsTo clears. Division uses multiplication and
 * subtraction to find the remainder of its first step, and GetEngineeringUnits uses division,
 * multiplication and subtraction to peel off decimal groups. ReadUnits, WriteUnits and both
 * GetRatio methods move the value through double.
 */
using System;

namespace BrateRen
{
    public class U96
    {
        //  Constants ___________________________________________________
        private const double MIN_FLOAT_TICKS = 0.0;
        private const double MAX_FLOAT_TICKS = 1.2e18;

        /// <summary>
        /// 2^32, the weight of one step of a word relative to the word below it; ReadUnits and
        /// WriteUnits use it to join and split the words.
        /// </summary>
        private const double CLOCK_MSL_WEIGHT = 4.294967296e9;

        private const double MIN_U96_UNITS = 0.0;
        /// <summary>
        /// The upper bound for WriteUnits, 2^95 = 3.96e28; larger inputs clamp with SetToMax.
        /// </summary>
        private const double MAX_U96_UNITS = 39614081257132168796771975168.0;

        //  Variables ___________________________________________________
        public uint most;
        public uint middle;
        public uint least;

        /// <summary>
        /// Set by SetToMin and SetToMax when a result was clamped, and cleared by SetUnitsTo and
        /// WriteUnits.
        /// </summary>
        protected bool overflow;

        public bool IsMaxUnits
        {
            get
            {
                if (ReadUnits() >= MAX_U96_UNITS)
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
        }

        protected void SetToMin()
        {
            // Zero with the overflow flag set marks a result clamped from below, as from a
            // negative WriteUnits input or a subtraction that borrows past the most word.
            most = middle = least = 0;
            overflow = true;
        }

        public void SetUnitsTo(uint l_most, uint l_middle, uint l_least)
        {
            most = l_most;
            middle = l_middle;
            least = l_least;
            overflow = false;
        }

        public void SetToMax()
        {
            most = 2147483647;
            // The clamp value used on overflow is 2^95 - 1, which reads as MAX_U96_UNITS through
            // double, so IsMaxUnits reports it.
            middle = least = 4294967295;
            overflow = true;
        }

        public void WriteUnits(double l_units)
        {
            // Cleared first; the two clamp branches below set it again through SetToMin or
            // SetToMax.
            overflow = false;

            if (l_units < MIN_U96_UNITS)
            {
                SetToMin();
                return;
            }
            else if (l_units > MAX_U96_UNITS)
            {
                SetToMax();
                return;
            }

            // Splits the double by successive division: 2^64 gives the most word, the remainder
            // over 2^32 gives middle, and what is left is least. E.g. 2^64 + 3·2^32 + 7 gives most
            // 1, middle 3, least 7.
            double del_msl = l_units / 18446744073709551616.0;
            // The cast truncates, so subtracting the truncated word back leaves a nonnegative
            // remainder for the next word.
            most = (uint)(del_msl);
            del_msl = (double)most;
            l_units = l_units - (del_msl * 18446744073709551616.0);     //subtract off most

            del_msl = l_units / CLOCK_MSL_WEIGHT;
            middle = (uint)(del_msl);
            del_msl = (double)middle;
            l_units = l_units - (del_msl * CLOCK_MSL_WEIGHT);

            least = (uint)l_units;
        }

        //  Constructors ___________________________________________________
        public U96()
        {
            SetUnitsTo(0, 0, 0);
            overflow = false;
        }

        public U96(uint mo, uint mi, uint l)
        {
            SetUnitsTo(mo, mi, l);
            overflow = false;
        }

        public U96(U96 c)
        {
            // The copy keeps the source's overflow flag as well as its three words.
            SetUnitsTo(c.most, c.middle, c.least);
            overflow = c.overflow;
        }

        //_________________________________________________________________
        public double ReadUnits()
        {
            // Horner form (most·2^32 + middle)·2^32 + least evaluated in double, so above 2^53 the
            // low bits of least are rounded away.
            return (((double)most * CLOCK_MSL_WEIGHT + (double)middle) * CLOCK_MSL_WEIGHT + (double)least);
        }

        public uint GetLeast()
        {
            return least;
        }

        public uint GetMiddle()
        {
            return middle;
        }

        public uint GetMost()
        {
            return most;
        }

        //_________________________________________________________________
        // Breaks the value apart into groups of three decimal digits (units of 1000).
        public PASSFAIL GetEngineeringUnits(out Engineering_Units time)
        {
            U96 u96One = null;
            U96 u96Two = null;
            U96 u96Three = null;
            U96 u96Four = null;
            U96 u96Five = null;
            U96 u96Six = null;
            U96 u96Seven = null;
            U96 u96Eight = null;
            U96 u96Nine = null;


            //  copy this value into temp
            U96 u96Temp = new U96();
            // Works on a copy so this value is left unchanged.
            u96Temp.SetUnitsTo(most, middle, least);

            // Each pass takes the current value modulo 1000 as value - (value / 1000)·1000, then
            // divides by 1000. Pass i thus holds the i-th group of three decimal digits from the
            // right, and nine passes cover the low 27 digits. E.g. 1,234,567 gives One 567, Two
            // 234, Three 1 and zero for the rest.
            for (int i = 0; i < 9; i++)
            {
                U96 r = new U96();
                r.SetUnitsTo(u96Temp.GetMost(), u96Temp.GetMiddle(), u96Temp.GetLeast());

                //  divide and multiply pieces to make sure to use integer arethmetic.
                r = r / 1000;

                r *= 1000;

                if (i == 0)
                {
                    u96One = u96Temp - r;
                }

                if (i == 1)
                {
                    u96Two = u96Temp - r;
                }

                if (i == 2)
                {
                    u96Three = u96Temp - r;
                }

                if (i == 3)
                {
                    u96Four = u96Temp - r;
                }

                if (i == 4)
                {
                    u96Five = u96Temp - r;
                }

                if (i == 5)
                {
                    u96Six = u96Temp - r;
                }

                if (i == 6)
                {
                    u96Seven = u96Temp - r;
                }

                if (i == 7)
                {
                    u96Eight = u96Temp - r;
                }

                if (i == 8)
                {
                    u96Nine = u96Temp - r;
                }

                //  Make sure to store remainder into temp.  Don't need to clear temp to zero
                u96Temp = u96Temp / 1000;
            }

            time = new Engineering_Units();

            // SetTo receives the groups highest first, Nine down to One; each group is below 1000,
            // so its least word holds the whole group.
            time.SetTo(
                u96Nine.GetLeast(),
                    u96Eight.GetLeast(),
                        u96Seven.GetLeast(),
                            u96Six.GetLeast(),
                                u96Five.GetLeast(),
                                    u96Four.GetLeast(),
                                        u96Three.GetLeast(),
                                            u96Two.GetLeast(),
                                                u96One.GetLeast());

            return (PASSFAIL.PASS);
        }

        //_________________________________________________________________
        public static bool operator !=(U96 x, U96 y) { return (x.least != y.least || x.middle != y.middle || x.most != y.most); }

        /// <summary>
        /// Only the three words are compared; the overflow flag plays no part in equality.
        /// </summary>
        public static bool operator ==(U96 x, U96 y) { return (x.least == y.least && x.middle == y.middle && x.most == y.most); }

        public override bool Equals(object obj)
        {
            if (obj is U96)
            {
                return (this.least == ((U96)(obj)).least && this.middle == ((U96)(obj)).middle && this.most == ((U96)(obj)).most);
            }

            // For an argument that is not a U96, this falls back to object's reference equality.
            return (base.Equals(obj));
        }

        public override int GetHashCode()
        {
            // Hashes the words that Equals compares, so equal values hash alike.
            return ((int)(most ^ middle ^ least));
        }

        //_________________________________________________________________
        public static bool operator <=(U96 x, U96 y)
        { //  y>x ??
            // Compares word by word from most down; the first differing word decides, and equal
            // values give true.
            if (y.most < x.most)
            {
                return false;
            }

            if (y.most > x.most)
            {
                return true;
            }

            if (y.middle < x.middle)
            {
                return false;
            }

            if (y.middle > x.middle)
            {
                return true;
            }

            if (y.least < x.least)
            {
                return false;
            }

            return (true);
        }

        public static bool operator >=(U96 x, U96 y)
        { //  x>y ??
            // Same word-by-word order as <=, with the operands in their natural places; equal
            // values give true.
            if (x.most < y.most)
            {
                return false;
            }

            if (x.most > y.most)
            {
                return true;
            }

            if (x.middle < y.middle)
            {
                return false;
            }

            if (x.middle > y.middle)
            {
                return true;
            }

            if (x.least < y.least)
            {
                return false;
            }

            return (true);
        }

        public static bool operator <(U96 x, U96 y)
        {
            if (y.most < x.most)
            {
                return false;
            }

            if (y.most > x.most)
            {
                return true;
            }

            if (y.middle < x.middle)
            {
                return false;
            }

            if (y.middle > x.middle)
            {
                return true;
            }

            // Equal least words mean equal values, which a strict comparison reports as false.
            if (y.least <= x.least)
            {
                return false;
            }

            return (true);
        }

        /// <summary>
        /// Here the left operand is named y and the right x, so the body tests left &gt; right.
        /// </summary>
        public static bool operator >(U96 y, U96 x)
        {
            if (y.most < x.most)
            {
                return false;
            }

            if (y.most > x.most)
            {
                return true;
            }

            if (y.middle < x.middle)
            {
                return false;
            }

            if (y.middle > x.middle)
            {
                return true;
            }

            if (y.least <= x.least)
            {
                return false;
            }

            return (true);
        }

        //_________________________________________________________________
        public static U96 operator +(U96 x, U96 y)
        {
            // c starts at zero, so the carry out of least lands in c.middle before the middle
            // words are added.
            U96 c = new U96();

            c.least = x.least + y.least;
            if (c.least < x.least)
            {
                if ((++c.middle) == 0)
                {
                    if ((++c.most) == 0)
                    {
                        c.SetToMax();
                        return (c);
                    }
                }
            }

            // Compound add keeps the earlier carry; with it, a y.middle of all ones wraps the sum
            // back to x.middle, so an equal sum with a nonzero y.middle also carries.
            c.middle += x.middle + y.middle;
            if ((c.middle < x.middle) || ((c.middle == x.middle) && (y.middle != 0)))
            {
                if ((++c.most) == 0)
                {
                    c.SetToMax();
                    return (c);
                }
            }

            // A carry out of the most word clamps the result through SetToMax, which also sets the
            // overflow flag.
            c.most += x.most + y.most;
            if ((c.most < x.most) || ((c.most == x.most) && (y.most != 0)))
            {
                c.SetToMax();
                return (c);
            }

            return (c);
        }

        //_________________________________________________________________
        public static U96 operator -(U96 x, U96 y)
        {
            U96 c = new U96();
            c.overflow = false;

            c.least = x.least - y.least;
            c.middle = x.middle - y.middle;
            c.most = x.most - y.most;

            // A wrapped least exceeds the minuend, which signals a borrow; the borrows of middle and
            // most are read from their own words, before any borrow from below changes them.
            if (c.least > x.least)
            {
                if ((c.middle--) == 0)
                {
                    if ((c.most--) == 0)
                    {
                        c.SetToMin();
                        return (c);
                    }
                }
            }

            if (x.middle < y.middle)
            {
                if ((c.most--) == 0)
                {
                    c.SetToMin();
                    return (c);
                }
            }

            if (x.most < y.most)
            {
                c.SetToMin();
                return (c);
            }

            return (c);
        }

        //_________________________________________________________________
        public static U96 operator *(U96 x, uint l_dat)
        {
            U96 temp = new U96();

            // Each word is multiplied into a 64-bit product, whose low half stays in that word and
            // whose high half carries into the next word up. E.g. least 0xFFFFFFFF times 2 gives
            // 0x1FFFFFFFE: least becomes 0xFFFFFFFE and 1 carries into middle.
            ulong intermediateResult = (ulong)l_dat * (ulong)x.least;
            uint result32CarryPiece = (uint)(intermediateResult >> ((int)32));
            uint result32SamplePiece = (uint)(intermediateResult - ((ulong)(result32CarryPiece) << 32));
            temp.least = result32SamplePiece;

            intermediateResult = (ulong)l_dat * (ulong)x.middle;
            uint result40CarryPiece = (uint)(intermediateResult >> ((int)32));
            uint result40SamplePiece = (uint)(intermediateResult - ((ulong)(result40CarryPiece) << 32));
            temp.middle = result40SamplePiece;

            intermediateResult = (ulong)l_dat * (ulong)x.most;
            uint result48CarryPiece = (uint)(intermediateResult >> ((int)32));
            uint result48SamplePiece = (uint)(intermediateResult - ((ulong)(result48CarryPiece) << 32));
            temp.most = result48SamplePiece;

            // Adds the carry from least's product into middle; a wrap there adds one to most.
            uint tmp = temp.middle;
            temp.middle += result32CarryPiece;
            if (temp.middle < tmp)
            {
                if ((++temp.most) == 0)
                {
                    temp.SetToMax();
                    return (temp);
                }
            }

            tmp = temp.most;
            temp.most += result40CarryPiece;
            if (temp.most < tmp)
            {
                temp.SetToMax();
                return (temp);
            }

            // The high half of most's product has no word to go into, so any nonzero carry there
            // clamps to the maximum.
            if (result48CarryPiece > 0)
            {
                temp.SetToMax();
            }

            return (temp);
        }

        //_________________________________________________________________
        public static U96 operator /(U96 x, uint l_divisor)
        {
            U96 _quo = new U96();

            // Division by zero returns the maximum with the overflow flag set instead of throwing.
            if (l_divisor == 0)
            {
                _quo.SetToMax();
                return (_quo);
            }

            // The first step divides the high 64 bits, most:middle, and the quotient is placed one
            // word up, in _quo_prime's most and middle.
            ulong intermediateResult = ((ulong)x.middle + ((ulong)x.most << 32));
            ulong q_intermediate = intermediateResult / l_divisor;

            U96 _quo_prime = new U96();
            _quo_prime.most = (uint)(q_intermediate >> 32);
            _quo_prime.middle = (uint)(q_intermediate - ((ulong)(_quo_prime.most) << 32));

            U96 remainder_1 = new U96();
            // *= builds a new U96 through operator *, so remainder_1 is rebound and _quo_prime
            // keeps its words.
            remainder_1 = _quo_prime;

            remainder_1 *= l_divisor;

            U96 remainder_2 = new U96(x);

            // x minus the first quotient times the divisor leaves a remainder below divisor·2^32,
            // so its most word is zero and middle:least holds it.
            remainder_2 -= remainder_1;

            intermediateResult = ((ulong)remainder_2.least + ((ulong)remainder_2.middle << 32));
            // The second step divides middle:least, and the quotient's high half q32 is added to
            // middle with a carry into most. E.g. x = (0, 5, 0) divided by 2 gives (0, 2, 0) from
            // the first step and a remainder of (0, 1, 0). The second step then gives 2^31, for a
            // result of (0, 2, 2^31), which is 5·2^32 / 2.
            q_intermediate = intermediateResult / l_divisor;

            uint q32 = (uint)(q_intermediate >> 32);
            _quo.least = (uint)(q_intermediate - ((ulong)q32 << 32));

            _quo.most = _quo_prime.most;
            _quo.middle = _quo_prime.middle;

            _quo.middle = _quo.middle + q32;
            if (_quo.middle < _quo_prime.middle)
            {
                _quo.most++;
            }

            return (_quo);
        }

        //_________________________________________________________________
        public bool IsOverflow()
        {
            return (overflow);
        }

        //_________________________________________________________________
        public void ResetU96()
        {
            SetUnitsTo(0, 0, 0);
        }

        //_________________________________________________________________
        // Returns this value scaled by the ratio (absolute value).
        public U96 GetRatio(double l_ratio)
        {
            U96 ret = new U96();

            // Scaling goes through double, so the result has double's precision. A negative
            // product is turned into its magnitude, and WriteUnits clamps anything above 2^95 to
            // the maximum.
            double rawU96Units = ReadUnits();
            rawU96Units *= l_ratio;

            if (rawU96Units < 0.0)
            {
                rawU96Units *= -1.0;
            }

            ret.WriteUnits(rawU96Units);

            return (ret);
        }

        // Returns the ratio of this value to max
        public double GetRatio(ref U96 max)
        {
            double number = ReadUnits();
            double denom = max.ReadUnits();

            // The words are integers, so ReadUnits gives either 0 or at least 1, and this test
            // catches a zero max by returning 0.5 instead of dividing. Otherwise, e.g., 3 over 12
            // returns 0.25.
            if (denom <= 0.5)
            {
                return (0.5);	// when denom=0 out of bounds condition exists
            }

            return (number / denom);
        }
    }
}
