namespace soldier
{
    /// <summary>
    /// Model settings read from TTX, BS and us sections. Each field is one raw byte, so values
    /// range from 0 to 255.
    /// </summary>
    public struct StrModelInfos
    {
        // structures for .ttx and .bs
        internal byte palette; //TTX00: 1th byte in section			1 to 3
        internal byte num_bones; //BS0000: 1th byte in section
        internal byte num_parts; //BS0000: 2th byte in section
        internal byte num_anims; //BS0000: 3th byte in section
        internal byte[] unk; //BS0000: 4th byte in section
        internal byte m_model_visible; //us 0000: 1th byte in section
        internal byte m_char_id; //us 0000: 3rd byte in section

        #region MMust be unsigned bytes :  0 to 255

        public bool IsModelVisible
        {
            // Only 1 reads as visible, and the setter writes only 1 or 0.
            get { return this.m_model_visible == 1; }
            set { this.m_model_visible = (byte)(value == true ? 1 : 0); }
        }
        public globalModelID GlobalModelId
        {
            // Enum casts do not validate, so an id with no globalModelID member is kept as its raw
            // number.
            get { return (globalModelID)this.m_char_id; }
            set { this.m_char_id = (byte)value; }
        }

        #endregion


    }
}
