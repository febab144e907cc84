/*
 * Transition records one outgoing transition: its destination State, a master Conditional that
 * starts as Conditional.invalid, and a list of condition strings that starts empty.
 */
using System.Collections.Generic;

namespace DevTool
{
    //////////////////////////////////////////////////////////////////////
    // class Transition

    public class Transition
    {
        private Conditional _masterConditional;
        /// <summary>
        /// Public and also reached through DstState; State.ConvertTransitionDestination reassigns
        /// it by name lookup.
        /// </summary>
        public State _dstState;

        public Conditional MasterConditional
        {
            get { return _masterConditional; }
            set { _masterConditional = value; }
        }

        public State DstState
        {
            get { return _dstState; }
            set { _dstState = value; }
        }

        public System.Collections.Generic.List<string> _stateConditionals
            = new System.Collections.Generic.List<string> ();

        public Transition (State dstState)
        {
            _dstState = dstState;

            _masterConditional = Conditional.invalid;
        }
    }
}
