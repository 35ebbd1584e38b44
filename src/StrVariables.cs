namespace soldier
{
    /// <summary>Variable address structure for Events</summary>
    public struct StrVariables
    {
        /// <summary>Indicate if the variable is an Event variable</summary>
        public eventBanks bank;
        /// <summary>Variable address (depending on this.bank)</summary>
        public long address;

        /// <summary>Event variable affection</summary>
        /// <param name="pValue">Value to put in the Event</param>
        public StrVariables(long pValue)
        {
            // A bare value gets bank NONE and keeps the value in address.
            this.bank = eventBanks.NONE;
            this.address = pValue;
        }
        /// <summary>Event variable or an instant value</summary>
        /// <param name="pBank">Variable type (or not)</param>
        /// <param name="pAddress">Variable address if there's one</param>
        public StrVariables(eventBanks pBank, long pAddress)
        {
            this.bank = pBank;
            this.address = pAddress;
        }

        #region Operators

        /// <summary>
        /// Equal only when both bank and address match. A bank NONE value and a bank variable with
        /// the same number are different.
        /// </summary>
        public static bool operator ==(StrVariables c1, StrVariables c2)
        {
            return (c1.address == c2.address && c1.bank == c2.bank) ? true : false;
        }
        public static bool operator !=(StrVariables c1, StrVariables c2)
        {
            return (c1.address == c2.address && c1.bank == c2.bank) ? false : true;
        }
        public override bool Equals(object obj)
        {
            // If parameter cannot be cast to the StrVariable type , return false.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            // Routes through == so that Equals and the operator always agree.
            return this == ((StrVariables)obj);
        }
        public override int GetHashCode()
        {
            // Uses the default ValueType hash, computed from the field values.
            return base.GetHashCode();
        }
        
        #endregion
    }
}
