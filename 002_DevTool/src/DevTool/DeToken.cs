using System;
using System.Collections.Generic;

namespace DevTool
{
    public class ConditionalDeToken
    {
        public ConditionalDeToken()
        { }

        /// <summary>
        /// Matches t against enum member names exactly and case-sensitively; returns
        /// Conditional.invalid when no name matches, including for null or empty t.
        /// </summary>
        public static Conditional FindConditional(String t)
        {
            // Only values 0 up to, but not including, Conditional.last_conditional are tried, so the scan
            // relies on the enum being numbered contiguously from zero below last_conditional.
            for (int i = 0; i < (int)Conditional.last_conditional; ++i)
            {
                Conditional j = (Conditional)i;
                if (j.ToString() == t) return j;
            }
            return Conditional.invalid;
        }
    }

    public class ConditionalTest
    {
        // check if condition is an event conditional
        static public bool IsEventConditional(Conditional c)
        {
            // All category tests use exclusive bounds: the two named sentinel members are never in
            // the category, only members declared strictly between them, so adding a member means
            // placing it inside the right pair.
            if ((c > Conditional.start_of_events) && (c < Conditional.end_of_events)) return true;
            return false;
        }

        // check if condition is a state conditional
        static public bool IsStateConditional(Conditional c)
        {
            if ((c > Conditional.start_of_state_bits) && (c < Conditional.end_of_state_bits)) return true;
            return false;
        }

        // check if condition is a HSR conditional
        static public bool IsHsrConditional(Conditional c)
        {
            if ((c > Conditional.start_of_hsrs) && (c < Conditional.end_of_hsrs)) return true;
            return false;
        }

        // check if condition is an FM conditional
        static public bool IsFmConditional(Conditional c)
        {
            if ((c > Conditional.start_of_fm) && (c < Conditional.end_of_fm)) return true;
            return false;
        }

        // check if condition is a low flag state IDJ conditional
        static public bool IsIdjFlagLowConditional(Conditional c)
        {
            if ((c > Conditional.idj_start_of_flag_low) && (c < Conditional.idj_end_of_flag_low)) return true;
            return false;
        }

        // check if condition is a high flag state IDJ conditional
        static public bool IsIdjFlagHighConditional(Conditional c)
        {
            if ((c > Conditional.idj_start_of_flag_high) && (c < Conditional.idj_end_of_flag_high)) return true;
            return false;
        }

        // check if condition is a miscellaneous IDJ conditional
        static public bool IsIdjMiscConditional(Conditional c)
        {
            if ((c > Conditional.idj_start_of_misc) && (c < Conditional.idj_end_of_misc)) return true;
            return false;
        }

        // check if condition is a voltage IDJ conditional
        static public bool IsIdjVoltageConditional(Conditional c)
        {
            if ((c > Conditional.idj_start_of_voltage) && (c < Conditional.idj_end_of_voltage)) return true;
            return false;
        }

        // check if condition is a current IDJ conditional
        static public bool IsIdjCurrentConditional(Conditional c)
        {
            if ((c > Conditional.idj_start_of_current) && (c < Conditional.idj_end_of_current)) return true;
            return false;
        }

        // get all eTPU conditionals
        static public List<Conditional> GetAllETpuConditionals()
        {
            List<Conditional> result = new List<Conditional>();
            // Enum.GetValues returns values in ascending numeric order, so the list follows
            // declaration order of the enum.
            foreach (Conditional c in Enum.GetValues(typeof(Conditional)))
                if (IsEventConditional(c) || IsFmConditional(c)) result.Add(c);
            // jump_state and force_state sit outside the event and FM ranges, so they are appended
            // explicitly and always come last.
            result.Add(Conditional.jump_state);
            result.Add(Conditional.force_state);
            return result;
        }

        // get all IDJ conditionals
        static public List<Conditional> GetAllIdjConditionals()
        {
            List<Conditional> result = new List<Conditional>();
            foreach (Conditional c in Enum.GetValues(typeof(Conditional)))
                if (IsIdjFlagLowConditional(c) ||
                    IsIdjFlagHighConditional(c) ||
                    IsIdjMiscConditional(c) ||
                    IsIdjVoltageConditional(c) ||
                    IsIdjCurrentConditional(c)) result.Add(c);
            // Unlike the eTPU list, only jump_state is appended here; force_state is not offered
            // for IDJ.
            result.Add(Conditional.jump_state);
            return result;

        }

    }
}
