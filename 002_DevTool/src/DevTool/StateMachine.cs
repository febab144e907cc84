/*
 * Holds a state machine of one of two kinds and rebuilds it from an XML file. RestoreFromFile
 * walks the file with an XmlReader and hands each state and transition it finds to callbacks
 * registered through the _addStateHandler and _addTransitionHandler events, so those must be
 * subscribed first. AddStateForCompilation and AddTransitionForCompilation fit those signatures
 * and fill _stateList directly. Names listed as state conditionals are kept in _stateConditionals,
 * where a name's position fixes its Conditional value from 97 up. GetConditionalFromName and
 * GetNameFromConditional convert between name and value. ConvertOneFilenameAndLine separately maps
 * a line number in a DFI file to one in the matching Spd816SmSource file through a fixup table.
 */
namespace DevTool
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Xml;

    public class StateMachine
    {
        public enum ETPDSetting
        {
            Input,
            Output
        }

        public enum StateMachineType
        {
            ETpuSM,
            Spd816SM,
            Invalid
        }

        /// <summary>
        /// Signature shared by the state callback and AddStateForCompilation. RestoreFromFile
        /// passes the id attribute, the point from GetCenterXml and the note, which is empty when
        /// the attribute is absent.
        /// </summary>
        public delegate State AddState(string name, Point center, string note);

        /// <summary>
        /// Signature for transition callbacks; the Spd816 reading passes the owning state and the
        /// target state's name as name.
        /// </summary>
        public delegate Transition AddTransition(State s, string name, Point center, string note);

        private FileName _fileName = new FileName();

        /// <summary>
        /// Defaults to 32 until an eTPU file's cfsr element sets it from its id attribute.
        /// </summary>
        public int _funcNumSetting = 32;

        /// <summary>
        /// Turned off only by a top-level match element whose id is disabled; any other id turns it
        /// back on.
        /// </summary>
        public bool _globalMatchEnable = true;

        /// <summary>
        /// Built-in handler state made in the constructor; it is never added to _stateList.
        /// </summary>
        public State _invalidHandlerState;

        /// <summary>
        /// Set to the state read from an error element, with the last one winning when there are
        /// several; null until then, which HasUserDefinedErrorHandler reports.
        /// </summary>
        public State _userDefinedInvalidHandlerState;

        /// <summary>
        /// State conditional names in file order; the name at position i stands for Conditional
        /// value 97 + i.
        /// </summary>
        public List<string> _stateConditionals = new List<string>();

        /// <summary>
        /// Placeholder state named _Uninitialized, kept outside _stateList, that IsUnknownState
        /// compares against.
        /// </summary>
        public State _unknownState;

        /// <summary>
        /// Read from an eTPU file's etpd element, where "input" gives Input and any other id gives
        /// Output. Until then it holds Input, the enum's first member.
        /// </summary>
        public ETPDSetting _etpdSetting;

        /// <summary>
        /// Invoked by RestoreFromFile without a null check, so a read with no subscriber throws,
        /// and the catch there reports it.
        /// </summary>
        private AddState _addStateCallback;

        private AddTransition _addTransitionCallback;

        public StateMachineType SmType
        {
            get
            {
                return this._smType;
            }
        }

        /// <summary>
        /// Custom accessors keep the delegate in a private field so the class itself can invoke it.
        /// With more than one subscriber, the State used is the one returned by the last handler
        /// called.
        /// </summary>
        public event AddState _addStateHandler
        {
            add
            {
                this._addStateCallback += value;
            }

            remove
            {
                this._addStateCallback -= value;
            }
        }

        public event AddTransition _addTransitionHandler
        {
            add
            {
                this._addTransitionCallback += value;
            }

            remove
            {
                this._addTransitionCallback -= value;
            }
        }

        /// <summary>
        /// Picks the branch of RestoreFromFile. With Invalid, only the root and the zoom element
        /// are read and nothing is added.
        /// </summary>
        private StateMachineType _smType = StateMachineType.Invalid;

        public List<State> _stateList = new List<State>();

        /// <summary>
        /// The two sentinel states are made here and are not added to _stateList.
        /// </summary>
        public StateMachine(StateMachineType smType)
        {
            this._smType = smType;
            _unknownState = new State("_Uninitialized", this);
            this._invalidHandlerState = new State("_InvalidTransitionHandler", this);
        }

        /// <summary>
        /// Linear search using ==; gives the first matching position, or -1 when s is absent.
        /// </summary>
        public int GetStateIndex(State s)
        {
            int i;
            for (i = 0; i < this._stateList.Count; i++)
            {
                if (s == this._stateList[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Scans states in list order. For each state, a _transDest entry equal to t's destination
        /// is checked before its transition list, so the first state reaching the same destination
        /// is returned even if t sits in a later state. Returns null when nothing matches.
        /// </summary>
        public State GetParentStateFromTransition(Transition t)
        {
            foreach (State state in this._stateList)
            {
                foreach (State state2 in state._transDest)
                {
                    if (t.DstState == state2)
                    {
                        return state;
                    }
                }
                foreach (Transition transition in state._transitionList)
                {
                    if (transition == t)
                    {
                        return state;
                    }
                }
            }
            return null;
        }

        public State GetUnknownState()
        {
            return this._unknownState;
        }

        public bool IsUnknownState(State s)
        {
            return s == this._unknownState;
        }

        public bool HasUserDefinedErrorHandler()
        {
            return (this._userDefinedInvalidHandlerState != null);
        }

        /// <summary>
        /// A name that is not in the list gives Conditional.invalid.
        /// </summary>
        public Conditional GetConditionalFromName(string name)
        {
            int i;
            try
            {
                // FindIndex compares by string equality, so matching is case-sensitive. The catch
                // turns any exception from the search into invalid.
                i = this._stateConditionals.FindIndex(delegate(string s) { return (s == name); });
            }
            catch
            {
                return Conditional.invalid;
            }
            // Position maps to value by adding 97: the third name, at index 2, gives
            // (Conditional)99.
            return (i < 0) ? Conditional.invalid : (Conditional)(97 + i);
        }

        /// <summary>
        /// Collects each state that leads to dest, either through a transition whose _dstState is
        /// dest or through a _transDest entry. Transition matches come first, and Contains keeps a
        /// state from appearing twice when it qualifies both ways.
        /// </summary>
        public void GetParentStates(State dest, out List<State> sl)
        {
            sl = new List<State>();
            foreach (State state in this._stateList)
            {
                foreach (Transition transition in state._transitionList)
                {
                    if ((transition._dstState == dest) && !sl.Contains(state))
                    {
                        sl.Add(state);
                    }
                }
            }
            foreach (State state2 in this._stateList)
            {
                foreach (State state3 in state2._transDest)
                {
                    if ((state3 == dest) && !sl.Contains(state2))
                    {
                        sl.Add(state2);
                    }
                }
            }
        }

        /// <summary>
        /// Non-state conditionals give their enum name. For state conditionals the value is turned
        /// back into an index by subtracting 97, so 99 gives the name at index 2. An index outside
        /// the list gives null through the catch.
        /// </summary>
        public string GetNameFromConditional(Conditional c)
        {
            string str = c.ToString();
            if (ConditionalTest.IsStateConditional(c))
            {
                int i = (int)c - 97;
                try
                {
                    str = this._stateConditionals[i];
                }
                catch
                {
                    return null;
                }
            }
            return str;
        }

        /// <summary>
        /// Matches the AddState signature so it can serve as the state callback. Center and note
        /// are discarded, and the new state is appended to _stateList.
        /// </summary>
        public State AddStateForCompilation(string name, Point center, string note)
        {
            State s = new State(name, this);
            this._stateList.Add(s);
            return s;
        }

        /// <summary>
        /// Matches the AddTransition signature. It appends a new transition to s and records name,
        /// the target state's name, in s._transDestName; center and note are discarded.
        /// </summary>
        public Transition AddTransitionForCompilation(State s, string name, Point center, string note)
        {
            Transition trans = new Transition(s);
            s._transitionList.Add(trans);
            s._transDestName.Add(name);
            return trans;
        }

        /// <summary>
        /// Reads the root's attributes, steps onto its first child, steps over an optional zoom
        /// element, then loops over top-level elements in the branch for _smType. Any exception
        /// ends the read, is reported as error 200 and is not rethrown, so states added before it
        /// stay. The reader is closed in every case.
        /// </summary>
        public void RestoreFromFile(FileName fileName)
        {
            XmlReader reader = null;
            try
            {
                // Setting XmlResolver to null stops external resources from being resolved during
                // the read.
                reader = new XmlTextReader(fileName.Read()) { XmlResolver = null };
                reader.MoveToContent();
                float num;
                string zoomAttrib;
                string attribute;
                bool flag;
                bool flag2;
                string state_name;
                Point p;
                string state_note;
                State state;
                bool update_dest;
                string conditional_id;
                Conditional conditional;
                string value;
                string str6;
                Conditional conditional2;
                string str7;
                string dest_IDs;
                string str9;
                Point centerXml;
                string transition_note;
                Regex regex;
                string[] array;
                int num2;
                string str13;
                string str14;
                string str15;
                string id;
                Point point2;
                string str17;
                State state2;
                string str18;
                string str19;
                Point point3;
                string str21;
                Transition transition;
                string attribute2 = reader.GetAttribute("creator");
                string attribute3 = reader.GetAttribute("version");
                // Moves from the root's start tag onto its first child element, which the loops
                // below begin from.
                reader.Read();
                reader.MoveToContent();
                string name = reader.Name;
                if ((name != null) && SolreTec.StrEqualsUns(name, "zoom"))
                {
                    zoomAttrib = reader.GetAttribute("factor");
                    float.TryParse(zoomAttrib, out num);
                    reader.Skip();
                }
                switch (this._smType)
                {
                    case StateMachineType.ETpuSM:
                        // Each branch must leave the reader past the current element, through Skip
                        // or Read, or this loop would stall. It ends at the root's end tag or at
                        // EOF.
                        while (!reader.EOF && reader.IsStartElement())
                        {
                            string str3 = reader.Name;
                            if (SolreTec.StrEqualsUns(str3, "state_conditional"))
                            {
                                string item = reader.GetAttribute("id");
                                this._stateConditionals.Add(item);
                                reader.Skip();
                            }
                            else if (SolreTec.StrEqualsUns(str3, "match"))
                            {
                                attribute = reader.GetAttribute("id");
                                if (SolreTec.StrEqualsUns(attribute, "disabled"))
                                {
                                    this._globalMatchEnable = false;
                                }
                                else
                                {
                                    this._globalMatchEnable = true;
                                }
                                reader.Skip();
                            }
                            else if (SolreTec.StrEqualsUns(str3, "etpd"))
                            {
                                attribute = reader.GetAttribute("id");
                                if (SolreTec.StrEqualsUns(attribute, "input"))
                                {
                                    this._etpdSetting = ETPDSetting.Input;
                                }
                                else
                                {
                                    this._etpdSetting = ETPDSetting.Output;
                                }
                                reader.Skip();
                            }
                            else if (SolreTec.StrEqualsUns(str3, "cfsr"))
                            {
                                attribute = reader.GetAttribute("id");
                                // int.Parse throws on a missing or non-numeric id, which ends the
                                // whole read through the catch below.
                                this._funcNumSetting = int.Parse(attribute);
                                reader.Skip();
                            }
                            else if ((SolreTec.StrEqualsUns(str3, "state") || SolreTec.StrEqualsUns(str3, "thread")) || SolreTec.StrEqualsUns(str3, "error"))
                            {
                                // State, thread and error elements share one path; the two flags
                                // record which kind this was.
                                flag = SolreTec.StrEqualsUns(str3, "thread");
                                flag2 = SolreTec.StrEqualsUns(str3, "error");
                                state_name = reader.GetAttribute("id");
                                p = GetCenterXml(reader, state_name);
                                state_note = reader.GetAttribute("note");
                                if (state_note == null)
                                {
                                    state_note = "";
                                }
                                state = this._addStateCallback(state_name, p, state_note);
                                state.IsThread = flag;
                                state.IsErrorHandler = flag2;
                                if (flag2)
                                {
                                    this._userDefinedInvalidHandlerState = state;
                                }
                                // Lets the first transition child clear the state's destinations
                                // once. Later transitions of the same state then add to them
                                // instead of wiping earlier ones.
                                update_dest = true;
                                reader.MoveToContent();
                                // An empty element has no children, so one Read steps past it.
                                // Otherwise Read enters the children, which the loop reads until
                                // the state's end tag.
                                if (reader.IsEmptyElement)
                                {
                                    reader.Read();
                                }
                                else
                                {
                                    reader.Read();
                                    while (!reader.EOF)
                                    {
                                        if (reader.IsStartElement())
                                        {
                                            string str12 = reader.Name;
                                            if (str12 != null)
                                            {
                                                if (str12 == "conditional")
                                                {
                                                    conditional_id = reader.GetAttribute("id");
                                                    // Built-in names are tried first, then the file's
                                                    // state conditional names. An id matching neither is
                                                    // dropped without notice.
                                                    conditional = ConditionalDeToken.FindConditional(conditional_id);
                                                    if (conditional == Conditional.invalid)
                                                    {
                                                        conditional = this.GetConditionalFromName(conditional_id);
                                                    }
                                                    if (conditional != Conditional.invalid)
                                                    {
                                                        state.AddConditional(conditional);
                                                        value = reader.GetAttribute("alias");
                                                        if ((value != null) && (value != ""))
                                                        {
                                                            // Aliases are stored by the conditional's numeric
                                                            // value; an empty or absent alias leaves any earlier
                                                            // entry in place.
                                                            state._condAliases[(int)conditional] = value;
                                                        }
                                                    }
                                                    reader.Skip();
                                                }
                                                else if (str12 == "asynch_event")
                                                {
                                                    str6 = reader.GetAttribute("id");
                                                    conditional2 = ConditionalDeToken.FindConditional(str6);
                                                    // Unlike conditionals, an id that literally names
                                                    // invalid is accepted, so invalid itself can be
                                                    // stored as an asynchronous event.
                                                    if ((conditional2 != Conditional.invalid) || (str6 == Conditional.invalid.ToString()))
                                                    {
                                                        state.AddAsynchEvent(conditional2);
                                                        str7 = reader.GetAttribute("alias");
                                                        if ((str7 != null) && (str7 != ""))
                                                        {
                                                            state._condAliases[(int)conditional2] = str7;
                                                        }
                                                    }
                                                    reader.Skip();
                                                }
                                                else if (str12 == "transition")
                                                {
                                                    if (update_dest)
                                                    {
                                                        state.ResetTransitionDestinations();
                                                        update_dest = false;
                                                    }
                                                    // slot holds comma-separated indexes, each given the
                                                    // same target, location and note. For example, slot
                                                    // 0,2 with target Idle writes Idle at indexes 0 and
                                                    // 2. A non-numeric index, or one past the lists'
                                                    // size, throws and ends the read.
                                                    dest_IDs = reader.GetAttribute("slot");
                                                    str9 = reader.GetAttribute("target");
                                                    centerXml = GetCenterXml(reader, str9);
                                                    transition_note = reader.GetAttribute("note");
                                                    if (transition_note == null)
                                                    {
                                                        transition_note = "";
                                                    }
                                                    regex = new Regex(",");
                                                    array = regex.Split(dest_IDs);
                                                    foreach (string str11 in array)
                                                    {
                                                        num2 = Convert.ToInt32(str11);
                                                        state._transDestName[num2] = str9;
                                                        state._transLocation[num2] = centerXml;
                                                        state._transComment[num2] = transition_note;
                                                    }
                                                    reader.Skip();
                                                }
                                                else if (str12 == "match")
                                                {
                                                    str13 = reader.GetAttribute("id");
                                                    if (SolreTec.StrEqualsUns(str13, "enabled"))
                                                    {
                                                        state._matchEnable = true;
                                                    }
                                                    else if (SolreTec.StrEqualsUns(str13, "disabled"))
                                                    {
                                                        state._matchEnable = false;
                                                    }
                                                    reader.Skip();
                                                }
                                                else
                                                {
                                                    reader.Skip();
                                                }
                                                // Every branch above has already skipped the child
                                                // element, so the loop goes on with the next node.
                                                continue;
                                            }
                                            reader.Skip();
                                        }
                                        else
                                        {
                                            // IsStartElement steps over whitespace first, so
                                            // reaching here normally means the state's end tag.
                                            // Read moves past it and the state is done.
                                            reader.Read();
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                        break;

                    // The Spd816 format reads only state conditionals and states, and it builds
                    // transitions through the transition callback instead of slot arrays.
                    case StateMachineType.Spd816SM:
                        while (!reader.EOF && reader.IsStartElement())
                        {
                            str14 = reader.Name;
                            if (SolreTec.StrEqualsUns(str14, "state_conditional"))
                            {
                                string str16 = reader.GetAttribute("id");
                                this._stateConditionals.Add(str16);
                                reader.Skip();
                            }
                            else if (SolreTec.StrEqualsUns(str14, "state"))
                            {
                                id = reader.GetAttribute("id");
                                point2 = GetCenterXml(reader, id);
                                str17 = reader.GetAttribute("note");
                                if (str17 == null)
                                {
                                    str17 = "";
                                }
                                state2 = this._addStateCallback(id, point2, str17);
                                reader.MoveToContent();
                                if (reader.IsEmptyElement)
                                {
                                    reader.Read();
                                }
                                else
                                {
                                    reader.Read();
                                    while (!reader.EOF)
                                    {
                                        if (reader.IsStartElement())
                                        {
                                            str14 = reader.Name;
                                            str15 = str14;
                                            if ((str14 != null) && (str15 == "transition"))
                                            {
                                                str18 = reader.GetAttribute("target");
                                                str19 = reader.GetAttribute("condition");
                                                point3 = GetCenterXml(reader, str19);
                                                str21 = reader.GetAttribute("note");
                                                if (str21 == null)
                                                {
                                                    str21 = "";
                                                }
                                                transition = this._addTransitionCallback(state2, str18, point3, str21);
                                                // The condition goes through the built-in lookup
                                                // only, not the state conditional names, and is
                                                // stored as returned, invalid included.
                                                transition.MasterConditional = ConditionalDeToken.FindConditional(str19);
                                                reader.Skip();
                                            }
                                            else
                                            {
                                                reader.Skip();
                                            }
                                            continue;
                                        }
                                        // End of the state's children: step past its end tag and
                                        // return to the top-level loop.
                                        reader.Read();
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // Errors are reported with code 200 rather than rethrown, leaving the machine as
                // far as it was built.
                DalveBex.Message.OutputMessage(DalveBex.MessageType.Error, 200, null, "encountered an error reading source file '" + fileName.Read() + "' : " + exception.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Returns the origin whatever the reader and id, so every state and transition read by
        /// RestoreFromFile is placed at (0, 0).
        /// </summary>
        public static Point GetCenterXml(XmlReader reader, string idStr)
        {
            Point point = new Point(0, 0);
            return point;
        }

        /// <summary>
        /// Only a DFI name is handled; for any other, FAIL is returned with both arguments
        /// unchanged. For a DFI name, fileName is first switched to the Spd816SmFixup extension. If
        /// that file exists, lineNum is mapped through it, fileName ends on the Spd816SmSource
        /// extension and PASS is returned. Otherwise FAIL is returned with fileName left on the
        /// fixup extension.
        /// </summary>
        public static PASSFAIL ConvertOneFilenameAndLine(ref FileName fileName, ref int lineNum)
        {
            PASSFAIL result = PASSFAIL.FAIL;
            if (SolreTec.StrEqualsUns(fileName.Extension, "DFI"))
            {
                fileName.MakeNewExtension(fileName, "Spd816SmFixup");
                if (fileName.IsExist())
                {
                    StreamReader fixupReader = new StreamReader(fileName.Read());
                    // The first line of the fixup file is a header and is skipped. Each later line
                    // must hold at least three comma-separated fields, with an integer start line
                    // in field 1 and a line count in field 2. A short or non-numeric line throws,
                    // and nothing here catches it; the file is closed all the same.
                    fixupReader.ReadLine();
                    List<int> startLines = new List<int>();
                    List<int> lineCounts = new List<int>();
                    string line;
                    try
                    {
                        while ((line = fixupReader.ReadLine()) != null)
                        {
                            string[] fields = line.Split(new char[] { ',' });
                            startLines.Add(int.Parse(fields[1]));
                            lineCounts.Add(int.Parse(fields[2]));
                        }
                    }
                    finally
                    {
                        fixupReader.Close();
                    }
                    for (int i = 0; i < lineCounts.Count; i++)
                    {
                        // At or before this block's start, no later entry can apply, so lineNum
                        // keeps its current value.
                        if (lineNum <= startLines[i])
                        {
                            break;
                        }
                        // Inside the block, every line maps to the block's first line.
                        if (lineNum < startLines[i] + lineCounts[i])
                        {
                            lineNum = startLines[i];
                            break;
                        }
                        // Past the block, which folds to one line, later lines move down by count
                        // minus one.
                        lineNum -= lineCounts[i] - 1;
                    }
                    fileName.MakeNewExtension(fileName, "Spd816SmSource");
                    result = PASSFAIL.PASS;
                }
            }
            return result;
        }
    }
}
