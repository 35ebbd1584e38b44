/*
 * Holds the game's text table and event descriptions read from an XML file, converts between game
 * text codes and readable text, and compresses and expands field-file LZSS data. FF7CodeTable
 * backs all three tables; a missing code yields the default value, which the converters use to
 * tell known codes from unknown ones. Reload replaces every table but keeps nonzero widths for
 * each dialsCharactersID value. The LZSS pair shares one layout: a 4096-byte ring filled from
 * 0xFEE, flag bytes, and 12-bit-offset references of 3 to 18 bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace soldier
{
    /// <summary>
    /// Table indexed by a text or event code. A code that the table does not hold gives the
    /// default value (null, 0), so byte, char and UInt16 keys all reach the same entry.
    /// </summary>
    public class FF7CodeTable<T>
    {
        /// <summary>
        /// Two-byte codes are looked up as first byte × 256 + second byte, e.g. 0xFA then 0x10 as
        /// 0xFA10.
        /// </summary>
        private Dictionary<Int32, T> _values = new Dictionary<Int32, T>();

        public T this[Int32 pCode]
        {
            get
            {
                T value;
                // On a miss TryGetValue sets value to default(T), so unknown codes raise no
                // exception.
                _values.TryGetValue(pCode, out value);
                return value;
            }
            set { _values[pCode] = value; }
        }
    }

    /// <summary>
    /// The game's text table (code, text, width) and the size of every event, read from the
    /// AsciiTable XML file; the LZSS compression of the field files.
    /// </summary>
    public class FF7ResourceManager
    {
        private FF7CodeTable<String> _asciiTableExtract;
        private FF7CodeTable<Int32> _sizeTable;
        private FF7CodeTable<XmlElement> _eventTable;
        private List<KeyValuePair<String, UInt16>> _encodeTable;   // Textes triés du plus long au plus court

        /// <summary>
        /// The size must be a power of two, since positions wrap with &amp; (LZSS_RING - 1).
        /// </summary>
        private const Int32 LZSS_RING = 4096;
        /// <summary>
        /// Ring slot of the first output byte, so a stored offset of 0xFEE points at input byte 0.
        /// </summary>
        private const Int32 LZSS_START = 0xFEE;
        /// <summary>
        /// A reference stores its length minus 3 in 4 bits, so lengths run from 3 to 18.
        /// </summary>
        private const Int32 LZSS_MIN = 3;
        private const Int32 LZSS_MAX = 18;

        public FF7ResourceManager(eAsciiTable pTable, String pPath)
        {
            // Gives Reload a non-null previous width table to copy from on the first load.
            _sizeTable = new FF7CodeTable<Int32>();
            Reload(pTable, pPath);
        }

        public FF7CodeTable<String> AsciiTableExtract
        {
            get { return _asciiTableExtract; }
        }

        public FF7CodeTable<Int32> SizeTable
        {
            get { return _sizeTable; }
        }

        public FF7CodeTable<XmlElement> EventTable
        {
            get { return _eventTable; }
        }

        /// <summary>
        /// Reads the table file again. The widths of the names set by SetFieldSizeName are kept.
        /// </summary>
        public void Reload(eAsciiTable pTable, String pPath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(pPath);

            // The table is chosen by a name attribute equal to the enum value's name.
            XmlElement table = (XmlElement)xmlDoc.SelectSingleNode(String.Format("//table[@name='{0}']", pTable));
            if (table == null)
            {
                throw new FF7Exception(String.Format("The table {0} is missing in [{1}]!", pTable, pPath));
            }

            FF7CodeTable<Int32> oldSizes = _sizeTable;
            _asciiTableExtract = new FF7CodeTable<String>();
            _sizeTable = new FF7CodeTable<Int32>();
            _eventTable = new FF7CodeTable<XmlElement>();
            _encodeTable = new List<KeyValuePair<String, UInt16>>();

            foreach (XmlElement c in table.GetElementsByTagName("char"))
            {
                UInt16 code = UInt16.Parse(c.GetAttribute("code"));
                _asciiTableExtract[code] = c.GetAttribute("text");
                _sizeTable[code] = Int32.Parse(c.GetAttribute("width"));
                // A duplicate code overwrites the earlier text and width, but both texts stay in
                // the encode list.
                _encodeTable.Add(new KeyValuePair<String, UInt16>(c.GetAttribute("text"), code));
            }
            // Longest first, so EncodeString prefers a multi-character text over an entry for its
            // first character.
            _encodeTable.Sort((a, b) => b.Key.Length.CompareTo(a.Key.Length));

            // Events are read from the whole document, not only from the chosen table.
            foreach (XmlElement e in xmlDoc.GetElementsByTagName("event"))
            {
                _eventTable[Int32.Parse(e.GetAttribute("code"))] = e;
            }

            foreach (dialsCharactersID name in Enum.GetValues(typeof(dialsCharactersID)))
            {
                // Name widths that were nonzero survive the reload; a zero width takes the file's
                // value.
                if (oldSizes[(Int32)name] != 0) _sizeTable[(Int32)name] = oldSizes[(Int32)name];
            }
        }

        /// <summary>
        /// Decodes a string of codes (one char per byte) into its text.
        /// </summary>
        public String DecodeString(String pCodes)
        {
            StringBuilder sb = new StringBuilder();
            for (Int32 i = 0; i < pCodes.Length; i++)
            {
                Int32 code = pCodes[i];
                // Codes 250 to 254 start a two-byte code only when the pair is in the table;
                // otherwise the byte is decoded alone.
                if (code >= 250 && code <= 254 && i + 1 < pCodes.Length
                    && _asciiTableExtract[code * 256 + pCodes[i + 1]] != null)
                {
                    sb.Append(_asciiTableExtract[code * 256 + pCodes[++i]]);
                }
                else if (_asciiTableExtract[code] != null)
                {
                    sb.Append(_asciiTableExtract[code]);
                }
                else
                {
                    // Unknown bytes come out as [0xNN], which EncodeString reads back as the same
                    // byte.
                    sb.AppendFormat("[0x{0:X2}]", code);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Encodes a text into its codes (one char per byte): the longest text of the table at
        /// each position, or a [0xNN] byte.
        /// </summary>
        public String EncodeString(String pText)
        {
            StringBuilder sb = new StringBuilder();
            // \G anchors the match at position i, so a [0x..] later in the text is not picked up
            // early.
            Regex rawByte = new Regex(@"\G\[0x([0-9A-Fa-f]{2})\]");
            Int32 i = 0;
            while (i < pText.Length)
            {
                Match m = rawByte.Match(pText, i);
                if (m.Success)
                {
                    sb.Append((Char)Convert.ToByte(m.Groups[1].Value, 16));
                    i += m.Length;
                    continue;
                }

                Boolean found = false;
                foreach (KeyValuePair<String, UInt16> entry in _encodeTable)
                {
                    // Empty texts are skipped so they cannot match without advancing i.
                    if (entry.Key.Length > 0 && String.CompareOrdinal(pText, i, entry.Key, 0, entry.Key.Length) == 0)
                    {
                        // Two-byte codes are written high byte first, the order DecodeString reads
                        // them in.
                        if (entry.Value > 255) sb.Append((Char)(entry.Value >> 8));
                        sb.Append((Char)(entry.Value & 0xFF));
                        i += entry.Key.Length;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    throw new FF7Exception(String.Format("The character '{0}' is not in the text table!", pText[i]));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Code of one character of the table.
        /// </summary>
        public UInt16 EncodeChar(Char pChar)
        {
            String codes = EncodeString(pChar.ToString());
            // A two-byte result is joined back as high × 256 + low.
            return (codes.Length == 1) ? codes[0] : (UInt16)(codes[0] * 256 + codes[1]);
        }

        /// <summary>
        /// Expands LZSS data: a flag byte, then eight items, a set bit (lowest first) for a
        /// literal byte, a clear bit for a reference of two bytes into a 4096-byte ring buffer.
        /// </summary>
        /// <returns>Decoded length</returns>
        public static Int32 DecodeLZSS(Byte[] pData, MemoryStream pOutput)
        {
            Byte[] ring = new Byte[LZSS_RING];
            Int32 r = LZSS_START;
            Int32 pos = 0;
            Int32 length = 0;

            while (pos < pData.Length)
            {
                // Each flag byte covers up to eight items, lowest bit first.
                Int32 flags = pData[pos++];
                for (Int32 bit = 0; bit < 8 && pos < pData.Length; bit++, flags >>= 1)
                {
                    if ((flags & 1) != 0)
                    {
                        Byte b = pData[pos++];
                        pOutput.WriteByte(b);
                        ring[r] = b;
                        r = (r + 1) & (LZSS_RING - 1);
                        length++;
                    }
                    else
                    {
                        // Example: bytes 0x23 0x12 give offset 0x123 and count 0x2 + 3 = 5.
                        Int32 offset = pData[pos] | ((pData[pos + 1] & 0xF0) << 4);
                        Int32 count = (pData[pos + 1] & 0x0F) + LZSS_MIN;
                        pos += 2;
                        for (Int32 k = 0; k < count; k++)
                        {
                            // Bytes go into the ring one at a time, so a reference may overlap the
                            // bytes it is writing and repeat a short run.
                            Byte b = ring[(offset + k) & (LZSS_RING - 1)];
                            pOutput.WriteByte(b);
                            ring[r] = b;
                            r = (r + 1) & (LZSS_RING - 1);
                            length++;
                        }
                    }
                }
            }
            // The count covers only bytes written here, not what pOutput already held.
            return length;
        }

        /// <summary>
        /// Compresses data in the format DecodeLZSS reads. The 4-byte length of the compressed
        /// payload is written first.
        /// </summary>
        public static void EncodeLZSS(Byte[] pData, MemoryStream pOutput)
        {
            // The payload is built apart so its length can be written before it.
            MemoryStream payload = new MemoryStream();
            Byte[] ring = new Byte[LZSS_RING];
            Int32 r = LZSS_START;
            Int32 pos = 0;
            // Dernière position connue de chaque paire d'octets pour trouver vite une référence
            Dictionary<Int32, List<Int32>> seen = new Dictionary<Int32, List<Int32>>();

            while (pos < pData.Length)
            {
                // One flag byte plus at most eight two-byte references: 17 bytes.
                Byte[] group = new Byte[17];
                Int32 groupLength = 1;
                Int32 flags = 0;

                for (Int32 bit = 0; bit < 8 && pos < pData.Length; bit++)
                {
                    Int32 bestLength = 0;
                    Int32 bestPos = 0;
                    // A reference needs at least 3 bytes left, which also guarantees the two bytes
                    // of the pair key.
                    if (pos + LZSS_MIN <= pData.Length)
                    {
                        List<Int32> candidates;
                        if (seen.TryGetValue(pData[pos] | (pData[pos + 1] << 8), out candidates))
                        {
                            // Only the 64 newest positions of the pair are tried, newest first,
                            // which bounds the time spent per byte.
                            for (Int32 c = candidates.Count - 1; c >= 0 && candidates.Count - c <= 64; c--)
                            {
                                Int32 start = candidates[c];
                                // Positions this far back may already be overwritten in the ring,
                                // and the list rises, so every remaining candidate is older still.
                                if (pos - start >= LZSS_RING - LZSS_MAX) break;
                                Int32 len = 0;
                                while (len < LZSS_MAX && pos + len < pData.Length && pData[start + len] == pData[pos + len]) len++;
                                if (len > bestLength)
                                {
                                    bestLength = len;
                                    bestPos = start;
                                    if (len == LZSS_MAX) break;
                                }
                            }
                        }
                    }

                    Int32 step;
                    if (bestLength >= LZSS_MIN)
                    {
                        // Input byte p was placed at ring slot (0xFEE + p) & 0xFFF, the slot the
                        // decoder reads. E.g. bestPos 0x135 gives offset 0x123 and, for length 5,
                        // bytes 0x23 0x12.
                        Int32 offset = (LZSS_START + bestPos) & (LZSS_RING - 1);
                        group[groupLength++] = (Byte)(offset & 0xFF);
                        group[groupLength++] = (Byte)(((offset >> 4) & 0xF0) | (bestLength - LZSS_MIN));
                        step = bestLength;
                    }
                    else
                    {
                        // A set bit marks a literal, as DecodeLZSS expects.
                        flags |= 1 << bit;
                        group[groupLength++] = pData[pos];
                        step = 1;
                    }

                    // Every consumed byte, literal or referenced, enters the ring and the pair
                    // index so later matches can point at it.
                    for (Int32 k = 0; k < step; k++, pos++)
                    {
                        ring[r] = pData[pos];
                        r = (r + 1) & (LZSS_RING - 1);
                        if (pos + 1 < pData.Length)
                        {
                            Int32 key = pData[pos] | (pData[pos + 1] << 8);
                            List<Int32> list;
                            if (!seen.TryGetValue(key, out list)) seen[key] = list = new List<Int32>();
                            list.Add(pos);
                        }
                    }
                }
                group[0] = (Byte)flags;
                // The flag byte is written only once its items are known; a last group may hold
                // fewer than eight items.
                payload.Write(group, 0, groupLength);
            }

            // DecodeLZSS itself does not read this 4-byte prefix, written in machine byte order.
            pOutput.Write(BitConverter.GetBytes((Int32)payload.Length), 0, 4);
            payload.WriteTo(pOutput);
        }
    }
}
