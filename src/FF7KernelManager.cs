/*
 * Loads a kernel archive of 27 gzip-compressed sections, either from a file or from KERNEL.BIN
 * inside a disc image, and lets callers read and replace the text messages of a single section
 * before writing everything back. LoadKernel or LoadKernelFromIso must run first: they fill
 * _sections and set the flags that the get, set and save methods check. GetSection expands
 * back-references and decodes the bytes to strings through the resource manager. SetSection
 * encodes strings, compresses some sections with CompressMessage against a context shared by all
 * messages of the section, and rebuilds the offset table. SaveSections gzips every section again
 * and enforces the text size limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.GZip;

namespace soldier
{
    /// <summary>
    /// The two flags record where the sections came from. They gate SaveFile (file only), the
    /// parameterless SaveFileInIso (disc image only), and the remaining public methods (either
    /// source).
    /// </summary>
    public class FF7KernelManager
    {
        private soldier.Properties.Settings _myParams;
        private FF7ResourceManager _res;
        private FileInfo _kernelFile;
        /// <summary>
        /// One decompressed byte array per section, indexed by kernelSections. LoadSections
        /// replaces the whole list, and SetSection replaces one entry.
        /// </summary>
        private List<byte[]> _sections;
        private bool _isExtractedFromFile; 
        private bool _isExtractedFromIso;
        /// <summary>
        /// Disc image path remembered by LoadKernelFromIso for the parameterless SaveFileInIso.
        /// </summary>
        private string _isoFile;
        /// <summary>
        /// Uncompressed bytes of sections from index 9 on, as last measured by SaveSections; zero
        /// until the first save.
        /// </summary>
        private int _sizeSections;
        
        public FF7KernelManager(string pAsciiPath)
        {
            _myParams = new soldier.Properties.Settings();
            _res = new FF7ResourceManager(eAsciiTable.KERNEL, pAsciiPath);
            _sections = new List<byte[]>();
            _isExtractedFromFile = false;
            _isExtractedFromIso = false;
        }

        public FF7ResourceManager ResourceManager
        {
            get { return _res; }
            set { _res = value; }
        }

        public bool ExtractedFromFile
        {
            get { return _isExtractedFromFile; }
        }

        public bool ExtractedFromIso
        {
            get { return _isExtractedFromIso; }
        }

        public int SizeSections
        {
            get { return _sizeSections; }
        }

        public int MaxSize
        {
            get { return _myParams.MAX_LEN_KERNEL; }
        }
        
        /// <summary>
        /// Compresses one encoded message and returns the resulting bytes as chars. pLstCompressed
        /// is the section's output so far; every emitted byte is appended to it, and it serves as
        /// the back-reference context. A reference is FLG_COMP plus one byte whose top two bits
        /// give a length of 4, 6, 8 or 10 and whose low six bits give the distance back. That is
        /// why only the last 64 context bytes are searched and matches are capped at 10 bytes.
        /// </summary>
        private string CompressMessage(string pMessage, List<byte> pLstCompressed)
        {
            List<byte> bMessage = new List<byte>(Array.ConvertAll(pMessage.ToCharArray(), c => (byte)c));
            List<byte> bCompressed = new List<byte>();

            int nMaxMatchingLength = 10; //max message size for compression matching
            int nMaxCurrentContext = 64; //max of kernel.bin currently treated
            int nCompressedIndex = 0;    //entry text offset (ignoring control bytes)

            // A message starting with 0xF8 0x02 is copied as is, and it is still added to the
            // context.
            if ((pMessage[0] == (char)0xF8) && (pMessage[1] == (char)0x02))
            {
                pLstCompressed.AddRange(bMessage);
                return pMessage;
            }
            
            // References need at least four earlier bytes, so while the context is shorter the
            // first bytes are copied literally. A message no longer than the gap is copied whole
            // and ends the call. Example: with 1 byte of context, 3 bytes are copied literally.
            if (pLstCompressed.Count < 4)
            {
                int iStart = 4 - pLstCompressed.Count;
                if (bMessage.Count > iStart)
                {
                    bCompressed.AddRange(bMessage.GetRange(0, iStart));
                    pLstCompressed.AddRange(bMessage.GetRange(0, iStart));
                    nCompressedIndex = iStart;
                }
                else
                {
                    bCompressed.AddRange(bMessage);
                    pLstCompressed.AddRange(bMessage);
                    return new string(Array.ConvertAll(bCompressed.ToArray(), b => (char)b));
                }
            }

            do
            {
                List<byte> lstMessage = bMessage.GetRange(
                        nCompressedIndex, 
                        (bMessage.Count - nCompressedIndex >= nMaxMatchingLength) ? nMaxMatchingLength : bMessage.Count - nCompressedIndex);

                //if key code found 
                int iEndCode = lstMessage.IndexOf(_myParams.END_TEXT);
                // An END_TEXT within the first three window bytes is copied literally together
                // with the bytes before it, and the loop stops.
                if ((iEndCode >= 0) && (iEndCode < 3))
                {
                    bCompressed.AddRange(lstMessage.GetRange(0, iEndCode + 1));
                    pLstCompressed.AddRange(lstMessage.GetRange(0, iEndCode + 1));
                    nCompressedIndex += iEndCode + 1;
                    break;
                }

                //get context
                int nCurrentContextOffset = pLstCompressed.Count > nMaxCurrentContext ? pLstCompressed.Count - nMaxCurrentContext : 0;
                // The context is the last 64 output bytes, the reach of a 6-bit distance. Example:
                // with 100 bytes of output the offset is 36 and the length 64; with 30 bytes, the
                // offset is 0 and the length 30.
                int nCurrentContextLength = pLstCompressed.Count > nMaxCurrentContext ? nMaxCurrentContext : pLstCompressed.Count;
                List<byte> lstCurrentContext = pLstCompressed.GetRange(nCurrentContextOffset, nCurrentContextLength);

                int iStartIndex = 0; //Array index to start searching from 
                int iMaxIndex = 0;
                int iMaxLength = 0;

                // Candidates are positions of the window's first byte, at least four bytes before
                // the context end so that a 4-byte match can fit.
                int iIdx = lstCurrentContext.IndexOf(lstMessage[0], iStartIndex);
                while ((iIdx >= 0) && (iIdx <= nCurrentContextLength - 4))
                {
                    // A candidate right after FLG_COMP is a reference's command byte, not text, so
                    // it is skipped.
                    if ((nCurrentContextOffset + iIdx > 0) && (pLstCompressed[nCurrentContextOffset + iIdx - 1] == _myParams.FLG_COMP))
                    {
                        iIdx = lstCurrentContext.IndexOf(lstMessage[0], iIdx += 1);
                        continue;
                    }

                    int j = 0;
                    int k = 1;
                    // k counts matched bytes including the first one. The loop stops at a mismatch
                    // or at the end of either list.
                    while (lstMessage[++j] == lstCurrentContext[++iIdx])
                    {
                        ++k;
                        if ((j == lstMessage.Count - 1) || (iIdx == lstCurrentContext.Count - 1))
                            break;
                    }
                    ++j; //length found comparing the two lists
                    // Example: context ABCDEX against window ABCDEF gives k = 5, stored as 4
                    // because a reference can only encode even lengths.
                    if ((k >= 4) && (k > iMaxLength))
                    {
                        // iIdx - j + 1 steps back to the candidate's first byte, and adding the
                        // context offset makes it an absolute index in pLstCompressed.
                        iMaxIndex = nCurrentContextOffset + iIdx - j + 1;
                        iMaxLength = k;
                        iMaxLength -= k % 2;
                    }

                    // The search resumes where the comparison stopped, so candidates inside the
                    // run just compared are not retried.
                    iStartIndex = iIdx;
                    iIdx = lstCurrentContext.IndexOf(lstMessage[0], iStartIndex);
                    if (iIdx > nCurrentContextLength - 4) 
                        break;
                }

                if (iMaxLength > 0) //if we found something we compress it !
                {
                    bCompressed.Add(_myParams.FLG_COMP);
                    pLstCompressed.Add(_myParams.FLG_COMP);
                    // The distance counts back from the byte before FLG_COMP, which GetSection
                    // undoes with offset = marker position - distance - 1. Example: the marker
                    // lands at index 50 and a 6-byte match starts at 40. (6-4)/2 = 1 gives 64,
                    // plus 51 - 2 - 40 = 9, so CompRef is 73.
                    byte CompRef = (byte)(((iMaxLength - 4) / 2 << 6) + (pLstCompressed.Count - 2 - iMaxIndex));
                    bCompressed.Add(CompRef);
                    pLstCompressed.Add(CompRef);
                    // When the referenced run ends on END_TEXT, an explicit END_TEXT byte is also
                    // written after the reference.
                    if (lstMessage[iMaxLength - 1] == _myParams.END_TEXT) {
                        bCompressed.Add(_myParams.END_TEXT);
                        pLstCompressed.Add(_myParams.END_TEXT);
                    }
                    nCompressedIndex += iMaxLength;
                }
                else
                {
                    // With no match of 4 or more bytes, the window's first byte is copied
                    // literally and the scan moves on by one.
                    bCompressed.Add(lstMessage[0]);
                    pLstCompressed.Add(lstMessage[0]);
                    nCompressedIndex++;
                }
		    }while(nCompressedIndex < bMessage.Count - 3);	
            //copy the remaining part of the message as uncompressed
            bCompressed.AddRange(bMessage.GetRange(nCompressedIndex, bMessage.Count - nCompressedIndex));
            // The loop ends with at most three bytes left or after an END_TEXT break. What remains
            // goes out uncompressed and into the shared context.
            pLstCompressed.AddRange(bMessage.GetRange(nCompressedIndex, bMessage.Count - nCompressedIndex));
            return new string(Array.ConvertAll(bCompressed.ToArray(), b => (char)b));
        }
        
        /// <summary>
        /// Reads exactly 27 sections in order. Each has a 6-byte header (compressed length,
        /// uncompressed length, and a third field not used here) followed by gzip data, and the
        /// output buffer is sized from the header's uncompressed length.
        /// </summary>
        private void LoadSections(byte[] pFileBuffer)
        {
            MemoryStream ms = new MemoryStream(pFileBuffer);
            _sections = new List<byte[]>();
            byte[] tmp = new byte[6];
            for (int i = 0; i < 27; i++)
            {
                ms.Read(tmp, 0, 6);
                int nCompressedSize = BitConverter.ToUInt16(tmp, 0);
                int nUncompressedSize = BitConverter.ToUInt16(tmp, 2);
                
                byte[] cMessage = new byte[nCompressedSize];
                ms.Read(cMessage, 0, nCompressedSize);
                MemoryStream ms1 = new MemoryStream(cMessage);
                GZipInputStream gzipInput = new GZipInputStream(ms1);
                ms1.Seek(0, SeekOrigin.Begin);
                byte[] buffer = new byte[nUncompressedSize];
                gzipInput.Read(buffer, 0, buffer.Length);
                gzipInput.Close();
                //Send to the list of sections
                _sections.Add(buffer);
            }
            ms.Close();
        }

        /// <summary>
        /// Gzips each section at level 9 and writes a header plus the data in section order,
        /// followed by two zero bytes. It recomputes _sizeSections along the way and throws
        /// FF7Exception if that exceeds MAX_LEN_KERNEL.
        /// </summary>
        private byte[] SaveSections()
        {
            _sizeSections = 0;
            MemoryStream ms = new MemoryStream();
            
            int n = 0;
            foreach (byte[] b in _sections)
            {
                // Only sections from index 9 on count toward the limit.
                if (n >= 9)
                {
                    _sizeSections += b.Length;
                }

                MemoryStream compressed = new MemoryStream();
                GZipOutputStream gzipOutput = new GZipOutputStream(compressed);
                gzipOutput.SetLevel(9);
                gzipOutput.Write(b, 0, b.Length);
                gzipOutput.Finish();

                compressed.Capacity = (int)compressed.Length;
                gzipOutput.Close();
                // Only the low two bytes of each int are written, so lengths are expected to fit
                // in 16 bits. The third field is the section index up to 9, and 9 for every later
                // section.
                ms.Write(BitConverter.GetBytes(compressed.ToArray().Length), 0, 2);
                ms.Write(BitConverter.GetBytes(b.Length), 0, 2);
                // Set the sections number
                if (n <= 9)
                    ms.Write(BitConverter.GetBytes(n), 0, 2);
                else
                    ms.Write(BitConverter.GetBytes(9), 0, 2);
                n += 1;
                
                ms.Write(compressed.ToArray (), 0, compressed.ToArray ().Length);
            }
            ms.WriteByte((byte)0);
            ms.WriteByte((byte)0);
            ms.Close();
            Console.WriteLine(String.Format("The size of text Sections is {0}/{1} bytes.", _sizeSections, _myParams.MAX_LEN_KERNEL));
            if (_sizeSections > _myParams.MAX_LEN_KERNEL)
            {
                throw new FF7Exception(String.Format("The size of text Sections cannot be larger than 24416 bytes (currently {0} bytes)!", _sizeSections));
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Loads the sections from a kernel file and marks the data as coming from a file. Throws
        /// FF7Exception if the file does not exist.
        /// </summary>
        public void LoadKernel(string pFile)
        {
            _kernelFile = new FileInfo(pFile);
            if (!_kernelFile.Exists)
            {
                throw new FF7Exception("Kernel file not found!");
            }
            // Both flags are cleared before parsing, so a load that throws leaves them false.
            _isExtractedFromFile = false;
            _isExtractedFromIso = false;

            LoadSections(File.ReadAllBytes(pFile));
            _isExtractedFromFile = true;
        }
        
        /// <summary>
        /// Reads KERNEL.BIN out of a disc image through FF7UpdateManager, remembers the image path,
        /// and marks the data as coming from the image. Both flags stay false while the load runs.
        /// </summary>
        public void LoadKernelFromIso(string pIsoFile)
        {
            if (_isExtractedFromFile || _isExtractedFromIso)
            {
                _isExtractedFromFile = false;
                _isExtractedFromIso = false;
            }
            _isoFile = pIsoFile;

            FF7UpdateManager iso = new FF7UpdateManager(pIsoFile);
            uint fat, size;
            // Looks up KERNEL.BIN in the disc image between these two fixed byte positions, the
            // range the saves search too.
            iso.ReadFileInformations(
                        1441792L, 
                        1442080L,
                        "KERNEL.BIN",
                        out fat, out size);
            byte[] buffer = iso.ExtractFile(fat, size);
            LoadSections(buffer);
            _isExtractedFromIso = true;
        }

        /// <summary>
        /// Writes back to the file last read by LoadKernel. Data read from a disc image has no such
        /// path and is refused.
        /// </summary>
        public void SaveFile()
        {
            if (!_isExtractedFromFile)
            {
                throw new FF7Exception("You must open a file before!");
            }

            SaveFileAs(_kernelFile.FullName);
        }

        public void SaveFileAs(string pFile)
        {
            if (!(_isExtractedFromFile || _isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before!");
            }

            File.WriteAllBytes(pFile, SaveSections());
        }

        /// <summary>
        /// Writes the archive back into the image that LoadKernelFromIso read, replacing KERNEL.BIN
        /// within the same fixed byte range used for the lookup.
        /// </summary>
        public void SaveFileInIso()
        {
            if (!_isExtractedFromIso)
            {
                throw new FF7Exception("You must open a file before!");
            }

            FF7UpdateManager iso = new FF7UpdateManager(_isoFile);
            iso.UpdateFile(
                        "KERNEL.BIN", 
                        1441792L, 1442080L, 
                        SaveSections(),
                        FatFile.YAMADA);
        }

        public void SaveFileInIso(string pIsoFile)
        {
            if (!(_isExtractedFromFile || _isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before!");
            }

            FF7UpdateManager iso = new FF7UpdateManager(pIsoFile);
            iso.UpdateFile(
                        "KERNEL.BIN",
                        1441792L, 1442080L,
                        SaveSections(),
                        FatFile.YAMADA);
        }

        /// <summary>
        /// Returns a section's messages as decoded strings. The section begins with a table of
        /// 2-byte offsets. Each message is read from its offset until the last produced byte is
        /// END_TEXT.
        /// </summary>
        public List<string> GetSection(kernelSections pNum)
        {
            if (!(_isExtractedFromFile || _isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before!");
            }

            List<string> lPages = new List<string>();
            // The first offset points just past the table, as SetSection lays it out, so half of
            // it is the message count. Example: an offset of 12 means six messages.
            ushort starter = BitConverter.ToUInt16(_sections[(int)pNum], 0);

            for (int nMessage = 0; nMessage < starter / 2; nMessage++)
            {
                string smessage = "";
                int l = 0;
                int str = BitConverter.ToUInt16(_sections[(int)pNum], nMessage * 2);
                do
                {
                    // FLG_COMP plus a command byte stands for a copy of 4 + 2 × (top two bits)
                    // bytes, starting (low six bits) + 1 bytes before the marker. Example: a
                    // marker at 50 with command 73 copies 6 bytes from 40. The copied bytes are
                    // taken raw, not expanded again, and the reference consumes two input bytes.
                    if (_sections[(int)pNum][str + l] == _myParams.FLG_COMP)
                    {
                        byte cmd = _sections[(int)pNum][str + l + 1];
                        int offset = str + l - (cmd & 63) - 1;

                        int len = 4 + 2 * (cmd >> 6);
                        for (int k = 0; k < len; k++)
                        {
                            smessage += (char)(_sections[(int)pNum][offset + k]);
                        }
                        l += 2;
                    }
                    else
                    {
                        smessage += (char)_sections[(int)pNum][str + l];
                        l++;
                    }
                    
                    // Clean stream for Battle Text in case of spells
                    if ((pNum == kernelSections.BattleText)
                        && ((smessage[smessage.Length - 1] >= 234) && (smessage[smessage.Length - 1] <= 240)))
                    {
                        // Battle-text spell codes 234-240 are followed by two end-marker bytes
                        // that are operands, not terminators; they are skipped so the loop does
                        // not stop on them.
                        for (int n = 0; n < 2 && _sections[(int)pNum][str + l] == _myParams.END_TEXT; n++)
                        {
                            l++;
                        }
                    }
                }
                while (smessage[smessage.Length - 1] != _myParams.END_TEXT);
                lPages.Add(_res.DecodeString(smessage));
            }
            return lPages;
        }

        /// <summary>
        /// Rebuilds one section from strings as a table of 2-byte offsets followed by the messages.
        /// Each message is encoded, terminated with END_TEXT, and for the listed sections
        /// compressed against the bytes written before it. Only _sections changes; nothing reaches
        /// disk until a save.
        /// </summary>
        public void SetSection(List<string> pSection, kernelSections pNum)
        {
            if (!(_isExtractedFromFile || _isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before!");
            }
            int iAddress = 0;    //address where message offset for this message
            // Example: three messages need a 6-byte table, so the first message starts at 6.
            int iMessage = pSection.Count * 2; //address where the message begins
            MemoryStream ms = new MemoryStream();
            List<byte> lstCompressed = new List<byte>(); //buffer for compressed message
            pSection.ForEach(delegate(string pMessage) 
            {
                ms.Seek(iAddress, SeekOrigin.Begin);
                ms.Write(BitConverter.GetBytes(iMessage), 0, 2);

                ms.Seek(iMessage, SeekOrigin.Begin);

                string encodedMessage = _res.EncodeString(pMessage);
                if (encodedMessage.LastIndexOf((char)_myParams.END_TEXT) != encodedMessage.Length - 1)
                    encodedMessage += String.Format("{0}", (char)_myParams.END_TEXT);
                //For Battle Text with spell, add 2 control bytes (0xFF,0xFF)
                //Else, Spell name will not be displayed
                if (pNum == kernelSections.BattleText)
                {
                    // Example: bytes 65, 236, 66 become 65, 236, 255, 255, 66. The next search
                    // starts after the code, so the same code is not matched again.
                    List<byte> lstEncodedMessage
                        = new List<byte>(Array.ConvertAll(encodedMessage.ToCharArray(), c => (byte)c));
                    int iEncodedMessage = 0;
                    iEncodedMessage = lstEncodedMessage.FindIndex (iEncodedMessage, delegate(byte code) { return (code >= 234 && code <= 240); });
                    while (iEncodedMessage >= 0)
                    {
                        iEncodedMessage ++ ;
                        lstEncodedMessage.Insert(iEncodedMessage, (byte)0xFF);
                        lstEncodedMessage.Insert(iEncodedMessage, (byte)0xFF);
                        iEncodedMessage = lstEncodedMessage.FindIndex(iEncodedMessage, delegate(byte code) { return (code >= 234 && code <= 240); });
                    }
                    encodedMessage = new string(Array.ConvertAll(lstEncodedMessage.ToArray(), b => (char)b));
                }

                // Only the CommandDescr..KeyItemDescr range and BattleText are compressed, and all
                // messages of such a section share lstCompressed as context. Other sections are
                // stored as encoded.
                string compressedMessage 
                    = ((pNum >= kernelSections.CommandDescr && pNum <= kernelSections.KeyItemDescr) 
                        || pNum == kernelSections.BattleText) ? CompressMessage(encodedMessage, lstCompressed) : encodedMessage;
                // A result of at most one byte (just the END_TEXT) writes nothing. Its table entry
                // is pointed at the byte written just before it. For compressed sections, the byte
                // CompressMessage appended to the context is removed, so later distances still
                // match the output.
                if (compressedMessage.Length > 1)
                {
                    ms.Write(Array.ConvertAll(compressedMessage.ToCharArray(), c => (byte)c), 0, compressedMessage.Length);
                }
                else
                {
                    compressedMessage = "";
                    if (((pNum >= kernelSections.CommandDescr && pNum <= kernelSections.KeyItemDescr) 
                        || pNum == kernelSections.BattleText))
                        lstCompressed.RemoveAt(lstCompressed.Count - 1);
                    ms.Seek(iAddress, SeekOrigin.Begin);
                    ms.Write(BitConverter.GetBytes(iMessage - 1), 0, 2);
                }
                // The next table entry is 2 bytes further on, and the next message starts right
                // after the bytes just written.
                iAddress += 2;
                iMessage += compressedMessage.Length;
            });

            // Make sure you have a 00 00 at the end, will produce FF FF in Battle Text
            if (ms.ToArray().Length % 2 != 0)
            {
                ms.Seek(0, SeekOrigin.End);
                ms.WriteByte(_myParams.END_TEXT);
            }
            _sections[(int)pNum] = ms.ToArray();
        }
    }
}
