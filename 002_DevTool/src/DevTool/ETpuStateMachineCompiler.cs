#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using DalveBex;

#endregion

namespace DevTool {

   public class ETpuStateMachineCompiler
      {
      #region Private Class Data

      ETpuStateMachineCompileMode   _mode = ETpuStateMachineCompileMode.BASIC_ERROR_CHECKING;

      FileName _fileName       = new FileName();
      FileName _outputFileName = new FileName();
      FileName _outputPublicFileName = new FileName();
      FileName _debugFileName  = new FileName();

      string   _className;
      
      StateMachine   _sm;  // reference to the state machine being compiled

      List<State>    _regularStates = new List<State>();
      List<State>    _threadStates  = new List<State>();

      List<Conditional> _usedConditionals = new List<Conditional>();
      int               _usedConditionalsEventCnt;

      List<List<string>>   _jumpTable = new List<List<string>>();
      List<int>            _stateValues = new List<int>();
      List<int>            _stateActiveMasks = new List<int>();
      
      bool                 _deadCodeFixNeeded;
      int                  _totalJumpTableSize;


      EntryTableType       _ett;
      State                _smEntry;
      State                _smEntryPostEvents;
      State                _errorHandler;
      State[]              _entryTable = new State[32];

      StateDataMode        _sdm;

      StateMachineEntryMode   _smem;

      string[]    _stdEntryTable = { "ETPU_VECTOR1(1,  x,  x, x, 0,  0, x, {0})",              // HSR 1
                                     "ETPU_VECTOR1(1,  x,  x, x, 0,  1, x, {0})",              // HSR 1
                                     "ETPU_VECTOR1(1,  x,  x, x, 1,  0, x, {0})",              // HSR 1
                                     "ETPU_VECTOR1(1,  x,  x, x, 1,  1, x, {0})",              // HSR 1
                                     "ETPU_VECTOR1(2,  x,  x, x, x,  x, x, {0})",              // HSR 2
                                     "ETPU_VECTOR1(3,  x,  x, x, x,  x, x, {0})",              // HSR 3
                                     "ETPU_VECTOR1(4,  x,  x, x, x,  x, x, {0})",              // HSR 4
                                     "ETPU_VECTOR1(5,  x,  x, x, x,  x, x, {0})",              // HSR 5
                                     "ETPU_VECTOR1(6,  x,  x, x, x,  x, x, {0})",              // HSR 6
                                     "ETPU_VECTOR1(7,  x,  x, x, x,  x, x, {0})",              // HSR 7
                                     "ETPU_VECTOR1(0,  1,  1, 1, x,  0, x, {0})",              // LSR rising TDL
                                     "ETPU_VECTOR1(0,  1,  1, 1, x,  1, x, {0})",              // LSR falling TDL
                                     "ETPU_VECTOR1(0,  0,  0, 1, 0,  0, x, {0})",              // +pin, rising TDL, MRL0/1
                                     "ETPU_VECTOR1(0,  0,  0, 1, 0,  1, x, {0})",              // +pin, falling TDL, MRL0/1
                                     "ETPU_VECTOR1(0,  0,  0, 1, 1,  0, x, {0})",              // -pin, rising TDL, MRL0/1
                                     "ETPU_VECTOR1(0,  0,  0, 1, 1,  1, x, {0})",              // -pin, falling TDL, MRL0/1
                                     "ETPU_VECTOR1(0,  0,  1, 0, 0,  0, x, {0})",              // +pin, rising TDL, MRL0
                                     "ETPU_VECTOR1(0,  0,  1, 0, 0,  1, x, {0})",              // +pin, falling TDL, MRL0
                                     "ETPU_VECTOR1(0,  0,  1, 0, 1,  0, x, {0})",              // -pin, rising TDL, MRL0
                                     "ETPU_VECTOR1(0,  0,  1, 0, 1,  1, x, {0})",              // -pin, falling TDL, MRL0
                                     "ETPU_VECTOR1(0,  0,  1, 1, 0,  0, x, {0})",              // +pin, rising TDL, MRL1
                                     "ETPU_VECTOR1(0,  0,  1, 1, 0,  1, x, {0})",              // +pin, falling TDL, MRL1
                                     "ETPU_VECTOR1(0,  0,  1, 1, 1,  0, x, {0})",              // -pin, rising TDL, MRL1
                                     "ETPU_VECTOR1(0,  0,  1, 1, 1,  1, x, {0})",              // -pin, falling TDL, MRL1
                                     "ETPU_VECTOR1(0,  1,  0, 0, 0,  0, x, {0})",              // +pin, rising TDL, TDL0
                                     "ETPU_VECTOR1(0,  1,  0, 0, 0,  1, x, {0})",              // +pin, falling TDL, TDL0
                                     "ETPU_VECTOR1(0,  1,  0, 0, 1,  0, x, {0})",              // -pin, rising TDL, TDL0
                                     "ETPU_VECTOR1(0,  1,  0, 0, 1,  1, x, {0})",              // -pin, falling TDL, TDL0
                                     "ETPU_VECTOR1(0,  1,  0, 1, x,  0, x, {0})",              // rising TDL, TDL0/1
                                     "ETPU_VECTOR1(0,  1,  0, 1, x,  1, x, {0})",              // falling TDL, TDL0/1
                                     "ETPU_VECTOR1(0,  1,  1, 0, x,  0, x, {0})",              // rising TDL, TDL0/MRL0
                                     "ETPU_VECTOR1(0,  1,  1, 0, x,  1, x, {0})"               // falling TDL, TDL0/MRL0
                                   };

