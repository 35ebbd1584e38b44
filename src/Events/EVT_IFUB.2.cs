namespace soldier.Events
{
    public class EVT_IFUB : FF7EventIF
    {
        public delegate string DataToStringFunc(EVT_IFUB pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_IFUB pEvent) =>
        {
            return pEvent.DataToString("If-ub( [P1] ) Then",
                pEvent.DecodeParamValue(pEvent.FirstValue, zlen.Z_BYTE),
                pEvent.DecodeParamValue(pEvent.SecondValue, zlen.Z_BYTE));
        };

        /// <summary>
        /// Six bytes in the shared FF7EventIF layout. Every call here passes Z_BYTE, so decode,
        /// encode, checks and text all treat both compared values as one byte wide.
        /// </summary>
        public EVT_IFUB()
            : base(eventOpCodes.EVT_IFUB, 6)
        { }

        internal override void DecodeData()
        {
            DecodeData(zlen.Z_BYTE);
        }

        internal override void EncodeData()
        {
            EncodeData(zlen.Z_BYTE);
        }

        internal void checkProperties()
        {
            CheckProperties(zlen.Z_BYTE);
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
