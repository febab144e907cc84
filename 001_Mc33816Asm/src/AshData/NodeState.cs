/*
 * Holds one pin node's snapshot from a list of ash states: the node number fixed at construction,
 * an index into that list, a time value, a pin level and a channel state word. Callers fill it
 * with Set or the individual setters. They then compare two snapshots with IsPinStateEqual and
 * IsSameIndex to find where a pin level changed.
 */
using System.Windows.Forms;

namespace AshData
{
    /// <summary>
    /// defines a data structure for holding one pin state.
    /// from this we can search and find which pin state
    /// changed and so on
    /// </summary>
    public class NodeState
    {
        public NodeState(int l_nodeNum)
        {
            nodeNum = l_nodeNum;
            // Channel state starts at zero. The pin state and index also start at zero by field
            // default, so two freshly built nodes compare equal on both pin level and index.
            chanNodeState = 0x0;
        }

        int nodeNum;            // pin node number 0 - 95
        int index;              // index into the File list of ash states

        /*
         * time is the absolute time
         * of a pin or channel state
         * change from the ash file.
         */
        BrateRen.U96 brateRen = new BrateRen.U96();

        /*
         * pin node state is the per
         * node level from ASH ... 
         * low, mid or high
         */
        uint pinNodeState;

        /*
         * channel node state is the per
         * node channel state, with
         * multiple bits per node
         */
        uint chanNodeState;

        public bool IsPinStateEqual(ref NodeState n)
        {
            // Compares only the pin levels. Time, index and channel state are ignored, so two
            // snapshots taken at different times with the same level count as equal.
            return (n.pinNodeState == pinNodeState);
        }

        public bool IsSameIndex(ref NodeState n)
        {
            return (n.index == index);
        }

        public BrateRen.U96 ReadTime()
        {
            // Hands back the stored time field itself rather than building a new value.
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
        /// Updates time, pin level and index together but leaves the channel state as it was.
        /// SetChanState is the only shown way to change that word.
        /// </summary>
        public void Set(int i, ref BrateRen.U96 t, uint s)
        {
            brateRen = t;
            pinNodeState = s;
            index = i;
        }
    }
}
