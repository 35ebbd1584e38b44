/*
 * Holds one event instruction of a script: its opcode, byte size, relative address, raw bytes and
 * a parameter dictionary keyed by name, plus helpers that subclasses use to turn bytes into
 * parameters and back. InitializeData copies the raw bytes in. The virtual DecodeData, DecodeFlow,
 * EncodeData, EncodeFlow and CheckProperties steps are empty or minimal here, and subclasses
 * override them to fill Params from Data and rebuild Data from Params. Static state is shared by
 * all instances: a counter hands out ids, a cache maps variables to their text, and a list
 * collects events created outside a script.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace soldier
{
    public class FF7EventObject
    {
        #region Members
        private eventOpCodes _opCode;
        private UInt16 _size;
        private UInt16 _addressRel;
        private Byte[] _data;
        private Boolean _vip;
        protected List<String> _properties;

        /// <summary>
        /// Identity that flow events use to refer to their target; it comes from the static
        /// counter, so each new object, copies included, gets the next value.
        /// </summary>
        private UInt16 _id;
        /// <summary>
        /// Shared by all instances, so the first id is 1; unless compiled as checked, the UInt16
        /// counter wraps to 0 after 65535.
        /// </summary>
        private static UInt16 _seq = 0;

        /// <summary>
        /// Ids of the flow events whose Jump points at this event; FF7EventObjectFlow's Jump setter
        /// and SearchTargetEvent add and remove entries.
        /// </summary>
        private List<Int64> _flags;
        private Dictionary<String, Int64> _params;
        private FF7EventList _script;
        /// <summary>
        /// Static cache filled by DecodeVariable and shared by every event, so each distinct
        /// variable is formatted only once.
        /// </summary>
        private static Dictionary<StrVariables, String> _parserVariables = new Dictionary<StrVariables, String>();

        private Boolean _isParent;
        private eventFlowTypes _type;
        private UInt16 _flowMasterId;

        /// <summary>
        /// Receives every object built by the parameterless constructor, and copies made from an
        /// event that has no script; nothing in this class removes entries.
        /// </summary>
        private static List<FF7EventObject> _listEventsAlone = new List<FF7EventObject>();
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with NO_EVT and size 0, so a subclass must set Size before InitializeData, which
        /// throws on zero.
        /// </summary>
        internal FF7EventObject()
        {
            _opCode = eventOpCodes.NO_EVT;
            _size = 0;
            _addressRel = 0;
            _vip = false;
            _flags = new List<Int64>();

            _id = ++_seq;

            _params = new Dictionary<String, Int64>();
            _properties = new List<String>();

            _listEventsAlone.Add(this);
            _type = eventFlowTypes.BASE;
            _isParent = false;
            _flowMasterId = 0;
        }

        /// <summary>
        /// Copies the header fields but gets a fresh id, empty Flags and Vip false; Params, the
        /// properties list and the Data array are the same instances as the source's, so changing
        /// one changes both.
        /// </summary>
        internal FF7EventObject(FF7EventObject pEvent)
        {
            _opCode = pEvent._opCode;
            _size = pEvent._size;
            _addressRel = pEvent._addressRel;
            _vip = false;
            _flags = new List<Int64>();

            _id = ++_seq;

            _params = pEvent._params;
            _properties = pEvent._properties;

            _script = pEvent._script;
            if (pEvent._script == null)
                _listEventsAlone.Add(this);
        
            _type = pEvent._type;
            _isParent = pEvent._isParent;
            _flowMasterId = pEvent._flowMasterId;
            _data = pEvent._data;
        }
        #endregion

        #region Accessors
        public eventOpCodes OpCode { get { return _opCode; } protected internal set { _opCode = value; } }
        public UInt16 Size { get { return _size; } protected internal set { _size = value; } }
        public UInt16 Address { get { return _addressRel; } internal set { _addressRel = value; } }
        public Byte[] Data { get { return _data; } internal set { _data = value; } }
        public Boolean Vip { get { return _vip; } protected internal set { _vip = value; } }
        public UInt16 Id { get { return _id; } }
        public static List<FF7EventObject> EventsAlone { get { return _listEventsAlone; } set { _listEventsAlone = value; } }

        protected internal List<Int64> Flags { get { return _flags; } set { _flags = value; } }
        public Dictionary<String, Int64> Params { get { return _params; } set { _params = value; } }
        public FF7EventList CurrentScript { get { return _script; } set { _script = value; } }

        public Boolean IsParent 
        { 
            get 
            { 
                return _isParent; 
            }
            internal set
            {
                _isParent = value;
            }
        }

        public UInt16 FlowMasterId
        {
            get
            {
                return _flowMasterId;
            }
            internal set
            {
                _flowMasterId = value;
            }
        }

        public eventFlowTypes EventType 
        { 
            get 
            {
                return _type;
            }
            internal set
            {
                _type = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the value little-endian in 1, 2 or 4 bytes by masking and shifting: 0x1234 as
        /// Z_WORD gives 34 12, and -1 as Z_WORD gives FF FF because the shifts keep the two's
        /// complement bits. Any other size returns an empty list.
        /// </summary>
        protected List<Byte> EncodeOper(Int64 pValue, zlen pSize, Boolean pSign = false)
        {
            List<Byte> value = new List<Byte>();

            switch (pSize)
            {
                case zlen.Z_BYTE:
                    value.Add((Byte)pValue);
                    break;

                case zlen.Z_WORD:
                    value.Add((Byte)(pValue & 255));
                    value.Add((Byte)(pValue >> 8));
                    break;

                case zlen.Z_DWRD:
                    value.Add((Byte)(pValue & 255));
                    value.Add((Byte)((pValue & 65280) >> 8));
                    value.Add((Byte)((pValue & 16711680) >> 16));
                    value.Add((Byte)((pValue & 4278190080) >> 24));
                    break;
            }

            return value;
        }

        /// <summary>
        /// Reads a little-endian value 1, 2 or 4 bytes wide starting at pAdr; pAdr plus that width
        /// must lie inside pMem.
        /// </summary>
        protected Int64 DecodeOper(Byte[] pMem, UInt16 pAdr, zlen pSize, Boolean pSign = false)
        {
            if (pSign)
            {
                switch(pSize)
                {
                    case zlen.Z_BYTE:
                        return (Int64)((SByte)pMem[pAdr]);

                    case zlen.Z_WORD:
                        // The Int16 cast reinterprets the 16-bit sum as signed: bytes FF FF sum to
                        // 65535, which becomes -1.
                        return (Int64)((Int16)(pMem[pAdr] + pMem[pAdr + 1] * 256));

                    case zlen.Z_DWRD:
                        // The sum is Int32 arithmetic, so in an unchecked context a top byte of
                        // 0x80 or more wraps it negative, which gives the signed value: FF FF FF
                        // FF yields -1.
                        return (Int64)(pMem[pAdr] + pMem[pAdr + 1] * 256 + pMem[pAdr + 2] * 65536 + pMem[pAdr + 3] * 16777216);

                    default:
                        throw new Exception(String.Format("[decodeOper] Taille de valeur non supportée: {0}", pSize));
                }
            }
            else
            {
                switch(pSize)
                {
                    case zlen.Z_BYTE:
                        return (Int64)pMem[pAdr];

                    case zlen.Z_WORD:
                        return (Int64)((UInt16)(pMem[pAdr] + pMem[pAdr + 1] * 256));

                    case zlen.Z_DWRD:
                        // Same Int32 sum as in the signed case; the UInt32 cast turns a wrapped
                        // negative back into the unsigned value, so 00 00 00 80 gives 2147483648.
                        return (Int64)((UInt32)(pMem[pAdr] + pMem[pAdr + 1] * 256 + pMem[pAdr + 2] * 65536 + pMem[pAdr + 3] * 16777216));

                    default:
                        throw new Exception(String.Format("[decodeOper] Taille de valeur non supportée: {0}", pSize));
                }
            }
        }

        /// <summary>
        /// Turns a parameter into text. Constants (bank NONE) become a decimal number, shown as
        /// negative when pSign is set and the value read at the given width is below zero; bank
        /// variables go through DecodeVariable.
        /// </summary>
        protected String DecodeParamValue(StrVariables pVar, zlen pSize, Boolean pSign)
        {
            if (pVar.bank == eventBanks.NONE)
            {
                // Traitement SIGN
                if (pSign)
                {
                    switch(pSize)
                    {
                        // SIGN Byte
                        case zlen.Z_BYTE:
                            // Example: address 0xFE read as SByte is -2, which is negated and
                            // masked to 2, giving "-2".
                            if ((SByte)pVar.address < 0)
                                return String.Format("-{0}", (-(SByte)pVar.address & 0xFF));
                            break;

                        // SIGN Mot
                        case zlen.Z_WORD:
                            if ((Int16)pVar.address < 0)
                                return String.Format("-{0}", (-(Int16)pVar.address & 0xFFFF));
                            break;

                        // SIGN Double
                        case zlen.Z_DWRD:
                            if ((Int32)pVar.address < 0)
                                return String.Format("-{0}", (-(Int32)pVar.address & 0xFFFFFFFF));
                            break;
                    }
                }

                // Valeurs de base
                return String.Format("{0}", pVar.address);
            }
            else
            {
                // Valeurs de la cinématique
                return String.Format(this.DecodeVariable(pVar));
            }
        }

        /// <summary>
        /// Builds the text of a comparison from two operands that are already decoded, with the
        /// operator chosen by pCond.
        /// </summary>
        protected static String DecodeCondition(String pOpe1, String pOpe2, eventConditions pCond)
        {
            switch(pCond)
            {
                case eventConditions.EQUAL:
                    return String.Format("{0} == {1}", pOpe1, pOpe2);

                case eventConditions.INEQUAL:
                    return String.Format("{0} != {1}", pOpe1, pOpe2);

                case eventConditions.GREATER:
                    return String.Format("{0} > {1}", pOpe1, pOpe2);

                case eventConditions.LOWER:
                    return String.Format("{0} < {1}", pOpe1, pOpe2);

                case eventConditions.GREATER_OR_EQUAL:
                    return String.Format("{0} >= {1}", pOpe1, pOpe2);

                case eventConditions.LOWER_OR_EQUAL:
                    return String.Format("{0} <= {1}", pOpe1, pOpe2);

                case eventConditions.AND:
                    return String.Format("{0} AND {1}", pOpe1, pOpe2);

                case eventConditions.XOR:
                    return String.Format("{0} XOR {1}", pOpe1, pOpe2);

                case eventConditions.OR:
                    return String.Format("{0} OR {1}", pOpe1, pOpe2);

                case eventConditions.BIT:
                    // Convert.ToByte succeeds only when pOpe2 is a number, which gives the bit
                    // form "X[3]"; a variable name throws FormatException and falls back to a
                    // shift expression.
                    try
                    {
                        return String.Format("{0}[{1}]", pOpe1, Convert.ToByte(pOpe2));
                    }
                    catch (FormatException)
                    {
                        return String.Format("{0} AND (1<<{1})", pOpe1, pOpe2);
                    }

                case eventConditions.NOT_BIT:
                    try
                    {
                        return String.Format("NOT {0}[{1}]", pOpe1, Convert.ToByte(pOpe2));
                    }
                    catch (FormatException)
                    {
                        return String.Format("NOT( {0} AND (1<<{1}) )", pOpe1, pOpe2);
                    }

                default:
                    throw new Exception(String.Format("[DecodeCondition] Condition inconnue: {0:X}", pCond));
            }
        }

        /// <summary>
        /// Constants return their number. Bank variables are formatted once, as the bank's prefix
        /// followed by the address padded to two digits, and then served from the shared cache, so
        /// GBYTE1 with address 5 gives "$GB105". An unknown bank throws before anything is cached.
        /// </summary>
        public String DecodeVariable(StrVariables pVar)
        {
            String result;

            if (pVar.bank == eventBanks.NONE)
                return pVar.address.ToString();
            else
            {
                if (!_parserVariables.ContainsKey(pVar))
                {
                    switch (pVar.bank)
                    {
                        // Accès au premier octet de la banque globale 1 (tronqué)
                        case eventBanks.GBYTE1:
                            result = "$GB1{0:00}";
                            break;

                        // Accès à toute la banque globale 2
                        case eventBanks.GWORD2:
                            result = "$GW2{0:00}";
                            break;

                        // Accès au 3ème octet de la banque globale 3 (tronqué)
                        case eventBanks.GBYTE3:
                            result = "$GB3{0:00}";
                            break;

                        // Accès à toute la banque globale 4
                        case eventBanks.GWORD4:
                            result = "$GW4{0:00}";
                            break;

                        // Accès au premier octet de la banque locale 5
                        case eventBanks.LBYTE5:
                            result = "$LB5{0:00}";
                            break;

                        // Accès au premier octet de la banque locale 6
                        case eventBanks.LBYTE6:
                            result = "$LB6{0:00}";
                            break;

                        // Accès au premier octet de la banque globale 7
                        case eventBanks.GBYTE7:
                            result = "$GB7{0:00}";
                            break;

                        // Accès au premier octet de la banque globale B (tronqué)
                        case eventBanks.GBYTEB:
                            result = "$GBB{0:00}";
                            break;

                        // Accès à toute la banque globale C
                        case eventBanks.GWORDC:
                            result = "$GWC{0:00}";
                            break;

                        // Accès au premier octet de la banque globale D (tronqué)
                        case eventBanks.GBYTED:
                            result = "$GBD{0:00}";
                            break;

                        // Accès à toute la banque globale E
                        case eventBanks.GWORDE:
                            result = "$GWE{0:00}";
                            break;

                        // Accès à toute la banque globale F
                        case eventBanks.GWORDF:
                            result = "$GWF{0:00}";
                            break;

                        default:
                            throw new Exception(String.Format("[decodeBank] Banque inconnue: {0:X}", pVar.bank));
                    }

                    // The key is the whole StrVariables value, so the same bank and address share
                    // one entry across all events.
                    _parserVariables.Add(pVar, String.Format(result, pVar.address));
                }

                return _parserVariables[pVar];
            }
        }
        #endregion

        /// <summary>
        /// Copies the instruction's Size bytes out of the whole script buffer, starting at
        /// pAddressRel, into a new Data array, and records the address.
        /// </summary>
        internal void InitializeData(UInt16 pAddressRel, Byte[] pData)
        {
            if (_size == 0)
                throw (new FF7Exception("Size is empty !"));

            // On vérifie qu'il y aura assez de données pour lire l'instruction du début à la fin
            if (pData.Length - (UInt32)pAddressRel < _size)
                throw (new FF7Exception("The event reached the end of the script before it could retrieve all of his parameters !"));

            _addressRel = pAddressRel;
            _data = new Byte[_size];

            for (Int32 i = 0; i < (Int32)_size; ++i)
                _data[i] = pData[_addressRel + i];
        }

        /// <summary>
        /// Décode les octets de l'instruction pour en faire des paramètres
        /// </summary>
        internal virtual void DecodeData()
        {
            // Because copies share the Params instance, clearing it here also empties theirs.
            this.Params.Clear();

            if (_data == null)
                throw (new FF7Exception("[decodeData] Data is null !"));
        }

        /// <summary>
        /// Encode les paramètres de l'instruction pour en faire des octets
        /// </summary>
        internal virtual void EncodeData()
        {
            // With no parameters Data is left as it was; otherwise a new zeroed array of Size
            // bytes is made with only the opcode written, and overrides fill the remaining bytes.
            if (this.Params.Count > 0)
            {
                this.Data = new Byte[this.Size];
                this.Data[0] = (Byte)this.OpCode;
            }
        }

        /// <summary>
        /// Vérifie que tous les paramètres nécessaires au fonctionnement de l'instruction sont présents
        /// </summary>
        internal virtual void CheckProperties()
        {
            // Every name listed in _properties must be a key of Params; FF7EventObjectFlow adds
            // "Jump" to that list.
            foreach (String str in _properties)
            {
                if (!this.Params.ContainsKey(str))
                    throw (new FF7Exception(String.Format("Property [{0}] is missing for event {1:X} !", str, this.OpCode)));
            }
        }

        /// <summary>
        /// Décode les données de flux (sauts...)
        /// </summary>
        internal virtual void DecodeFlow()
        {
        }

        /// <summary>
        /// Encode les données de flux (sauts...)
        /// </summary>
        internal virtual void EncodeFlow()
        {
        }

        internal virtual void OnRemove()
        {
        }

        /// <summary>
        /// Prints the mnemonic, then the opcode byte in brackets and the other bytes in
        /// parentheses, all in hex: a 3-byte event with data 0A 01 02 prints "NAME [0A]( 01, 02 )".
        /// </summary>
        public String DefaultToString()
        {
            String mnemo = this.OpCode.ToString();
            // Drops the first four characters of the enum name, so the name must be at least four
            // characters long or Substring throws.
            mnemo = mnemo.Substring(4, mnemo.Length - 4);

            if (_data == null || _data.Length == 0)
                return mnemo;

            String str = String.Format("{1} [{0:X2}]", _data[0], mnemo);

            if (this.Size > 1)
            {
                str += String.Format("( {0:X2}", _data[1]);

                for (Int32 i = 0; i < (this.Size - 2); ++i)
                    str += String.Format(", {0:X2}", _data[i + 2]);

                str += " )";
            }

            return str;
        }

        public override String ToString()
        {
            return this.DefaultToString();
        }

        /// <summary>
        /// Same layout as DefaultToString, but the mnemonic comes from the first data byte rather
        /// than OpCode, and _data must not be null.
        /// </summary>
        protected virtual String DataToString()
        {
            String mnemo = ((eventOpCodes)_data[0]).ToString();
            mnemo = mnemo.Substring(4, mnemo.Length - 4);

            String str = String.Format("{1} [{0:X2}]", _data[0], mnemo);

            if (_size > 1)
            {
                str += String.Format("( {0:X2}", _data[1]);

                for (Int32 i = 0; i < (_size - 2); ++i)
                    str += String.Format(", {0:X2}", _data[i + 2]);

                str += " )";
            }

            return str;
        }
    }
}
