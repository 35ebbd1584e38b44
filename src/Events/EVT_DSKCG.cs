/*
 * Stores a disc-change request as a 2-byte record: the opcode followed by a single disc ID byte,
 * kept in Params under "DiskID". DecodeData and EncodeData convert between those bytes and the
 * dictionary.
 */
namespace soldier.Events
{
    public class EVT_DSKCG : FF7EventObject
    {
        public EVT_DSKCG()
        {
            OpCode = eventOpCodes.EVT_DSKCG;
            Size = 0x2;

            _properties.Add("DiskID");
        }

        public byte DiskID
        {
            get { return (byte)Params["DiskID"]; }
            set { Params["DiskID"] = value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            // Uses the indexer rather than Add, so the entry would simply be overwritten if the
            // key were already present.
            Params["DiskID"] = (long)Data[1];
        }

        internal override void EncodeData()
        {
            // Initialize the buffer in which to store event data
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            Data[1] = (byte)Params["DiskID"];
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
}