      string[]    _altEntryTable = { "ETPU_VECTOR2(2,3,   x,  x, x, 0,  0, x, {0})",            // HSR 2 and 3
                                     "ETPU_VECTOR2(2,3,   x,  x, x, 0,  1, x, {0})",            // HSR 2 and 3
                                     "ETPU_VECTOR2(2,3,   x,  x, x, 1,  0, x, {0})",            // HSR 2 and 3
                                     "ETPU_VECTOR2(2,3,   x,  x, x, 1,  1, x, {0})",            // HSR 2 and 3
                                     "ETPU_VECTOR3(1,4,5, x,  x, x, x,  x, x, {0})",            // HSR 1, 4 and 5
                                     "ETPU_VECTOR2(6,7,   x,  x, x, x,  x, x, {0})",            // HSR 6 and 7
                                     "ETPU_VECTOR1(0,     1,  0, 0, 0,  x, x, {0})",            // +pin, rising TDL, TDL0
                                     "ETPU_VECTOR1(0,     1,  0, 0, 1,  x, x, {0})",            // -pin, rising TDL, TDL0
                                     "ETPU_VECTOR1(0,     x,  1, 0, 0,  0, 0, {0})",            // +pin, rising TDL, MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 0, 0,  1, 0, {0})",            // +pin, falling TDL, MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 0, 0,  0, 1, {0})",            // -pin, rising TDL, MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 0, 0,  1, 1, {0})",            // -pin, falling TDL, MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 0, 1,  0, 0, {0})",            // +pin, rising TDL, MRL1
                                     "ETPU_VECTOR1(0,     x,  1, 0, 1,  1, 0, {0})",            // +pin, falling TDL, MRL1
                                     "ETPU_VECTOR1(0,     x,  1, 0, 1,  0, 1, {0})",            // -pin, rising TDL, MRL1
                                     "ETPU_VECTOR1(0,     x,  1, 0, 1,  1, 1, {0})",            // -pin, falling TDL, MRL1
                                     "ETPU_VECTOR1(0,     x,  0, 1, 0,  0, 0, {0})",            // +pin, rising TDL, TDL0
                                     "ETPU_VECTOR1(0,     x,  0, 1, 0,  1, 0, {0})",            // +pin, falling TDL, TDL0
                                     "ETPU_VECTOR1(0,     x,  0, 1, 0,  0, 1, {0})",            // -pin, rising TDL, TDL0
                                     "ETPU_VECTOR1(0,     x,  0, 1, 0,  1, 1, {0})",            // -pin, falling TDL, TDL0
                                     "ETPU_VECTOR1(0,     x,  0, 1, 1,  0, 0, {0})",            // +pin, rising TDL, MRL0
                                     "ETPU_VECTOR1(0,     x,  0, 1, 1,  1, 0, {0})",            // +pin, falling TDL, MRL0
                                     "ETPU_VECTOR1(0,     x,  0, 1, 1,  0, 1, {0})",            // -pin, rising TDL, MRL0
                                     "ETPU_VECTOR1(0,     x,  0, 1, 1,  1, 1, {0})",            // -pin, falling TDL, MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 1, 0,  0, 0, {0})",            // +pin, rising TDL, TDL0/MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 1, 0,  1, 0, {0})",            // +pin, falling TDL, TDL0/MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 1, 0,  0, 1, {0})",            // -pin, rising TDL, TDL0/MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 1, 0,  1, 1, {0})",            // -pin, falling TDL, TDL0/MRL0
                                     "ETPU_VECTOR1(0,     x,  1, 1, 1,  0, 0, {0})",            // +pin, rising TDL, TDL0/MRL1
                                     "ETPU_VECTOR1(0,     x,  1, 1, 1,  1, 0, {0})",            // +pin, falling TDL, TDL0/MRL1
                                     "ETPU_VECTOR1(0,     x,  1, 1, 1,  0, 1, {0})",            // -pin, rising TDL, TDL0/MRL1
                                     "ETPU_VECTOR1(0,     x,  1, 1, 1,  1, 1, {0})"             // -pin, falling TDL, TDL0/MRL1
                                   };
      #endregion

      #region Constructors & Destructors
      public ETpuStateMachineCompiler(FileName fileName, FileName autoPath, FileName debugPath)
         {
         if(autoPath == null)
            {
            autoPath = new FileName(System.Environment.CurrentDirectory + "\\");
            }

         if(debugPath == null)
            {
            debugPath = new FileName(System.Environment.CurrentDirectory + "\\");
            }

         _fileName.Open(fileName.Read());

         FileName fileName2 = new FileName(fileName.Read());
         fileName2.StripToFile();

         // Open the output file for writing.
         _outputFileName.Open(autoPath.Read()+"\\");
         _outputFileName.MakeNewFilename(_outputFileName, fileName2.Read());
         _outputFileName.MakeNewExtension(_outputFileName, "h");
         _outputFileName.AddToName(_outputFileName, "_auto");
            
         try
            {
            FileInfo outputFileInfo = new FileInfo(_outputFileName.Read());
            outputFileInfo.Delete();
            }
         catch
            {
            }

         // Open the output public file for writing.
         _outputPublicFileName.Open(autoPath.Read()+"\\");
         _outputPublicFileName.MakeNewFilename(_outputPublicFileName, fileName2.Read());
         _outputPublicFileName.MakeNewExtension(_outputPublicFileName, "h");
         _outputPublicFileName.AddToName(_outputPublicFileName, "_public_auto");
            
         try
            {
            FileInfo outputFileInfo = new FileInfo(_outputPublicFileName.Read());
            outputFileInfo.Delete();
            }
         catch
            {
            }

         // Open the debug file for writing.
         _debugFileName.Open(debugPath.Read()+"\\");
         _debugFileName.MakeNewFilename(_debugFileName, fileName2.Read());
         _debugFileName.MakeNewExtension(_debugFileName, "SmDebug");

         try
            {
            FileInfo debugFileInfo = new FileInfo(_debugFileName.Read());
            debugFileInfo.Delete();
            }
         catch
            {
            }

         // Calculate the class name using the source file name
         FileName cFileName = new FileName();
         cFileName.Open(fileName.Read());
         cFileName.StripToFile();
         cFileName.RemoveExtension(cFileName);

         _className = cFileName.Read();
         }
      #endregion

