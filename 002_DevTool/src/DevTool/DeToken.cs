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
            // Only values 0 up to, but not including, Conditional.end are tried, so the scan
            // relies on the enum being numbered contiguously from zero below end.
            for (int i = 0; i < (int)Conditional.end; ++i)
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
            if ((c > Conditional.event_state) && (c < Conditional.end_state)) return true;
            return false;
        }

        // check if condition is a state conditional
        static public bool IsStateConditional(Conditional c)
        {
            if ((c > Conditional.cal_crc) && (c < Conditional.hsr_cct_status_latch_periphery)) return true;
            return false;
        }

        // check if condition is a HSR conditional
        static public bool IsHsrConditional(Conditional c)
        {
            if ((c > Conditional.hsr_reg_cat_A_fault) && (c < Conditional.hall_vdet_H)) return true;
            return false;
        }

        // check if condition is an FM conditional
        static public bool IsFmConditional(Conditional c)
        {
            if ((c > Conditional.fm_sp) && (c < Conditional.fm_fo)) return true;
            return false;
        }

        // check if condition is a low flag state IDJ conditional
        static public bool IsIdjFlagLowConditional(Conditional c)
        {
            if ((c > Conditional.gdmon_ls1_7_t_vdd_flag) && (c < Conditional.hdrv_h1_ls22_t_vdd_flag)) return true;
            return false;
        }

        // check if condition is a high flag state IDJ conditional
        static public bool IsIdjFlagHighConditional(Conditional c)
        {
            if ((c > Conditional.gdmon_hs1_13_ovp_flag) && (c < Conditional.input_vsense_uv_flag)) return true;
            return false;
        }

        // check if condition is a miscellaneous IDJ conditional
        static public bool IsIdjMiscConditional(Conditional c)
        {
            if ((c > Conditional.fet_ocp_th) && (c < Conditional.fet_vds_meas)) return true;
            return false;
        }

        // check if condition is a voltage IDJ conditional
        static public bool IsIdjVoltageConditional(Conditional c)
        {
            if ((c > Conditional.voltage_monitor) && (c < Conditional.iload_ratio)) return true;
            return false;
        }

        // check if condition is a current IDJ conditional
        static public bool IsIdjCurrentConditional(Conditional c)
        {
            if ((c > Conditional.current_monitor) && (c < Conditional.pref)) return true;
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
