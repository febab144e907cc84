namespace Mc33816Asm
{
    /// <summary>
    /// This is a myasm variant of a C++ define:
    /// 
    ///     $define replaceStr=useStr
    /// </summary>
    class OneDefine
    {
        // replaceStr is replaced by useStr
        private string _replaceStr;
        /// <summary>
        /// Text that replaces every use of _replaceStr.
        /// </summary>
        private string _useStr;

        // This record where define was written
        private FileName _fileName;
        private int _lineNum;

        public string Replace
        {
            get
            {
                return _replaceStr;
            }
        }

        public string Use
        {
            get
            {
                return _useStr;
            }
        }

        public FileName FileName
        {
            get
            {
                return _fileName;
            }
        }

        public int LineNum
        {
            get
            {
                return _lineNum;
            }
        }

        public OneDefine(string replaceStr, string useStr, FileName fileName, int lineNum)
        {
            _replaceStr = replaceStr;
            _useStr = useStr;
            // Copied for the same reason as in OneDataBank: the define keeps its own file name.
            _fileName = new FileName(fileName.Read());
            _lineNum = lineNum;
        }
    }
}
