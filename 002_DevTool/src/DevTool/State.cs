using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevTool
{
    //////////////////////////////////////////////////////////////////////
    // class State
    public class State
    {
        public const int ASYNCH_CENTER_OFFSET = 100;

        public StateMachine _sm;

        public string _name;
        public bool _isThread;
        public bool _isErrorHandler;
        public bool _isNonEventCulled;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public bool IsThread
        {
            get { return _isThread; }
            set { _isThread = value; }
        }
        public bool IsErrorHandler
        {
            get { return _isErrorHandler; }
            set { _isErrorHandler = value; }
        }

        public List<Transition> _transitionList = new List<Transition> ();

        // If 'false', match will return 'false'.
        public bool _matchEnable = true;

        public List<Conditional> _conditionals = new List<Conditional> ();
        public List<Conditional> _asynchronousEvents = new List<Conditional> ();

        // Map of conditional/function aliases to actual functions.
        public string[] _condAliases = new string[(int)Conditional.last_conditional];

        // The values will be maps of conditionals - 1-1 matched with
        // _conditionals used to make "condition == value" tests in
        // a switch statement.
        public List<State> _transDest = new List<State> ();
        public List<int> _transVal = new List<int> ();

        // A temporary until the actual state is created and can be
        // put into the _transistions list.
        public List<string> _transDestName = new List<string> ();

        // Create empty transition location and comments.
        public List<Point> _transLocation = new List<Point> ();

        public List<string> _transComment = new List<string> ();

        public State (string name, StateMachine sm)
        {
            _name = name;
            _sm = sm;
        }

        // Add a Conditional to the list.
        public bool AddAsynchEvent (Conditional c)
        {
            // No duplicate entries.
            if (_asynchronousEvents.Contains (c) == true)
                return false;

            _asynchronousEvents.Add (c);
            // The list is kept sorted after each insert. AddConditional does not sort, so
            // SortConditionals must be called for _conditionals.
            _asynchronousEvents.Sort ();
            return true;
        }

        // Add a Conditional to the list.
        public bool AddConditional (Conditional c)
        {
            // No duplicate entries.
            if (_conditionals.Contains (c) == true)
                return false;

            _conditionals.Add (c);
            return true;
        }

        //////////////////////////////////////////////////
        // Sort the Conditionals.
        public void SortConditionals ()
        {
            _conditionals.Sort ();
        }

        /// <summary>
        /// Conditional Tracking system.
        /// 
        /// The _transDest List<State> class contains the state transitions based on the state encoding
        /// strategy; meaning,  _transDest could contain a single transition in the case
        /// of Direct encoding, up to all possible transitions.
        /// 
        /// Counting starts at 1, not 0.
        /// GetJumpTableEventVal() always has a value of at least 1.
        /// In Sellezo, this is TransCondition, and TransMap_EventCondition/TransMap_NonEventCondition.
        /// Used to:
        /// - Create the _transDest transition destination list, this functions combines the
        ///       Event Conditions and/or NonEvent Conditions to determine _transVal, e.g. 5, 36, 132 for a particular
        ///       functional state transition on a particular event.
        /// - Count event Conditional values.
        /// </summary>
        /// <param name="cl"></param>
        /// <returns></returns>
        public int GetJumpTableSize (List<Conditional> cl)
        {
            // A null list gives size 0. A list holding only jump_state or only force_state gives
            // size 1.
            if (cl == null)
                return 0;

            // Get the count of event Conditionals.
            int eventConditionalCount = this.GetEventConditionalCount (cl);

            // Have to start counting at 1 so we can shift.
            int jump_size = 1;

            // Unless this is an asynchronous call or forced state, in which case _transDest.Count is 1.
            if (cl.Count != 1 || cl[0] != Conditional.jump_state)
                if (cl.Count != 1 || cl[0] != Conditional.force_state)
                {
                    // Create the factor for the event conditional values.
                    for (int idx = 0 ; idx < eventConditionalCount ; ++idx)
                        jump_size <<= 1;

                    // This is a worked example of the jump table size. With 2 event conditionals
                    // out of 3 in total, 1<<2 = 4, minus 1 gives 3, and shifting once for the
                    // remaining non-event conditional gives 6 entries.
                    jump_size -= 1;

                    // Finalize using the rest of the values.
                    int counts = cl.Count - eventConditionalCount;
                    for (int idx = 0 ; idx < counts ; ++idx)
                        jump_size <<= 1;
                }

            return jump_size;
        }

        /// <summary>
        /// Like GetJumpTableSize() except it does not include NonEvent Conditions, which makes it a constant.
        /// </summary>
        /// <returns></returns>
        public int GetJumpTableEventVal (List<Conditional> cl)
        {
            if (cl == null)
            {
                return 0;
            }

            // Get the count of event Conditionals.
            int eventConditionalCount = this.GetEventConditionalCount (cl);

            // Have to start counting at 1 so we can shift.
            int jump_size = 1;

            int eventValue = 0;

            // Unless this is an asynchronous call or forced state, in which case _transDest.Count is 1.
            if (cl.Count != 1 || cl[0] != Conditional.jump_state)
                if (cl.Count != 1 || cl[0] != Conditional.force_state)
                {
                    // Create the factor for the event conditional values.
                    for (int idx = 0 ; idx < eventConditionalCount ; ++idx)
                        jump_size <<= 1;

                    // The event value is 2 to the power of the event conditional count, for
                    // example 4 for 2 events. It stays 0 for a single jump_state or force_state.
                    eventValue = jump_size;
                }

            return eventValue;
        }

        //////////////////////////////////////////////////
        // Reset
        public void ResetTransitionDestinations ()
        {
            _transDest.Clear ();
            _transVal.Clear ();
            _transDestName.Clear ();
            _transLocation.Clear ();
            _transComment.Clear ();

            // Thread states keep all transition lists empty after the reset.
            if (_isThread)
                return;

            // Get the number of entries the Current State will take in the Transition Map .
            int jump_size = GetJumpTableSize (_conditionals);
            int jump_table_evt = GetJumpTableEventVal (_conditionals);

            //////////////////////////////////////////////////
            // Count starts at 1, not 0.
            for (int idx = 0 ; idx < jump_size ; ++idx)
            {
                // Every slot starts pointing at the machine's unknown state, with a zeroed
                // location and an empty comment. All five lists must stay the same length, because
                // they are indexed in parallel.
                _transDest.Add (this._sm.GetUnknownState ());
                _transDestName.Add (this._sm.GetUnknownState ()._name);
                _transLocation.Add (new Point (0, 0));
                _transComment.Add ("");

                // The encoding skips every value that is a multiple of jump_table_evt. With evt =
                // 4, idx 0 to 5 maps to 1, 2, 3, 5, 6, 7, so no value is ever 0 or a multiple of
                // 4.
                if (jump_table_evt != 0)
                    _transVal.Add (idx / (jump_table_evt - 1) * (jump_table_evt) + (idx % (jump_table_evt - 1)) + 1);
                else
                    _transVal.Add (1);
            }
        }

        //////////////////////////////////////////////////
        // Set a Destination
        public bool SetTransitionDestination (int index, State s)
        {
            if (index < 0 ||
                index >= _transDest.Count)
            {
                return false;
            }

            _transDest[index] = s;

            return true;
        }

        //////////////////////////////////////////////////
        // Set a Destination
        public bool SetTransitionDestinationName (int index, string n)
        {
            if (index < 0 ||
                index >= _transDestName.Count)
            {
                return false;
            }

            _transDestName[index] = n;

            return true;
        }

        //////////////////////////////////////////////////
        // Convert a name destination to a state destination.
        public void ConvertTransitionDestination (List<State> sl)
        {
            // Check for special states.
            for (int idx = 0 ; idx < _transDestName.Count ; ++idx)
            {
                // The invalid-handler and unknown states are matched by name before the lookup in
                // sl, so they resolve even when sl does not contain them.
                if (this._transDestName[idx] == this._sm._invalidHandlerState._name)
                {
                    this._transDest[idx] = this._sm._invalidHandlerState;
                    continue;
                }
                if (this._transDestName[idx] == this._sm._unknownState._name)
                {
                    this._transDest[idx] = this._sm._unknownState;
                    continue;
                }

                // List.Find returns null when no state has the name, so a slot may end up null.
                this.SetTransitionDestination (idx,
                    sl.Find (delegate (State s) { return s._name == _transDestName[idx]; }));
            }

            // Also fix transition names in the master transition list.
            for (int idx = 0 ; idx < this._transitionList.Count ; ++idx)
            {
                // Get the matching State in the list of States.

                this._transitionList[idx].DstState =
                    sl.Find (delegate (State s) { return s._name == _transDestName[idx]; });
            }
        }

        //////////////////////////////////////////////////
        // Location
        public System.Drawing.Point GetTransitionLocation (State dst)
        {
            // Find the destination state.
            for (int idx = 0 ; idx < this._transDest.Count ; ++idx)
            {
                // Matching is by reference, and the first matching slot wins. When nothing
                // matches, the result is (0,0).
                if ((Object)dst == (Object)_transDest[idx])
                    return this._transLocation[idx];
            }

            // Not found.
            return new Point (0, 0);
        }

        //////////////////////////////////////////////////
        // Comment
        public string GetTransitionComment (State dst)
        {
            // Find the destination state.
            for (int idx = 0 ; idx < this._transDest.Count ; ++idx)
            {
                if ((Object)dst == (Object)_transDest[idx])
                    return this._transComment[idx];
            }

            // Not found.
            return "";
        }

        public int GetEventConditionalCount (List<Conditional> cl)
        {
            int eventConditionalCount = 0;
            foreach (Conditional c in cl)
            {
                // Only conditionals strictly between start_of_events and end_of_events count as
                // event conditionals; all others count as non-event.
                if (c > Conditional.start_of_events && c < Conditional.end_of_events)
                {
                    eventConditionalCount++;
                }
            }

            return eventConditionalCount;
        }

        //////////////////////////////////////////////////
        // The number of unique transitions.
        public int GetUniqueTransitionConditionCount ()
        {
            return _transDest.Count;
        }

        //////////////////////////////////////////////////
        // destination
        public State GetTransitionDestination (int index)
        {
            if (index < 0 ||
                index >= _transDest.Count)
            {
                return null;
            }

            return _transDest[index];
        }

        //////////////////////////////////////////////////
        // To avoid duplicate declarations, get a list of  
        // all transition states.
        // Include duplicates so that if list is altered, all
        // states are changed.
        public void GetTransitionStateList (List<State> sl)
            {
            foreach (State s in _transDest)
            {
                // States are compared by reference. The unknown state and states already in sl are
                // skipped, so each state is added once.
                if ((Object)s != (Object)_sm.GetUnknownState () &&
                    sl.Contains (s) == false)
                {
                    sl.Add (s);
                }
            }
        }

        //////////////////////////////////////////////////
        // Return a string for asynchronous entry events.
        public string GetAsynchEntryString ()
        {
            string aeStr = "";
            foreach (Conditional asynchEvent in _asynchronousEvents)
            {
                // Produces names joined with " || ", for example "A || B". An empty event list
                // gives "".
                if (aeStr != "")
                    aeStr += " || ";
                aeStr += _sm.GetNameFromConditional (asynchEvent);
            }

            return aeStr;
        }

        //////////////////////////////////////////////////
        // Internal Loopback
        public bool IsAnyLoopback ()
        {
            foreach (State s in this._transDest)
            {
                if ((Object)s == (Object)this)
                    return true;
            }
            foreach (Transition t in this._transitionList)
            {
                if ((Object)t.DstState == (Object)this)
                    return true;
            }

            return false;
        }

        //////////////////////////////////////////////////
        // Connect to any transition
        public bool IsConnectedTo (State s)
        {
            foreach (State ts in this._transDest)
            {
                if ((Object)s == (Object)ts)
                    return true;
            }
            foreach (Transition t in this._transitionList)
            {
                if ((Object)t.DstState == (Object)s)
                    return true;
            }

            return false;
        }
    }
}
