namespace AshData
{
    /// <summary>
    /// NodePinState - a value of 0 implies low ; a value of non-0 implies high
    ///
    /// NodeChanState - The true RTL Channel Activity per node
    /// From TAPI - a value of 0 implies that node is not receiving data, a non-0 value implies that the node is receiving data
    /// From SELLEZO - a value of 0 implies that node is not receiving data, a non-0 value implies that the node is receiving data
    /// </summary>
    public class NodeState
    {
        private int nodeNum;
        private int index;
        private BrateRen.U96 brateRen;
        private uint pinNodeState;       // for non-optimistic simulations
        private uint chanNodeState;      // for optimitistic simulations

        public NodeState(int l_nodeNum)
        {
            // Channel state starts low. Pin state, index and time keep their default zero values
            // until Set is called.
            nodeNum = l_nodeNum;
            chanNodeState = 0;
        }

        /// <summary>
        /// Compares only the pin state; time, index and channel state are ignored.
        /// </summary>
        public bool IsPinStateEqual(ref NodeState n)
        {
            return (n.pinNodeState == this.pinNodeState);
        }

        public bool IsSameIndex(ref NodeState n)
        {
            return (n.index == this.index);
        }


        //////////////////////////////////////////////////
        // Debugger Read
        public BrateRen.U96 ReadTime()
        {
            return brateRen;
        }
        public uint ReadPinState()
        {
            return pinNodeState;
        }

        public void SetPinState(uint ps)
        {
            pinNodeState = ps;
        }

        public uint ReadChanState()
        {
            return chanNodeState;
        }

        public void SetChanState(uint cs)
        {
            chanNodeState = cs;
        }

        public int ReadNodeNum()
        {
            return nodeNum;
        }

        public int ReadIndex()
        {
            return index;
        }

        public void SetIndex(int i)
        {
            index = i;
        }

        /// <summary>
        /// Records one trace sample: the time, the pin state and the trace file index. The channel
        /// state is left unchanged.
        /// </summary>
        public void Set(int i, ref BrateRen.U96 t, uint s)
        {
            brateRen = t;
            pinNodeState = s;		/* Store node state. */
            index = i;				/* Store trace file index. */
        }
    }
}