      #region Public Methods
      public PASSFAIL Build(StateMachine sm)
         {
         PASSFAIL passFail = PASSFAIL.PASS;

         _sm = sm;

         _smEntry = new State("COMMON_PROLOGUE", _sm);
         _smEntry.IsThread = true;

         _smEntryPostEvents = new State("COMMON_PROLOGUE_POST_EVENTS", _sm);
         _smEntryPostEvents.IsThread = true;

         _errorHandler = new State("_Error_handler_entry",_sm);
         _errorHandler.IsThread = true;

         if(SortStates(_sm._stateList) != PASSFAIL.PASS)
            {
            passFail = PASSFAIL.FAIL;
            }

         else if(PrepareEntryTable() != PASSFAIL.PASS)
            {
            passFail = PASSFAIL.FAIL;
            }

         else if(PrepareJumpTable() != PASSFAIL.PASS)
            {
            passFail = PASSFAIL.FAIL;
            }

         else if(GenerateCode() != PASSFAIL.PASS)
            {
            passFail = PASSFAIL.FAIL;
            }

         else if(GenerateDebug() != PASSFAIL.PASS)
            {
            passFail = PASSFAIL.FAIL;
            }

         FileName strippedInputFilename = new FileName(_fileName.Read());
         strippedInputFilename.StripToFile();

         FileName strippedOutputFilename = new FileName(_outputFileName.Read());
         strippedOutputFilename.StripToFile();

         FileName strippedOutputPublicFilename = new FileName(_outputPublicFileName.Read());
         strippedOutputPublicFilename.StripToFile();

         if(Message.ErrorCnt != 0)
            {
            passFail = PASSFAIL.FAIL;
            }

         string msg;
         string successStr = (passFail == PASSFAIL.PASS && Message.ErrorCnt == 0) ? "SUCCESS" : "FAILURE";

         if((Message.VerbositySuppressionSetting & 2) == 0)
            {
            if(Message.ErrorCnt > 0 && Message.WarningCnt > 0)
               {
               msg = string.Format("SELLEZO  " + successStr + " ( {0} Errors, {1} Warnings ) : ", Message.ErrorCnt, Message.WarningCnt);
               }
            else if(Message.ErrorCnt > 0)
               {
               msg = string.Format("SELLEZO  " + successStr + " ( {0} Errors ) : ", Message.ErrorCnt);
               }
            else if(Message.WarningCnt > 0)
               {
               msg = string.Format("SELLEZO " + successStr + " ( {0} Warnings ) : ", Message.WarningCnt);
               }
            else
               {
               msg = string.Format("SELLEZO " + successStr + " : ", _fileName.Read());
               }

            msg += (successStr == "SUCCESS") ? strippedInputFilename.Read() + " --> " + strippedOutputFilename.Read() + "," + strippedOutputPublicFilename.Read() : "'"+strippedInputFilename.Read()+"' did not compile";

            if(Message.Verbosity > 0)
               {
               if(Message.Verbosity >= 5)
                  {
                  Console.Write("   ");
                  }

               Console.WriteLine( msg );
               }
            }

         return(passFail);
         }
      public PASSFAIL SortStates(List<State> states)
         {
         _regularStates.Clear();
         _threadStates.Clear();

         // loop through all the states seperating the ordinary states from the thread states
         foreach(State state in states)
            {
            if(state.IsThread == true)
               {
               _threadStates.Add(state);
               }
            else
               {
               _regularStates.Add(state);
               }
            }

         return( PASSFAIL.PASS );
         }
      public PASSFAIL PrepareEntryTable()
         {
         _smem = StateMachineEntryMode.single;

         _ett   = EntryTableType.unassigned_entry_table;
         
         bool   entryErrorDetected_hsr_1_4_5 = false;
         bool   entryErrorDetected_hsr_2_3   = false;
         bool   entryErrorDetected_hsr_6_7   = false;

         foreach(State state in _sm._stateList)
            {
            if(state._asynchronousEvents.Count == 0 && state._isThread)
               {
               Message.OutputMessage( MessageType.Error, 300, state._name, "the thread does not have any associated events");
               return( PASSFAIL.FAIL );
               }

            if(state._asynchronousEvents.Count != 0 && !state.IsErrorHandler)
               {
               foreach(Conditional asyncEvent in state._asynchronousEvents)
                  {
                  if(asyncEvent == Conditional.lsr)
                     {
                     if(_ett != EntryTableType.standard_entry_table)
                        {
                        _ett = EntryTableType.alternate_entry_table;
                        }
                     else
                        {
                        Message.OutputMessage( MessageType.Error, 301, null, "to use LSR as an asynchronous event all HSR events must fit in the alternate entry table format");
                        return( PASSFAIL.FAIL );
                        }
                     }

                  // state machine uses HSR1, 4, or 5
                  if(asyncEvent == Conditional.hsr_1 || asyncEvent == Conditional.hsr_4 || asyncEvent == Conditional.hsr_5)
                     {
                     if(entryErrorDetected_hsr_1_4_5 == true)
                        {
                        if(_ett != EntryTableType.alternate_entry_table)
                           {
                           _ett = EntryTableType.standard_entry_table;
                           }
                        else
                           {
                           Message.OutputMessage( MessageType.Error, 301, null, "to support independent use of HSR 1, 4 and 5 the standard entry table format is required which precludes the use of LSR as an asynchronous event");
                           return( PASSFAIL.FAIL );
                           }

                        break;
                        }
                        
                     entryErrorDetected_hsr_1_4_5 = true;
                     }
                  
                  // state machine uses HSR2 or 3
                  if(asyncEvent == Conditional.hsr_2 || asyncEvent == Conditional.hsr_3)
                     {
                     if(entryErrorDetected_hsr_2_3 == true)
                        {
                        if(_ett != EntryTableType.alternate_entry_table)
                           {
                           _ett = EntryTableType.standard_entry_table;
                           }
                        else
                           {
                           Message.OutputMessage( MessageType.Error, 301, null, "to support independent use of HSR 2 and 3 the standard entry table format is required which precludes the use of LSR as an asynchronous event");
                           return( PASSFAIL.FAIL );
                           }

                        break;
                        }

                     entryErrorDetected_hsr_2_3 = true;
                     }
                  
                  // state machine uses HSR6 or 7
                  if(asyncEvent == Conditional.hsr_6 || asyncEvent == Conditional.hsr_7)
                     {
                     if(entryErrorDetected_hsr_6_7 == true)
                        {
                        if(_ett != EntryTableType.alternate_entry_table)
                           {
                           _ett = EntryTableType.standard_entry_table;
                           }
                        else
                           {
                           Message.OutputMessage( MessageType.Error, 301, null, "to support independent use of HSR 6 and 7 the standard entry table format is required which precludes the use of LSR as an asynchronous event");
                           return( PASSFAIL.FAIL );
                           }

                        break;
                        }

                     entryErrorDetected_hsr_6_7 = true;
                     }
                  }
               }
            }

         // Use standard entry table since nothing defined.
         if(_ett == EntryTableType.unassigned_entry_table)
            {
            _ett = EntryTableType.standard_entry_table;
            }

         // Fill entry table w/ invalid, to be filled in w/ states below.
         if(_sm.HasUserDefinedErrorHandler() == true)
            {
            // For entries that aren't used, fall into the user defined error handler
            for(int index = 0; index < _entryTable.Length; index++)
               {
               _entryTable[index] = _sm._userDefinedInvalidHandlerState;
               }
            }
         else
            {
            // For entries that aren't used, fall into the error handler
            for(int index = 0; index < _entryTable.Length; index++)
               {
               _entryTable[index] = _errorHandler;
               }
            }

         if(_ett == EntryTableType.standard_entry_table)
            {
            // Fill in the common prologue entries
            for(int index = 10; index < 32; index++)
               {
               _entryTable[index] = _smEntry;

               if(_smem == StateMachineEntryMode.use_flag0 && (index&0x01)==0)
                  {
                  _entryTable[index] = _smEntryPostEvents;
                  }
               }

            // update the entry table to use states that are defined by the asynchronous events
            foreach(State state in _sm._stateList)
               {
               if(!state.IsErrorHandler)
                  {
                  foreach(Conditional asyncEvent in state._asynchronousEvents)
                     {
                     if(ConditionalTest.IsHsrConditional(asyncEvent))
                        {
                        // setup all 4 combinations for state 0
                        if(asyncEvent == Conditional.hsr_1)
                           {
                           _entryTable[0] = state;
                           _entryTable[1] = state;
                           _entryTable[2] = state;
                           _entryTable[3] = state;
                           }
                        else
                           {
                           int index = (int)asyncEvent - (int)Conditional.hsr_2 + 4;
                           _entryTable[index] = state;
                           }
                        }
                     else if(asyncEvent == Conditional.lsr)
                        {
                        _entryTable[24] = state;
                        _entryTable[25] = state;
                        _entryTable[26] = state;
                        _entryTable[27] = state;
                        }
                     }
                  }
               }
            }
         else
            {
            // Fill in the common prologue entries
            for(int index = 8; index < 32; index++)
               {
               _entryTable[index] = _smEntry;

               if(_smem == StateMachineEntryMode.use_flag0 && (index&0x01)==0)
                  {
                  _entryTable[index] = _smEntryPostEvents;
                  }
               }

            // update the entry table to use states that are defined by the asynchronous events
            foreach(State state in _sm._stateList)
               {
               if(!state.IsErrorHandler)
                  {
                  foreach(Conditional asyncEvent in state._asynchronousEvents)
                     {
                     if(ConditionalTest.IsHsrConditional(asyncEvent))
                        {
                        // state 0
                        if(asyncEvent == Conditional.hsr_2 || asyncEvent == Conditional.hsr_3)
                           {
                           _entryTable[0] = state;
                           _entryTable[1] = state;
                           _entryTable[2] = state;
                           _entryTable[3] = state;
                           }

                        // state 1
                        else if(asyncEvent == Conditional.hsr_1 || asyncEvent == Conditional.hsr_4 || asyncEvent == Conditional.hsr_5)
                           {
                           _entryTable[4] = state;
                           }

                        // state 2 
                        else
                           {
                           _entryTable[5] = state;
                           }
                        }
                     else if(asyncEvent == Conditional.lsr)
                        {
                        _entryTable[6] = state;
                        _entryTable[7] = state;
                        }
                     }
                  }
               }
            }

         return( PASSFAIL.PASS );
         }
      public PASSFAIL PrepareJumpTable()
         {
         _usedConditionals.Clear();

         // check to see if all conditionals are required
         bool allowStateConditionalsToBeFiltered;

         // build up the list of transition conditions required by all states
         foreach(State state in _regularStates)
            {
            allowStateConditionalsToBeFiltered = false;
           
            // it is acceptable to filter and drop state conditionals if this is a state only dependent on asynchronous events
            if(_mode == ETpuStateMachineCompileMode.BASIC_ERROR_CHECKING)
               {
               if(state.GetEventConditionalCount(state._conditionals) == 1)
                  {
                  allowStateConditionalsToBeFiltered = true;
                  }
               }

            // add the conditionals used by the state into the used conditionals table
            foreach(Conditional conditional in state._conditionals)
               {
               if(ConditionalTest.IsEventConditional(conditional) && allowStateConditionalsToBeFiltered)
                  {
                  }
               else if(conditional == Conditional.jump_state)
                  {
                  }
               else if(conditional == Conditional.force_state)
                  {
                  }
               else if(_usedConditionals.Contains(conditional) == false)
                  {
                  _usedConditionals.Add(conditional);
                  }       
               }
            }

         // sort the list which builds the order for the conditional bits
         _usedConditionals.Sort();

         // find out how many event conditionals are used
         _usedConditionalsEventCnt = 0;

         foreach(Conditional conditional in _usedConditionals)
            {
            if(ConditionalTest.IsEventConditional(conditional))
               {
               _usedConditionalsEventCnt++;
               }
            }

         // build up entries in the jump table
         _deadCodeFixNeeded = false;
         foreach(State state in _regularStates)
            {
            List<string> curTable = new List<string>();
            _jumpTable.Add(curTable);

            if(state._conditionals.Count != 0)
               {
               if(state._conditionals.Count == 1 && (state._conditionals[0] == Conditional.jump_state || state._conditionals[0] == Conditional.force_state))
                  {
                  // Nothing to do, we'll just update the target address with the result of JUMP_STATE or FORCE_STATE
                  continue;
                  }

               int curConditionalEventCnt = state.GetEventConditionalCount(state._conditionals);

               int mask = 1;

               // setup the enable mask for this state
               for(int conditional = 0; conditional < curConditionalEventCnt; conditional++)
                  {
                  mask <<= 1;
                  }
               mask--;

               int cnt = 0;

               foreach(State dest in state._transDest)
                  {
                  // check for unknown state
                  if(dest == null || dest == _sm.GetUnknownState())
                     {
                     Message.OutputMessage( MessageType.Error, 302, state._name, "the transition table is not fully defined");
                     return(PASSFAIL.FAIL);
                     }

                  if(_smem == StateMachineEntryMode.single)
                     {
                     if(cnt != 0 && curConditionalEventCnt >= (_mode == ETpuStateMachineCompileMode.BASIC_ERROR_CHECKING ? 2 : 1) && (cnt%mask) == 0)
                        {
                        _deadCodeFixNeeded = true;
                        }
                     }

                  if(dest == _sm._invalidHandlerState)
                     {
                     curTable.Add("::_Error_handler_entry");
                     }
                  else
                     {
                     curTable.Add(dest._name);
                     }
                  
                  cnt++;
                  }
               }
            }

         _stateValues.Clear();
         _stateActiveMasks.Clear();

         int cntTable = 0;
         int regularStateIndex;

         for(regularStateIndex = 0; regularStateIndex < _regularStates.Count; regularStateIndex++)
            {
            if(_mode == ETpuStateMachineCompileMode.BASIC_ERROR_CHECKING)
               {
               _stateValues.Add(cntTable-((_regularStates[regularStateIndex].GetEventConditionalCount(_regularStates[regularStateIndex]._conditionals) > 1) ? 1 : 0));
               }
            else
               {
               _stateValues.Add(cntTable-((_regularStates[regularStateIndex].GetEventConditionalCount(_regularStates[regularStateIndex]._conditionals) > 0) ? 1 : 0));
               }

            cntTable += _jumpTable[regularStateIndex].Count;

            int activeMask = 0;

            // add the conditionals used by the state into the active mask
            foreach(Conditional conditional in _regularStates[regularStateIndex]._conditionals)
               {
               if(conditional != Conditional.jump_state && conditional != Conditional.force_state)
                  {
                  // event conditionals filtered out of the used conditionals table are skipped
                  if(_mode != ETpuStateMachineCompileMode.BASIC_ERROR_CHECKING || _regularStates[regularStateIndex].GetEventConditionalCount(_regularStates[regularStateIndex]._conditionals) != 1 || !ConditionalTest.IsEventConditional(conditional))
                     {
                     int index = _usedConditionals.FindIndex(cond => cond == conditional);
                  
                     activeMask |= (1 << index);
                     }
                  }
               }

            _stateActiveMasks.Add(activeMask);
            }

         _totalJumpTableSize = cntTable;

         // update the states after the jump table is built w/ the new state table values
         for(regularStateIndex = 0; regularStateIndex < _regularStates.Count; regularStateIndex++)
            {
            if(_regularStates[regularStateIndex]._conditionals.Count == 1)
               {
               if(_regularStates[regularStateIndex]._conditionals[0] == Conditional.jump_state || _regularStates[regularStateIndex]._conditionals[0] == Conditional.force_state)
                  {
                  // These states come from outside of the dispatch table, so update the state to what it would look like
                  _stateValues[regularStateIndex] = cntTable++;
                  }
               }
            }

         return(PASSFAIL.PASS);
         }
      bool IsConditionalUsedByAllStates(int index)
         {
         int mask = 1 << index;

         for(int i = 0; i < _regularStates.Count; i++)
            {
            if( (_stateActiveMasks[i] & mask) == 0)
               {
               return(false);
               }
            }

         return(true);
         }
      public PASSFAIL GenerateCode()
         {
         // Delete the output file if it already exists.
         FileInfo fileInfo1 = new FileInfo(_outputPublicFileName.Read());
         fileInfo1.Delete();

         // Open a StreamWriter to write output to it.
         StreamWriter streamWriter1 = fileInfo1.AppendText();

         // Write the output file.
         try
            {
            streamWriter1.WriteLine("// This file is automatically generated by BELREZA Inc.'s State Machine Compiler");
            streamWriter1.WriteLine("// It provides needed information for the compiler");
            streamWriter1.WriteLine("//    !!!   DO NOT EDIT THIS FILE   !!!");
            streamWriter1.WriteLine("// (c) BELREZA, Inc. 2014");
            streamWriter1.WriteLine("");
            streamWriter1.WriteLine("#ifndef __" + _className + "_public_auto_h");
            streamWriter1.WriteLine("#define __" + _className + "_public_auto_h");
            streamWriter1.WriteLine("");
            streamWriter1.WriteLine("// public interfaces for accessing " + _className + " state machine state flags");
            streamWriter1.WriteLine("");
            streamWriter1.WriteLine("#define " + _className + "_SET_STATE_FLAG(cpba_u24ptr, stateFlag) \\");
            streamWriter1.WriteLine("(*((unsigned int24*)(((unsigned int24)cpba_u24ptr)+5)) |= " + _className + "_ ## stateFlag ## _ACTIVE_BIT )");
            streamWriter1.WriteLine("");
            streamWriter1.WriteLine("#define " + _className + "_CLEAR_STATE_FLAG(cpba_u24ptr, stateFlag) \\");
            streamWriter1.WriteLine("(*((unsigned int24*)(((unsigned int24)cpba_u24ptr)+5)) &= ~( " + _className + "_ ## stateFlag ## _ACTIVE_BIT ) )");
            streamWriter1.WriteLine("");
            streamWriter1.WriteLine("#define " + _className + "_IS_STATE_FLAG(cpba_u24ptr, stateFlag) \\");
            streamWriter1.WriteLine("(*((unsigned int24*)(((unsigned int24)cpba_u24ptr)+5)) & " + _className + "_ ## stateFlag ## _ACTIVE_BIT )");
            streamWriter1.WriteLine("");
            streamWriter1.WriteLine("// State & state active mask enumerations");
            streamWriter1.WriteLine("");
            streamWriter1.WriteLine("enum " + _className + "_STATES");
            streamWriter1.WriteLine("{");
            streamWriter1.WriteLine("    " + _className + "_STATES_enum_placeholder = 0,");

            // add the states to the state enumeration
            for(int cntState = 0; cntState < _regularStates.Count; cntState++)
               {
               streamWriter1.WriteLine("    " + _className + "_" + _regularStates[cntState]._name + "_STATE = {0},", (_stateValues[cntState] >= 0) ? _stateValues[cntState] : _stateValues[cntState] + 256);
               }

            streamWriter1.WriteLine("};");
            streamWriter1.WriteLine("enum " + _className + "_MASKS");
            streamWriter1.WriteLine("{");
            streamWriter1.WriteLine("    " + _className + "_MASKS_enum_placeholder = 0,");

            // add the states to the state enumeration
            for(int cntState = 0; cntState < _regularStates.Count; cntState++)
               {
               streamWriter1.WriteLine("    " + _className + "_" + _regularStates[cntState]._name + "_MASK = {0},", _stateActiveMasks[cntState]);
               }

            streamWriter1.WriteLine("};");
            streamWriter1.WriteLine("");

            streamWriter1.WriteLine("enum " + _className + "_ACTIVE_BITS");
            streamWriter1.WriteLine("{");
            streamWriter1.WriteLine("    " + _className + "_ACTIVE_BITS_enum_placeholder = 0,");

            // add the actives to the state enumeration
            for(int cndBitCnt = 0; cndBitCnt < _usedConditionals.Count; cndBitCnt++)
               {
               streamWriter1.WriteLine("    " + _className + "_" + _sm.GetNameFromConditional(_usedConditionals[cndBitCnt]) + "_ACTIVE_BIT" + " = 1<<{0}," , cndBitCnt);
               }

            streamWriter1.WriteLine("};");
            streamWriter1.WriteLine("");

            if(_smem == StateMachineEntryMode.use_flag0)
               {
               streamWriter1.WriteLine("enum " + _className + "_FLAGS");
               streamWriter1.WriteLine("{");

               int eventConditionalMask = (1 << _usedConditionalsEventCnt) - 1;

               for(int cntState = 0; cntState < _regularStates.Count; cntState++)
                  {
                  bool hasEventConditionals = ((_stateActiveMasks[cntState]&eventConditionalMask) != 0);

                  streamWriter1.WriteLine("    " + _className + "_" + _regularStates[cntState]._name + "_FLAG = {0},", (hasEventConditionals) ? 1 : 0);
                  }

               streamWriter1.WriteLine("};");
               streamWriter1.WriteLine("");
               }

            streamWriter1.WriteLine("");
            streamWriter1.WriteLine("#endif // __" + _className + "_auto_h");
            }
         catch
            {
            Message.OutputMessage( MessageType.Error, 303, null, "unknown error encountered while writing the following file: " + _outputPublicFileName.Read() );
            }
         
         streamWriter1.Close();

         // Delete the output file if it already exists.
         FileInfo fileInfo2 = new FileInfo(_outputFileName.Read());
         fileInfo2.Delete();

         // Open a StreamWriter to write output to it.
         StreamWriter streamWriter2 = fileInfo2.AppendText();

         // Write the output file.
         _sdm = StateDataMode.standard_24bit;
         try
            {
            streamWriter2.WriteLine("// This file is automatically generated by BELREZA Inc.'s State Machine Compiler");
            streamWriter2.WriteLine("// It provides needed information for the compiler");
            streamWriter2.WriteLine("//    !!!   DO NOT EDIT THIS FILE   !!!");
            streamWriter2.WriteLine("// (c) BELREZA, Inc. 2014");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#ifndef __" + _className + "_auto_h");
            streamWriter2.WriteLine("#define __" + _className + "_auto_h");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("// include enumerations and macros that can be exposed to other functions");
            streamWriter2.WriteLine("#include \"" + _className  + "_public_auto.h\"");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("// State control API macros");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define FORCE_STATE(state) \\");
            streamWriter2.WriteLine("{ \\");
            streamWriter2.WriteLine("_stateData._state = " + _className + "_ ## state ## _STATE; \\");
            streamWriter2.WriteLine("_stateData._enableMask = " + _className + "_ ## state ## _MASK; \\");

            if(_smem == StateMachineEntryMode.use_flag0)
               {
               streamWriter2.WriteLine("channel.FLAG0 = " + _className + "_ ## state ## _FLAG; \\");
               }

            streamWriter2.WriteLine("}");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define JUMP_STATE(state) \\");
            streamWriter2.WriteLine("state()");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define IS_STATE(state) \\");
            streamWriter2.WriteLine("(_stateData._state == " + _className + "_ ## state ## _STATE)");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define GET_STATE(state) \\");
            streamWriter2.WriteLine("(" + _className + "_ ## state ## _STATE)");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define SET_STATE_FLAG(stateFlag) \\");
            streamWriter2.WriteLine("(_stateData._stateBits._allStateBits |= " + _className + "_ ## stateFlag ## _ACTIVE_BIT )");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define CLEAR_STATE_FLAG(stateFlag) \\");
            streamWriter2.WriteLine("(_stateData._stateBits._allStateBits &= ~( " + _className + "_ ## stateFlag ## _ACTIVE_BIT ) )");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define IS_STATE_FLAG(stateFlag) \\");
            streamWriter2.WriteLine("(_stateData._stateBits._allStateBits & " + _className + "_ ## stateFlag ## _ACTIVE_BIT )");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("// State prologue/epilogue macros");
            streamWriter2.WriteLine("");

            int cntState;
            for(cntState = 0; cntState < _regularStates.Count; cntState++)
               {
               streamWriter2.WriteLine("#define " + _className + "__" + _regularStates[cntState]._name + "__BEGIN_STATE \\");

               if(_regularStates[cntState]._asynchronousEvents.Count > 0)
                  {
                  streamWriter2.WriteLine("_eTPU_thread " + _className + "::" + _regularStates[cntState]._name + "_thread(" + (_sm._globalMatchEnable ? "_eTPU_matches_enabled" : "_eTPU_matches_disabled") + ") { " + _regularStates[cntState]._name + "(); } \\");
                  streamWriter2.WriteLine("_eTPU_fragment " + _className + "::" + _regularStates[cntState]._name + "() \\");
                  }
               else
                  {
                  streamWriter2.WriteLine("_eTPU_fragment " + _className + "::" + _regularStates[cntState]._name + "() \\");
                  }

               streamWriter2.WriteLine("{ FORCE_STATE(" + _regularStates[cntState]._name + ");");

               streamWriter2.WriteLine("#define " + _className + "__" + _regularStates[cntState]._name + "__END_STATE \\");
               if(_regularStates[cntState]._conditionals.Count == 1 && _regularStates[cntState]._conditionals[0] == Conditional.jump_state)
                  {
                  streamWriter2.WriteLine("JUMP_STATE(" + _regularStates[cntState]._transDest[0]._name + "); }");
                  }
               else if(_regularStates[cntState]._conditionals.Count == 1 && _regularStates[cntState]._conditionals[0] == Conditional.force_state)
                  {
                  streamWriter2.WriteLine("FORCE_STATE(" + _regularStates[cntState]._transDest[0]._name + "); }");
                  }
               else
                  {
                  streamWriter2.WriteLine("}");
                  }

               streamWriter2.WriteLine("");
               }

            int cntThread;
            for(cntThread = 0; cntThread < _threadStates.Count; cntThread++)
               {
               streamWriter2.WriteLine("#define " + _className + "__" + _threadStates[cntThread]._name + "__BEGIN_" + (_threadStates[cntThread].IsErrorHandler ? "ERROR_" : "") + "THREAD \\");
               streamWriter2.WriteLine("_eTPU_thread " + _className + "::" + _threadStates[cntThread]._name + "(" + (_threadStates[cntThread]._matchEnable ? "_eTPU_matches_enabled" : "_eTPU_matches_disabled") + ")");

               streamWriter2.WriteLine("#define " + _className + "__" + _threadStates[cntThread]._name + "__END_" + (_threadStates[cntThread].IsErrorHandler ? "ERROR_" : "") + "THREAD");
               streamWriter2.WriteLine("");
               }

            streamWriter2.WriteLine("// class data & declarations to support state machine");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define " + _className + "_STATE_DECLARATION \\");

            int cntUsedCndBits;
            if(_sdm == StateDataMode.standard_24bit)
               {
               streamWriter2.WriteLine("struct _" + _className + "_state { \\");
               streamWriter2.WriteLine("    enum " + _className + "_STATES _state; \\");
               streamWriter2.WriteLine("    unsigned int24 _enableMask; \\");
               streamWriter2.WriteLine("    union _" + _className + "_bits { \\");
               streamWriter2.WriteLine("        unsigned int24 _allStateBits; \\");
               streamWriter2.WriteLine("        struct { \\");

               for(cntUsedCndBits = 0; cntUsedCndBits < _usedConditionals.Count; cntUsedCndBits++)
                  {
                  if(ConditionalTest.IsStateConditional(_usedConditionals[cntUsedCndBits]) == false)
                     {
                     streamWriter2.WriteLine("            unsigned int24 placeholder_" + _sm.GetNameFromConditional(_usedConditionals[cntUsedCndBits]) + " : 1; \\");
                     }
                  else
                     {
                     streamWriter2.WriteLine("            unsigned int24 " + _sm.GetNameFromConditional(_usedConditionals[cntUsedCndBits]) + " : 1; \\");
                     }
                  }
               
               streamWriter2.WriteLine("            unsigned int24 : {0};  \\", 24-_usedConditionals.Count);
               streamWriter2.WriteLine("        } _stateBitAccess; \\");
               streamWriter2.WriteLine("    } _stateBits; \\");
               streamWriter2.WriteLine("} _stateData; \\");
               }
            else if(_sdm == StateDataMode.small_8bit)
               {
               streamWriter2.WriteLine("struct _" + _className + "_state { \\");
               streamWriter2.WriteLine("    unsigned int8 _enableMask; \\");
               streamWriter2.WriteLine("    unsigned int8 _unused; \\");
               streamWriter2.WriteLine("    union _" + _className + "_bits { \\");
               streamWriter2.WriteLine("        unsigned int8 _allStateBits; \\");
               streamWriter2.WriteLine("        struct { \\");

               for(cntUsedCndBits = 0; cntUsedCndBits < _usedConditionals.Count; cntUsedCndBits++)
                  {
                  if(ConditionalTest.IsStateConditional(_usedConditionals[cntUsedCndBits]) == false)
                     {
                     streamWriter2.WriteLine("            unsigned int8 placeholder_" + _sm.GetNameFromConditional(_usedConditionals[cntUsedCndBits]) + " : 1; \\");
                     }
                  else
                     {
                     streamWriter2.WriteLine("            unsigned int8 " + _sm.GetNameFromConditional(_usedConditionals[cntUsedCndBits]) + " : 1; \\");
                     }
                  }
               
               streamWriter2.WriteLine("            unsigned int8 : {0};  \\", 8-_usedConditionals.Count);
               streamWriter2.WriteLine("        } _stateBitAccess; \\");
               streamWriter2.WriteLine("    } _stateBits; \\");
               streamWriter2.WriteLine("    enum " + _className + "_STATES _state; \\");
               streamWriter2.WriteLine("} _stateData; \\");
               }

            // setup the state prototypes based on the name
            for(cntState = 0; cntState < _regularStates.Count; cntState++)
               {
               if(_regularStates[cntState]._asynchronousEvents.Count > 0)
                  {
                  streamWriter2.WriteLine("_eTPU_thread " + _regularStates[cntState]._name + "_thread(" + (_sm._globalMatchEnable ? "_eTPU_matches_enabled" : "_eTPU_matches_disabled") + "); \\");
                  }
               streamWriter2.WriteLine("_eTPU_fragment " + _regularStates[cntState]._name + "(); \\");
               }

            // setup the state prototypes based on the name
            for(cntThread = 0; cntThread < _threadStates.Count; cntThread++)
               {
               streamWriter2.WriteLine("_eTPU_thread " + _threadStates[cntThread]._name + "(" + (_threadStates[cntThread]._matchEnable ? "_eTPU_matches_enabled" : "_eTPU_matches_disabled") + "); \\");
               }

            streamWriter2.WriteLine("_eTPU_thread COMMON_PROLOGUE(" + (_sm._globalMatchEnable ? "_eTPU_matches_enabled" : "_eTPU_matches_disabled") + ", _eTPU_preload_low); \\");

            if(_smem == StateMachineEntryMode.use_flag0)
               {
               streamWriter2.WriteLine("_eTPU_thread COMMON_PROLOGUE_POST_EVENTS(" + (_sm._globalMatchEnable ? "_eTPU_matches_enabled" : "_eTPU_matches_disabled") + ", _eTPU_preload_low); \\");
               streamWriter2.WriteLine("_eTPU_fragment COMMON_PROLOGUE_END(); \\");
               }

            streamWriter2.WriteLine("_eTPU_entry_table " + _className + ";");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("// common prologue code for the state machine");
            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define " + _className + "_COMMON_PROLOGUE_CODE1 \\");

            if(_smem == StateMachineEntryMode.use_flag0)
               {
               streamWriter2.WriteLine("_eTPU_thread " + _className + "::COMMON_PROLOGUE_POST_EVENTS(" + (_sm._globalMatchEnable ? "_eTPU_matches_enabled" : "_eTPU_matches_disabled") + ", _eTPU_preload_low) \\");
               streamWriter2.WriteLine("{ \\");
               streamWriter2.WriteLine("#asm \\");
               streamWriter2.WriteLine("    alu a = #1. \\");
               streamWriter2.WriteLine("#endasm \\");
               streamWriter2.WriteLine("    COMMON_PROLOGUE_END(); \\");
               streamWriter2.WriteLine("} \\");
               }

            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#define " + _className + "_COMMON_PROLOGUE_CODE2 \\");
            streamWriter2.WriteLine("_eTPU_thread " + _className + "::COMMON_PROLOGUE(" + (_sm._globalMatchEnable ? "_eTPU_matches_enabled" : "_eTPU_matches_disabled") + ", _eTPU_preload_low) \\");
            streamWriter2.WriteLine("{ \\");
            streamWriter2.WriteLine("#asm \\");
            streamWriter2.WriteLine("    alu a = #1. \\");

            if(_mode != ETpuStateMachineCompileMode.BASIC_ERROR_CHECKING)
               {
               // On IDLE TDLs, the STATE is equal to the current TOR value. While the function is running, however, the TOR value 
               // puts you into the next state. After a new event, the STATE for one instance of the function will be DIFFERENT from the current TOR value.
               // Only the TDLs have this property; HSR and LSR enter with the thread's state = TOR - 1.
               if(_sdm == StateDataMode.standard_24bit)
                  {
                  streamWriter2.WriteLine("    alu sr = p_31_24. \\");
                  }
               else if(_sdm == StateDataMode.small_8bit)
                  {
                  streamWriter2.WriteLine("    alu sr = p_7_0. \\");
                  }
               }

            bool   nonEventCndErrorCheckAdded = false;

            // enter a new conditional state
            for(int cndBitCnt = 0; cndBitCnt < _usedConditionals.Count; cndBitCnt++)
               {
               // insert error checking for state mismatch
               if(nonEventCndErrorCheckAdded == false && ConditionalTest.IsEventConditional(_usedConditionals[cndBitCnt]) == false)
                  {
                  nonEventCndErrorCheckAdded = true;

                  if(_mode != ETpuStateMachineCompileMode.BASIC_ERROR_CHECKING)
                     {
                     // On IDLE TDLs, the STATE is equal to the current TOR value. While the function is running, however, the TOR value 
                     // puts you into the next state. After a new event, the STATE for one instance of the function will be DIFFERENT from the current TOR value.
                     // Only the TDLs have this property; HSR and LSR enter with the thread's state = TOR - 1.
                     if(_sdm == StateDataMode.standard_24bit)
                        {
                        streamWriter2.WriteLine("    alu nil = p_31_24 - sr, ccs. \\");
                        }
                     else if(_sdm == StateDataMode.small_8bit)
                        {
                        streamWriter2.WriteLine("    alu nil = p_7_0 - sr, ccs. \\");
                        }
                     
                     if(_sm.HasUserDefinedErrorHandler() == true)
                        {
                        streamWriter2.WriteLine("    seq if Z == 1 then goto " + _sm._userDefinedInvalidHandlerState._name + ", flush. \\");
                        }
                     else
                        {
                        streamWriter2.WriteLine("    seq if Z == 1 then goto ::_Error_handler_entry, flush. \\");
                        }
                     }

                  if(_smem == StateMachineEntryMode.use_flag0)
                     {
                     streamWriter2.WriteLine("    alu a = a - #1. \\");
                     streamWriter2.WriteLine("#endasm \\");
                     streamWriter2.WriteLine("    COMMON_PROLOGUE_END(); \\");
                     streamWriter2.WriteLine("} \\");
                     streamWriter2.WriteLine("_eTPU_fragment " + _className + "::COMMON_PROLOGUE_END() \\");
                     streamWriter2.WriteLine("{ \\");
                     streamWriter2.WriteLine("#asm \\");
                     }
                  else if(_deadCodeFixNeeded == true)
                     {
                     // fixup dead code execution path
                     if(_sdm == StateDataMode.standard_24bit)
                        {
                        streamWriter2.WriteLine("    alu nil = p & {0}, ccs. \\", (1 << _usedConditionalsEventCnt) - 1);
                        }
                     else if(_sdm == StateDataMode.small_8bit)
                        {
                        streamWriter2.WriteLine("    alu nil = p_31_24 & {0}, ccs. \\", (1 << _usedConditionalsEventCnt) - 1);
                        }

                     streamWriter2.WriteLine("    alu_if z == 0 then a = a - 1, ccs. \\");
                     }
                     }

               if(IsConditionalUsedByAllStates(cndBitCnt) == false)
                  {
                  if(_sdm == StateDataMode.standard_24bit)
                     {
                     streamWriter2.WriteLine("    alu nil = excb p[" + cndBitCnt + "]. \\" );
                     streamWriter2.WriteLine("    seq if C == 0 then goto L_cond_" + cndBitCnt + "_end, flush. \\");
                     }
                  else if(_sdm == StateDataMode.small_8bit)
                     {
                     streamWriter2.WriteLine("    seq if p_" + (24 + cndBitCnt) + " == 0 then goto L_cond_" + cndBitCnt + "_end, flush. \\");
                     }
                  }

               if(ConditionalTest.IsEventConditional(_usedConditionals[cndBitCnt]) || ConditionalTest.IsFmConditional(_usedConditionals[cndBitCnt]))
                  {
                  // get the event conditional name for use with the flag statement
                  string  eventName = "none";

                  switch(_usedConditionals[cndBitCnt])
                     {
                     case Conditional.tdl_a:
                        eventName = "tdla";
                        break;
                     case Conditional.tdl_b:
                        eventName = "tdlb";
                        break;
                     case Conditional.mrl_a:
                        eventName = "mrla";
                        break;
                     case Conditional.mrl_b:
                        eventName = "mrlb";
                        break;
                     case Conditional.lsr:
                        eventName = "lsr";
                        break;
                     case Conditional.fm_0:
                        eventName = "fm0";
                        break;
                     case Conditional.fm_1:
                        eventName = "fm1";
                        break;
                     }
                  
                  streamWriter2.WriteLine("    seq if " + eventName + " == 0 then goto L_cond_" + cndBitCnt + "_false, flush. \\" );

                  if(_sdm == StateDataMode.standard_24bit)
                     {
                     streamWriter2.WriteLine("    alu p_31_24 = p_31_24 + a. \\" );
                     }
                  else if(_sdm == StateDataMode.small_8bit)
                     {
                     streamWriter2.WriteLine("    alu p_7_0 = p_7_0 + a. \\" );
                     }
                  }
               else
                  {
                  if(_sdm == StateDataMode.standard_24bit)
                     {
                     streamWriter2.WriteLine("    alu nil = excb diob[" + cndBitCnt + "]. \\" );
                     // use an inverted value here to keep everything in a single path for all indexes
                     streamWriter2.WriteLine("    alu_if C == 1 then p_31_24 = p_31_24 + a. \\"); 
                     }
                  else if(_sdm == StateDataMode.small_8bit)
                     {
                     streamWriter2.WriteLine("    alu nil = excb p[" + (cndBitCnt+8) + "]. \\" );
                     streamWriter2.WriteLine("    alu_if C == 1 then p_7_0 = p_7_0 + a. \\");
                     }
                  }

               streamWriter2.WriteLine("L_cond_" + cndBitCnt + "_false: \\" );

               // shift a to next bit
               if(cndBitCnt < _usedConditionals.Count-1)
                  {
                  streamWriter2.WriteLine("    alu a =<< a + #0. \\" );
                  }
               
               streamWriter2.WriteLine("L_cond_" + cndBitCnt + "_end: \\" );
               }

            // insert error checking for state mismatch
            if(nonEventCndErrorCheckAdded == false)
               {
               if(_mode != ETpuStateMachineCompileMode.BASIC_ERROR_CHECKING)
                  {
                  // On IDLE TDLs, the STATE is equal to the current TOR value. While the function is running, however, the TOR value 
                  // puts you into the next state. After a new event, the STATE for one instance of the function will be DIFFERENT from the current TOR value.
                  // Only the TDLs have this property; HSR and LSR enter with the thread's state = TOR - 1.
                  if(_sdm == StateDataMode.standard_24bit)
                     {
                     streamWriter2.WriteLine("    alu nil = p_31_24 - sr, ccs. \\");
                     }
                  else if(_sdm == StateDataMode.small_8bit)
                     {
                     streamWriter2.WriteLine("    alu nil = p_7_0 - sr, ccs. \\");
                     }

                  if(_sm.HasUserDefinedErrorHandler() == true)
                     {
                     streamWriter2.WriteLine("    seq if Z == 1 then goto " + _sm._userDefinedInvalidHandlerState._name + ", flush. \\");
                     }
                  else
                     {
                     streamWriter2.WriteLine("    seq if Z == 1 then goto ::_Error_handler_entry, flush. \\");
                     }
                  }
               }

            if(_sdm == StateDataMode.small_8bit)
               {
               streamWriter2.WriteLine("    alu p_31_24 = p_7_0. \\");
               }

            if(_totalJumpTableSize == 0)
               {
               streamWriter2.WriteLine("    seq end. \\");
               }
            else
               {
               string  jumpTableInitializer = "#pragma dispatch_list_start ";

               for(int cntJmpTableIndex = 0; cntJmpTableIndex < _totalJumpTableSize-1; cntJmpTableIndex++)
                  {
                  jumpTableInitializer += string.Format("d{0},", cntJmpTableIndex);
                  }
               jumpTableInitializer += string.Format("d{0}", _totalJumpTableSize-1);

               streamWriter2.WriteLine(jumpTableInitializer + " \\" );
               streamWriter2.WriteLine("    seq dispatch_goto, flush. \\" );

               // emit all the dispatch vectors in this jump table
               int cnt = 0;
               foreach(List<string> table in _jumpTable)
                  {
                  foreach(string vector in table)
                     {
                     streamWriter2.WriteLine("    d{0}:  seq goto {1}, flush. \\", cnt++, vector);
                     }
                  }

               streamWriter2.WriteLine("#pragma dispatch_list_end \\");
               }

            streamWriter2.WriteLine("#endasm \\");
            streamWriter2.WriteLine("}");

            if(_ett == EntryTableType.standard_entry_table)
               {
               streamWriter2.WriteLine("");
               streamWriter2.WriteLine("#define " + _className + "_COMMON_PROLOGUE_ENTRY \\");
               streamWriter2.WriteLine("DEFINE_ENTRY_TABLE(" + _className + ", " + _className + ", standard, " + ((_sm._etpdSetting == StateMachine.ETPDSetting.Input) ? "inputpin" : "outputpin") + ", " + ((_sm._funcNumSetting == 32) ? "autocfsr" : _sm._funcNumSetting.ToString()) + ") \\");
               streamWriter2.WriteLine("{ \\");

               for(int index = 0; index < 32; index++)
                  {
                  if(_entryTable[index].IsThread)
                     {
                     streamWriter2.WriteLine(_stdEntryTable[index] + ", \\", _entryTable[index]._name );
                     }
                  else
                     {
                     streamWriter2.WriteLine(_stdEntryTable[index] + ", \\", _entryTable[index]._name + "_thread" );
                     }
                  }

               streamWriter2.WriteLine("};");
               }
            else
               {

               streamWriter2.WriteLine("");
               streamWriter2.WriteLine("#define " + _className + "_COMMON_PROLOGUE_ENTRY \\");
               streamWriter2.WriteLine("DEFINE_ENTRY_TABLE(" + _className + ", " + _className + ", alternate, " + ((_sm._etpdSetting == StateMachine.ETPDSetting.Input) ? "inputpin" : "outputpin") + ", " + ((_sm._funcNumSetting == 32) ? "autocfsr" : _sm._funcNumSetting.ToString()) + ") \\");
               streamWriter2.WriteLine("{ \\");

               for(int index = 0; index < 32; index++)
                  {
                  if(_entryTable[index].IsThread)
                     {
                     streamWriter2.WriteLine(_altEntryTable[index] + ", \\", _entryTable[index]._name );
                     }
                  else
                     {
                     streamWriter2.WriteLine(_altEntryTable[index] + ", \\", _entryTable[index]._name + "_thread" );
                     }
                  }

               streamWriter2.WriteLine("};");
               }

            streamWriter2.WriteLine("");
            streamWriter2.WriteLine("#endif // __" + _className + "_auto_h");
            }
         catch
            {
            Message.OutputMessage( MessageType.Error, 303, null, "unknown error encountered while writing the following file: " + _outputFileName.Read() );
            }

         streamWriter2.Close();

         return(PASSFAIL.PASS);
         }
      public PASSFAIL  GenerateDebug()
         {
         // Delete the output file if it already exists.
         FileInfo fileInfo = new FileInfo(_debugFileName.Read());
         try
            {
            fileInfo.Delete();
            }
         catch(System.Exception x)
            {
            Message.OutputMessage( MessageType.Error, 202, null, "unable to delete old debug file and create new one : " + x.Message);
            }

         FileName tmpSrcFileName = new FileName(_fileName.Read());

         // Create the relative path rooted in the debug file from the source input file
         tmpSrcFileName.MakeAbsolutePath();
         tmpSrcFileName.MakeRelativePath(_debugFileName, tmpSrcFileName);

         // Write the output file.
         StreamWriter streamWriter = new StreamWriter(fileInfo.FullName);
         streamWriter.WriteLine("{0}",tmpSrcFileName.Read());
         
         foreach(State state in _sm._stateList)
            {
            if(state._name != null)
               {
               streamWriter.WriteLine("{0},{1}", _className, state._name);
               }
            }

         streamWriter.Close();

         return(PASSFAIL.PASS);
         }
      #endregion
      }
   }
