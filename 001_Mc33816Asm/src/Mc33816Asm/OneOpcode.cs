/*
 * Records one assembled line of bytecode: the source file, line number and text it came from, the
 * opcode value, its operand fields, and the data needed to patch a label reference. Label name,
 * field index, offset and bit width are set together through SetLabel. The fixup flags, smart jump
 * settings and label distance stay writable after construction. SetVerifyOpcode stores a verify
 * value and bumps a count shared by every instance.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace Mc33816Asm
{
    /// <summary>
    /// holds all the information about one bytecode opcode
    /// </summary>
    public class OneOpcode
    {
        private int _opcode;
        public int Opcode
        {
            get
            {
                return _opcode;
            }
            set
            {
                _opcode = value;
            }
        }
        private FileName _fileName;
        public FileName FileName
        {
            get
            {
                return _fileName;
            }
        }
        private int _lineNum;
        public int LineNum
        {
            get
            {   
                return _lineNum;
            }
        }
        private string _text;
        public string Text
        {
            get
            {
                return _text;
            }
        }
        private string _labelStr;
        public string Label
        {
            get
            {
                return _labelStr;
            }
        }
        /// <summary>
        /// The label fields start at -1 to mean no label has been set.
        /// </summary>
        private int _labelFieldIndex = -1;
        public int LabelFieldIndex
        {
            get
            {
                return _labelFieldIndex;
            }
        }
        private int _labelOffset = -1;
        public int LabelOffset
        {
            get
            {
                return _labelOffset;
            }
        }

        private int _labelNumBits = -1;
        public int LabelNumBits
        {
            get
            {
                return _labelNumBits;
            }
        }

        private int _labelDistance = -1;
        public int LabelDistance
        {
            get
            {
                return _labelDistance;
            }
            set
            {
                _labelDistance = value;
            }
        }

        /// <summary>
        /// Static, so it counts SetVerifyOpcode calls across every OneOpcode. This class only ever
        /// increments it.
        /// </summary>
        private static int _verifyOpcodeCnt = 0;
        public static int VerifyOpcodeCnt
        {
            get
            {
                return _verifyOpcodeCnt;
            }
        }

        private int _verifyOpcodeVal = -1;
        public int VerifyOpcodeVal
        {
            get
            {
                return _verifyOpcodeVal;
            }
        }

        private int _verifyErrorVal = -1;
        public int VerifyErrorVal
        {
            get
            {
                return _verifyErrorVal;
            }
        }

        private bool _labelFixupPending = false;
        public bool LabelFixupPending
        {
            get
            {
                return _labelFixupPending;
            }
            set
            {
                _labelFixupPending = value;
            }
        }

        /// <summary>
        /// Starts as INVALID and is public, so any holder of the opcode can set the fixup kind
        /// directly.
        /// </summary>
        public FixupType _fixupType = FixupType.INVALID;

        private bool _smartJumpPlaceholder = false;
        public bool SmartJumpPlaceholder
        {
            get
            {
                return _smartJumpPlaceholder;
            }
            set
            {
                _smartJumpPlaceholder = value;
            }
        }
        /// <summary>
        /// Starts as INVALID, and SmartJumpPlaceholder starts false, until a caller sets them.
        /// </summary>
        private AshExtensionInstructions _jumpType = AshExtensionInstructions.INVALID;
        public AshExtensionInstructions SmartJumpType
        {
            get
            {
                return _jumpType;
            }
            set
            {
                _jumpType = value;
            }
        }

        private List<string> _fieldList;
        public List<string> FieldList
        {
            get
            {
                return _fieldList;
            }
            set
            {
                _fieldList = value;
            }
        }

        public OneOpcode(FileName fileName, int lineNum, string text)
        {
            // Builds a new FileName from the caller's text, so this opcode holds its own FileName
            // object rather than sharing the caller's.
            _fileName = new FileName(fileName.Read());
            _lineNum = lineNum;
            _text = text;

            // Starts empty rather than null, so entries can be added through FieldList without a
            // null check.
            _fieldList = new List<string>();
        }
        /// <summary>
        /// Has the same effect as the Opcode setter.
        /// </summary>
        public void SetOpcodeVal(int val)
        {
            _opcode = val;
        }
        /// <summary>
        /// Replaces all four -1 label defaults in one call. A later call overwrites the earlier
        /// label completely.
        /// </summary>
        public void SetLabel(string labelStr, int fieldIndex, int labelOffset, int labelNumBiits)
        {
            _labelStr = labelStr;
            _labelFieldIndex = fieldIndex;
            _labelOffset = labelOffset;             // DSP32 might need to offset itself in crazy ways
            _labelNumBits = labelNumBiits;
        }

        public void SetVerifyOpcode(int verifyOpcodeVal)
        {
            _verifyOpcodeCnt++;             // keeps track of how many opcodes are in the bytecode program
            _verifyOpcodeVal = verifyOpcodeVal;
        }
        /// <summary>
        /// Unlike SetVerifyOpcode, this leaves the shared count unchanged.
        /// </summary>
        public void SetVerifyError(int verifyErrorVal)
        {
            _verifyErrorVal = verifyErrorVal;
        }
    }
}
