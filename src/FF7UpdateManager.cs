using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using soldier.Properties;

namespace soldier
{
    /// <summary>
    /// Handle the data in the game Iso
    /// </summary>
    public class FF7UpdateManager
    {
        /// <summary>
        /// Callback function type definition
        /// </summary>
        /// <param name="pMessage"></param>
        /// <param name="pLine">append a CR LF at the end</param>
        /// <param name="pReplace">replace the last chars written with the message</param>
        public delegate void WriteLogFunc(string pMessage, bool pLine, bool pReplace);

        /// <summary>
        /// Callbackfunction to inform calling methods of logging messages; use as command from within this class
        /// </summary>
        public static WriteLogFunc WriteLogPrototype = (pMessage, pLine, pReplace) => {};

        /// <summary>
        /// Signature at the start of the fragmentation file
        /// </summary>
        private const int FRAG_SIGNATURE = 0x47415246;

        /// <summary>
        /// The full path of the iso containing the data
        /// </summary>
        private string m_fileIso;
        /// <summary>
        /// The full path of the fragmentation file
        /// </summary>
        private string m_fileFrag;
        /// <summary>
        /// Temporary variable for recording the name of the current file we are hacking
        /// </summary>
        private string m_fileData;

        /// <summary>
        /// Free sector blocks of the iso (start sector, number of sectors)
        /// </summary>
        private SortedList<uint, ushort> m_fragmentation;

        /// <summary>
        /// Application settings
        /// </summary>
        private Settings m_myParams = new Settings();

        /// <summary>
        /// Temporary buffer to read sector sizes
        /// </summary>
        private byte[] m_buff = new byte[4];

        /// <summary>
        /// The standard convention for data on a Playstation 1 disc
        /// </summary>
        private byte[] m_preHeader = { 0, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0 };
        /// <summary>
        /// The standard Sector header for a data sector on Playstation disc
        /// </summary>
        private byte[] m_shData = { 0, 0, 0x8, 0, 0, 0, 0x8, 0 };
        /// <summary>
        /// The standard Sector header for the last sector of a file on the Playstation disc
        /// </summary>
        private byte[] m_shEnd = { 0, 0, 0x89, 0, 0, 0, 0x89, 0 };
        /// <summary>
        /// The standard Sector header for a file that is not stored on the disc
        /// </summary>
        private byte[] m_shVoid = { 0, 0, 0x20, 0, 0, 0, 0x20, 0 };

        /// <summary>
        /// Constructor to initialize class
        /// </summary>
        /// <param name="pFileIso">FullName of the data image containing the ROM.</param>
        public FF7UpdateManager(string pFileIso)
        {
            // A missing image fails here, before any path is derived from it.
            FileInfo l_fileInfo = new FileInfo(pFileIso);

            if (l_fileInfo.Exists == false)
                throw new FF7Exception(eErrorCodes.FILE_NOT_FOUND, "The image disk [" + l_fileInfo.FullName + "] could not be found!");

            // The fragmentation file sits next to the image, with the same name and a ".frg"
            // extension. For example, "game.bin" gives "game.frg".
            m_fileIso = pFileIso;

            // base filename for frg FILE
            m_fileFrag = Path.ChangeExtension(l_fileInfo.FullName, ".frg");
        }

        /// <summary>
        /// Constructor to initialize class for testing only
        /// </summary>
        /// <param name="pFileIso"></param>
        /// <param name="pFileFrag"></param>
        public FF7UpdateManager(string pFileIso, string pFileFrag)
        {
            m_fileIso = pFileIso;
            m_fileFrag = pFileFrag;
        }

        /// <summary>
        /// Each wrapper maps to one form of the callback. WriteLog appends, WriteLineLog ends the
        /// line, and WriteReplaceLog overwrites the last text written, which is used for progress
        /// counters.
        /// </summary>
        public void WriteLog(String pMessage)
        {
            WriteLogPrototype(pMessage, false, false);
        }

        public void WriteLineLog(String pMessage)
        {
            WriteLogPrototype(pMessage, true, false);
        }

        public void WriteReplaceLog(String pMessage)
        {
            WriteLogPrototype(pMessage, false, true);
        }

        #region Calcul de la position du file dans l'iso
        /// <summary>
        /// Find the sectors of the file
        /// </summary>
        /// <param name="pStart">Byte of start of the search</param>
        /// <param name="pEnd">Byte of end of the search</param>
        /// <param name="pFileToAdd">The file to find</param>
        /// <returns>sector of the file in the iso image</returns>
        private long FindFile(long pStart, long pEnd, string pFileToAdd)
        {
            // distance in bytes from start of the image
            long l_position = 0;

            // Returns the offset of the 4-byte little-endian start-sector field in the directory
            // record that names the file. The name is matched in upper case, because ISO 9660
            // names are stored that way.
            FileInfo l_iso = new FileInfo(m_fileIso);
            if (l_iso.Exists == false)
                throw new FF7Exception("Iso [" + l_iso.FullName + "] not found!");

            FileStream l_fileIsoStream = new FileStream(m_fileIso, FileMode.Open);

            FileInfo l_fileInfo = new FileInfo(pFileToAdd);
            // looking for uppercase only
            string l_toFind = l_fileInfo.Name.ToUpper();

            // The scan runs up to pEnd, so the image must be at least that long. Otherwise
            // ReadByte would hit end of file and return -1, which becomes 0xFF after the cast.
            if (new FileInfo(m_fileIso).Length < pEnd)
            {
                l_fileIsoStream.Close();
                throw new FF7Exception("File [" + l_iso.FullName + "] is too small!");
            }

            // set at start of the search
            l_fileIsoStream.Seek(pStart, SeekOrigin.Begin);
            // set position to the initial position of the search (equal to pStart)
            l_position = 0;

            int j;
            while (true)
            {
                // l_position counts every byte read from pStart onward, so pStart + l_position is
                // always the absolute offset just past the last byte read.
                byte l_buffer = (byte)l_fileIsoStream.ReadByte();
                l_position++;

                // Reaching pEnd takes this branch even when the byte does not match, so the end
                // test below runs before any comparison.
                if (l_buffer == l_toFind[0] || (pStart + l_position) >= pEnd)
                {
                    if ((pStart + l_position) >= pEnd)
                    {
                        l_fileIsoStream.Close();
                        throw new FF7Exception("File [" + l_toFind + "] not found in iso [" + l_iso.FullName + "]!");
                    }

                    j = 1;
                    // The first character has already matched. This loop reads the rest of the
                    // name plus one more byte, so on a full match j ends at length + 1 and the
                    // stream sits j bytes past the start of the name.
                    do
                    {
                        l_buffer = (byte)l_fileIsoStream.ReadByte();
                        j++;
                        l_position++;

                    } while (j <= l_toFind.Length && l_buffer == l_toFind[j - 1]);

                    bool s = false;
                    if (j > l_toFind.Length)
                    {
                        // This moves to 9 bytes before the name and reads a 16-bit little-endian
                        // value there. The next seek of 7 + j returns exactly to where the scan
                        // stopped, because -9 - j + 2 + 7 + j = 0.
                        l_fileIsoStream.Seek(-9 - j, SeekOrigin.Current);
                        UInt16 l_nextCar = (byte)l_fileIsoStream.ReadByte();
                        l_nextCar += (ushort)(l_fileIsoStream.ReadByte() * 256);
                        l_fileIsoStream.Seek(7 + j, SeekOrigin.Current);

                        // A name match alone is not enough. The value before the name must also
                        // equal END_FILE, which rejects the same text appearing elsewhere in the
                        // search range.
                        if (l_nextCar == m_myParams.END_FILE)
                            s = true;
                    }
                    
                    if (s)
                        break;
                }
            }

            l_fileIsoStream.Close();

            // The start of the name is pStart + l_position - j. In an ISO 9660 record the name
            // begins at offset 33 and the extent field at offset 2, so the result is 31 bytes
            // before the name.
            return pStart + l_position - j - 31;
        }

        /// <summary>
        /// Read position and size of the file.
        /// </summary>
        /// <param name="pStart">Byte of start of the search</param>
        /// <param name="pEnd">Byte of end of the search</param>
        /// <param name="pFichier"></param>
        /// <param name="pSecteur"></param>
        /// <param name="pTaille"></param>
        internal void ReadFileInformations(long pStart, long pEnd, string pFichier, out UInt32 pSecteur, out UInt32 pTaille)
        {
            Byte[] l_buffer = new Byte[4];
            Byte[] l_size = new Byte[4];

            // The record stores the sector as a 4-byte little-endian value followed by the same
            // value big-endian, and then the size in the same both-endian form. Only the
            // little-endian copies are read, which is why 4 bytes are skipped between them.
            long l_debut = FindFile(pStart, pEnd, pFichier);

            FileStream l_stream = new FileStream(m_fileIso, FileMode.Open);

            l_stream.Seek(l_debut, SeekOrigin.Begin);

            l_stream.Read(l_buffer, 0, 4);
            pSecteur = BitConverter.ToUInt32(l_buffer, 0);
            l_stream.Seek(4, SeekOrigin.Current);

            l_stream.Read(l_size, 0, 4);
            pTaille = BitConverter.ToUInt32(l_size, 0);

            l_stream.Close();
        }

        #endregion

        #region fichager
        /// <summary>
        /// Initialize fragmentation sorted list
        /// </summary>
        private void InitializeFragmentation()
        {
            // Builds the free-sector list by scanning the whole image. It is the slow path, and is
            // taken only when no usable .frg file exists.
            FileInfo l_fileInfo = new FileInfo(m_fileIso);

            // Only whole raw sectors are counted. A partial sector at the end of the image is
            // ignored.
            UInt32 l_lSector = (UInt32)(l_fileInfo.Length / m_myParams.S_SIZE);
            m_fragmentation = new SortedList<uint, ushort>();

            byte[] l_buffer = new byte[m_myParams.D_SIZE];
            byte[] l_head = new byte[m_myParams.H_SIZE];

            FileStream l_fileIsoStream = new FileStream(m_fileIso, FileMode.Open);

            WriteLineLog(String.Format("Initializing fragmentation (may take a moment, be patient!): 0/{0}", l_lSector));

            for (uint l_index = 0; l_index < l_lSector; l_index++)
            {
                // Each sector is read as header, data area and trailer, so the stream position and
                // the sector index stay in step.
                l_fileIsoStream.Seek(l_index * m_myParams.S_SIZE, SeekOrigin.Begin);
                l_fileIsoStream.Read(l_head, 0, (int)m_myParams.H_SIZE);
                l_fileIsoStream.Read(l_buffer, 0, (int)m_myParams.D_SIZE);
                l_fileIsoStream.Seek(m_myParams.B_SIZE, SeekOrigin.Current);

                // Bytes 16 to 23 of a raw sector are the 8-byte subheader, which follows the
                // 12-byte sync pattern and the 4-byte address. A sector counts as free only when
                // all 8 bytes equal m_shVoid.
                if (l_head[16] == m_shVoid[0] && l_head[17] == m_shVoid[1] && l_head[18] == m_shVoid[2] && l_head[19] == m_shVoid[3]
                    && l_head[20] == m_shVoid[4] && l_head[21] == m_shVoid[5] && l_head[22] == m_shVoid[6] && l_head[23] == m_shVoid[7])
                    m_fragmentation.Add(l_index, 1);

                // Progress is reported every 10000 sectors, so the log does not slow the scan.
                if ((l_index % 10000) == 0)
                    WriteReplaceLog(String.Format("Initializing fragmentation (may take a moment, be patient!): {0}/{1}", l_index, l_lSector));
            }

            l_fileIsoStream.Close();

            WriteReplaceLog(String.Format("Initializing fragmentation (may take a moment, be patient!): {0}/{0}", l_lSector));

            // add end of iso marker
            m_fragmentation.Add(l_lSector, 777);

            // if the amount of fragment is smaller than before, the VOID sectors are contigus
            // you can not "jump" a sector occupied!
            for (int l_index = 0; l_index < m_fragmentation.Keys.Count - 1; l_index++)
            {
                if (m_fragmentation.Keys[l_index] + m_fragmentation.Values[l_index] == m_fragmentation.Keys[l_index + 1])
                {
                    m_fragmentation[m_fragmentation.Keys[l_index]] += m_fragmentation.Values[l_index + 1];
                    m_fragmentation.Remove(m_fragmentation.Keys[l_index + 1]);
                    l_index--;
                }
            }
            
            // resize the file
            l_fileIsoStream = new FileStream(m_fileIso, FileMode.Open);
            // The image is cut to the sector count implied by the end marker.
            l_fileIsoStream.SetLength(m_fragmentation.Keys[m_fragmentation.Count - 1] * m_myParams.S_SIZE);

            // update the iso header with the new size
            Byte[] l_toInsert = BitConverter.GetBytes(m_fragmentation.Keys[m_fragmentation.Count - 1]);
            l_fileIsoStream.Seek(0x09368, SeekOrigin.Begin);
            l_fileIsoStream.Write(l_toInsert, 0, 4);

            Byte l_buffTemp = l_toInsert[0];
            l_toInsert[0] = l_toInsert[3];
            l_toInsert[3] = l_buffTemp;

            l_buffTemp = l_toInsert[1];
            l_toInsert[1] = l_toInsert[2];
            l_toInsert[2] = l_buffTemp;

            l_fileIsoStream.Write(l_toInsert, 0, 4);
            l_fileIsoStream.Close();
        }

        /// <summary>
        /// Calculate fragmentation
        /// </summary>
        private void CalculateFragmentation()
        {
            FileInfo l_fileIso = new FileInfo(m_fileIso);
            Int64 l_isoLenght = l_fileIso.Length;

            FileInfo l_fileInfo = new FileInfo(m_fileFrag);

            // The .frg file is reused when it can be read, which avoids rescanning the image.
            // Otherwise it is rebuilt from the image.
            if (!l_fileInfo.Exists)
            {
                InitializeFragmentation();
            }
            else
            {
                // file already exists, only open it
                FileStream l_fileStream = new FileStream(m_fileFrag, FileMode.Open);
                m_fragmentation = new SortedList<uint, ushort>();
                m_fragmentation = ReadFragmentation(l_fileStream);
                l_fileStream.Close();

                // unknown frag file content, rebuild it from the iso
                if (m_fragmentation == null)
                    InitializeFragmentation();
            }

            // OpenOrCreate does not truncate. A list written here that is shorter than the old
            // file leaves old bytes at the end, but the count field stops the reader before them.
            FileStream l_fileStreamNew = new FileStream(m_fileFrag, FileMode.OpenOrCreate);

            WriteFragmentation(l_fileStreamNew, m_fragmentation);
            l_fileStreamNew.Close();
        }

        /// <summary>
        /// Read the fragmentation list from the frag file
        /// </summary>
        /// <param name="pStream">The opened frag file</param>
        /// <returns>the fragmentation list, null if the content is not recognized</returns>
        private static SortedList<uint, ushort> ReadFragmentation(Stream pStream)
        {
            // File layout: the signature, a 32-bit entry count, then per entry a 4-byte start
            // sector and a 2-byte sector count, all little-endian as BinaryReader reads them.
            BinaryReader l_reader = new BinaryReader(pStream);

            if (pStream.Length < 8 || l_reader.ReadInt32() != FRAG_SIGNATURE)
                return null;

            int l_count = l_reader.ReadInt32();
            // A negative count or a file too short for count × 6 bytes is treated as unknown
            // content, and the caller rebuilds the list.
            if (l_count < 0 || pStream.Length < 8 + (long)l_count * 6)
                return null;

            SortedList<uint, ushort> l_fragmentation = new SortedList<uint, ushort>();
            for (int l_index = 0; l_index < l_count; l_index++)
            {
                UInt32 l_key = l_reader.ReadUInt32();
                UInt16 l_value = l_reader.ReadUInt16();
                // The indexer is used instead of Add, so a repeated key keeps its last value and
                // does not throw.
                l_fragmentation[l_key] = l_value;
            }

            return l_fragmentation;
        }

        /// <summary>
        /// Write the fragmentation list in the frag file
        /// </summary>
        /// <param name="pStream">The opened frag file</param>
        /// <param name="pFragmentation">The fragmentation list</param>
        private static void WriteFragmentation(Stream pStream, SortedList<uint, ushort> pFragmentation)
        {
            // The writer is not disposed, so closing the stream stays with the caller. Flush makes
            // sure everything is in the stream before that.
            BinaryWriter l_writer = new BinaryWriter(pStream);

            l_writer.Write(FRAG_SIGNATURE);
            l_writer.Write(pFragmentation.Count);
            foreach (KeyValuePair<UInt32, UInt16> l_val in pFragmentation)
            {
                l_writer.Write(l_val.Key);
                l_writer.Write(l_val.Value);
            }

            l_writer.Flush();
        }

        /// <summary>
        /// Calculate location of the file
        /// </summary>
        /// <param name="pSecteurInit">Start sector of the file</param>
        /// <param name="pTailleInit">Old data size</param>
        /// <param name="pNewSect">New start sector of the file</param>
        /// <param name="pNewTaille">New data size</param>
        private void CalculateLocation(UInt32 pSecteurInit, UInt32 pTailleInit, out UInt32 pNewSect, UInt32 pNewTaille)
        {
            // Chooses where the new data goes and keeps m_fragmentation consistent: old blocks
            // that were freed are added, and blocks that were used are removed or shortened.
            Byte[] l_buff = new Byte[4];

            // calculate size in sectors
            UInt16 l_nSecteur = (ushort)(pNewTaille / m_myParams.D_SIZE);
            if ((pNewTaille % m_myParams.D_SIZE) != 0)
                l_nSecteur++;

            UInt16 l_nSi = (ushort)(pTailleInit / m_myParams.D_SIZE);
            if ((pTailleInit % m_myParams.D_SIZE) != 0)
                l_nSi++;

            //Position end-of-ISO-file pointer in the fragmentation sorted list
            UInt32 l_eof = m_fragmentation.Keys[m_fragmentation.Keys.Count - 1];

            // When the sector count is unchanged the file is rewritten in place, and the free list
            // is left alone.
            if (l_nSecteur == l_nSi)
            {
                //Perfect ! It's the same size than the old file..
                pNewSect = pSecteurInit;
            }
            else
            {
                // try to find a location for direct replacement
                UInt32 l_sectLibre = l_eof;

                //Search a free sector space large enough for the file (defrag step)
                foreach (KeyValuePair<UInt32, UInt16> l_val in m_fragmentation)
                {
                    // This is a best fit. It keeps the smallest block that still holds l_nSecteur
                    // sectors, starting from the end marker's value as the upper bound. A tie goes
                    // to the later key.
                    if (l_val.Value >= l_nSecteur && l_val.Value <= m_fragmentation[l_sectLibre])
                        l_sectLibre = l_val.Key;
                }

                //We found one
                if (l_sectLibre != l_eof)
                {
                    pNewSect = l_sectLibre;

                    // if it is the last file and we are reducing the size
                    if (pSecteurInit + l_nSi == l_eof)
                    {
                        //Removing old, real "EOF" entry
                        m_fragmentation.Remove(l_sectLibre);
                        
                        //Adding new EOF entry
                        m_fragmentation.Add(l_eof - l_nSi, m_fragmentation[l_eof]);

                        //Removing old EOF entry
                        m_fragmentation.Remove(l_eof);

                        l_eof -= l_nSi;
                    }
                    else
                    {
                        //Update the non-used sector block list
                        UInt16 l_restSecteurl = (ushort)(m_fragmentation[l_sectLibre] - l_nSecteur);
                        if (l_restSecteurl > 0)
                        {
                            m_fragmentation.Add(l_sectLibre + l_nSecteur, l_restSecteurl);
                        }

                        m_fragmentation.Remove(l_sectLibre);

                        //One old sector block chained linked list is available now
                        m_fragmentation.Add(pSecteurInit, l_nSi);
                    }
                }
                else
                {
                    //Shorter file or file being at end of iso, placed in place!
                    //Adding freed block to linked list of available block
                    if (((l_nSecteur < l_nSi) && (pSecteurInit + l_nSi != l_eof)) || (pSecteurInit + l_nSi == l_eof))
                    {
                        pNewSect = pSecteurInit;

                        if ((l_nSecteur < l_nSi) && (pSecteurInit + l_nSi != l_eof))
                            m_fragmentation.Add((pNewSect + l_nSecteur), (ushort)(l_nSi - l_nSecteur));

                        if (pSecteurInit + l_nSi == l_eof)
                        {
                            m_fragmentation.Add((l_eof + l_nSecteur) - l_nSi, m_fragmentation[l_eof]);
                            m_fragmentation.Remove(l_eof);
                            // This uint arithmetic wraps around when the file shrinks. The sum
                            // still comes out as l_eof minus the difference.
                            l_eof += (uint)l_nSecteur - (uint)l_nSi;
                        }
                    }
                    //End of ISO, space placed in dictionnary m_fragmentation, it'll be added to the file later
                    else
                    {
                        // Otherwise the file is appended at the image end. Its old sectors are
                        // freed, and the end marker moves past the new data, which grows the image
                        // further down.
                        pNewSect = l_eof;

                        m_fragmentation.Add(pSecteurInit, l_nSi);

                        m_fragmentation.Add(l_eof + l_nSecteur, m_fragmentation[l_eof]);
                        m_fragmentation.Remove(l_eof);
                        l_eof += l_nSecteur;
                    }
                }
            }

            // if the amount of fragment is smaller than before - Verifie s'il n'y a pas des blocs vide non reconnus (pas de ecr)
            for (int l_index = 0; l_index < m_fragmentation.Keys.Count - 1; l_index++)
            {
                if (m_fragmentation.Keys[l_index] + m_fragmentation.Values[l_index] == m_fragmentation.Keys[l_index + 1])
                {
                    m_fragmentation[m_fragmentation.Keys[l_index]] += m_fragmentation.Values[l_index + 1];
                    m_fragmentation.Remove(m_fragmentation.Keys[l_index + 1]);
                    l_index--;
                }
            }

            // file changed
            if (pSecteurInit != pNewSect || l_nSi != l_nSecteur)
            {
                // update new EOF
                FileStream l_fileIso = new FileStream(m_fileIso, FileMode.Open);

                // The image length is l_eof sectors, as at initialisation.
                l_fileIso.SetLength((long)(l_eof * m_myParams.S_SIZE));

                // update Iso header
                l_buff = BitConverter.GetBytes(l_eof);
                l_fileIso.Seek(0x09368, SeekOrigin.Begin);
                l_fileIso.Write(l_buff, 0, 4);

                // reverse byte order
                Byte l_buffTemp = l_buff[0];
                l_buff[0] = l_buff[3];
                l_buff[3] = l_buffTemp;

                l_buffTemp = l_buff[1];
                l_buff[1] = l_buff[2];
                l_buff[2] = l_buffTemp;

                l_fileIso.Write(l_buff, 0, 4);
                l_fileIso.Close();

                // now keep this information in the frag file
                FileStream l_fileFrag = new FileStream(m_fileFrag, FileMode.OpenOrCreate);
                WriteFragmentation(l_fileFrag, m_fragmentation);
                l_fileFrag.Close();
            }
        }
        #endregion

        #region Manipulation des fichiers dans l'iso

        /// <summary>
        /// Write position and size of the file in the iso
        /// </summary>
        /// <param name="pStart">Byte of start of the search</param>
        /// <param name="pEnd">Byte of end of the search</param>
        /// <param name="pFichier"></param>
        /// <param name="pSecteur">Value of the sector to store</param>
        /// <param name="pTaille">Value of the taille to store</param>
        private void WriteFileInformations(long pStart, long pEnd, string pFichier, UInt32 pSecteur, UInt32 pTaille)
        {
            // Writes the new sector and size into the directory record in both-endian form: each
            // value little-endian, then byte-reversed big-endian.
            Byte[] l_buffer = new Byte[4];

            // find file position
            long l_debut = FindFile(pStart, pEnd, pFichier);
            if (l_debut < 0)
                throw new FF7Exception("File [" + pFichier + "] not found in the iso [" + m_fileIso + "]!");

            FileStream l_stream = new FileStream(m_fileIso, FileMode.Open);

            l_stream.Seek(l_debut, SeekOrigin.Begin);

            l_buffer = BitConverter.GetBytes(pSecteur);
            l_stream.Write(l_buffer, 0, 4);

            // reverse byte order
            Byte l_buffTemp = l_buffer[0];
            l_buffer[0] = l_buffer[3];
            l_buffer[3] = l_buffTemp;

            l_buffTemp = l_buffer[1];
            l_buffer[1] = l_buffer[2];
            l_buffer[2] = l_buffTemp;

            l_stream.Write(l_buffer, 0, 4);

            // writing size
            l_buffer = BitConverter.GetBytes(pTaille);
            l_stream.Write(l_buffer, 0, 4);

            // reverse byte order
            l_buffTemp = l_buffer[0];
            l_buffer[0] = l_buffer[3];
            l_buffer[3] = l_buffTemp;

            l_buffTemp = l_buffer[1];
            l_buffer[1] = l_buffer[2];
            l_buffer[2] = l_buffTemp;

            l_stream.Write(l_buffer, 0, 4);

            l_stream.Close();
        }

        /// <summary>
        /// Convert decimal to hexa, cumbersome but necessary
        /// The PlayStation manual way
        /// </summary>
        /// <param name="pDec">The value to convert</param>
        /// <returns></returns>
        private Byte Dec2Hex(byte pDec)
        {
            return (Byte)((16 * (pDec / 10)) + (pDec % 10));
        }

        /// <summary>
        /// Convert Hexa to decimal, cumbersome but necessary
        /// The PlayStation manual way
        /// </summary>
        /// <param name="pHex">The value to convert</param>
        /// <returns></returns>
        private Byte Hex2Dec(byte pHex)
        {
            return (Byte)((10 * (pHex / 16)) + (pHex % 16));
        }

        /// <summary>
        /// Given a 32-bit integer (decimal), calculate the 4-bytes header of the sector
        /// </summary>
        /// <param name="pNumber"></param>
        /// <returns></returns>
        private Byte[] Int2Header(int pNumber)
        {
            // convert the decimal number in hexa
            Int32.Parse(String.Format("{0:X}", pNumber), System.Globalization.NumberStyles.HexNumber);

            Byte[] l_head = new byte[4];


            //Nothing was done in the game pregap so we handle this special case
            if (pNumber < 4350)
            {
                l_head[0] = Dec2Hex(0);
                l_head[1] = Dec2Hex((Byte)((pNumber / 75) + 2));
                l_head[2] = Dec2Hex((Byte)(pNumber - 75 * (Hex2Dec(l_head[1]) - 2)));
                l_head[3] = Dec2Hex(2);
            }
            else
            {
                // From 4350 on, the 150-frame offset is added first. For example, sector 5000
                // gives 5150 frames, which is 1 minute, 8 seconds and 50 frames, so the bytes are
                // 01 08 50 02.
                l_head[0] = Dec2Hex((Byte)((pNumber + 150) / 4500));
                l_head[1] = Dec2Hex((Byte)((pNumber + 150 - Hex2Dec(l_head[0]) * 4500) / 75));
                l_head[2] = Dec2Hex((Byte)(pNumber + 150 - Hex2Dec(l_head[0]) * 4500 - Hex2Dec(l_head[1]) * 75));
                l_head[3] = Dec2Hex(2);
            }

            return l_head;
        }

        /// <summary>
        /// Create the sectors containing the file
        /// </summary>
        /// <param name="pFile">The file to convert in array of bytes</param>
        /// <param name="pSector">the first sector of the proper song in the CD</param>
        /// <returns>the file in BYTE format</returns>
        private Byte[] CreateSector(Byte[] pFile, int pSector)
        {
            Byte[] l_head = new byte[4];
            Byte[] l_buff = new byte[m_myParams.D_SIZE];
            Byte[] ecc = new byte[m_myParams.B_SIZE];

            MemoryStream l_stream = new MemoryStream(pFile);

            // calcul the number of sector necessary without taking in account the size of the last sector
            int l_nSector = (int)(l_stream.Length / m_myParams.D_SIZE);

            // bonus : the size remaining in the last sector
            int l_bonusSize = (int)(l_stream.Length % m_myParams.D_SIZE);

            // An empty pFile still builds one sector. The read of a full data area from the empty
            // stream then returns 0 and this method throws.
            if (l_bonusSize != 0)
                l_nSector++;

            if (l_bonusSize == 0)
                l_bonusSize = (int)m_myParams.D_SIZE;

            MemoryStream l_memoryStream = new MemoryStream();

            int i;
            for (i = 0; i < (l_nSector - 1); i++)
            {
                l_memoryStream.Write(m_preHeader, 0, (int)m_myParams.PH_SIZE);
                
                l_head = Int2Header(pSector + i);
                l_memoryStream.Write(l_head, 0, 4);
                l_memoryStream.Write(m_shData, 0, (int)m_myParams.SH_SIZE);

                int l_readsizeReturn = l_stream.Read(l_buff, 0, (int)m_myParams.D_SIZE);
                if (l_readsizeReturn != m_myParams.D_SIZE)
                    throw new FF7Exception("Error reading");
                l_memoryStream.Write(l_buff, 0, (int)m_myParams.D_SIZE);
                l_memoryStream.Write(ecc, 0, (int)m_myParams.B_SIZE);
            }

            l_memoryStream.Write(m_preHeader, 0, (int)m_myParams.PH_SIZE);
            l_head = Int2Header(pSector + i);
            l_memoryStream.Write(l_head, 0, 4);
            l_memoryStream.Write(m_shEnd, 0, (int)m_myParams.SH_SIZE);

            // writes the size of the file at the end of the buff
            int l_readsize = l_stream.Read(l_buff, 0, l_bonusSize);
            if (l_readsize != l_bonusSize)
                throw new FF7Exception("Error reading");
            l_memoryStream.Write(l_buff, 0, l_bonusSize);

            // rempli le reste en 0
            for (i = l_bonusSize; i < m_myParams.D_SIZE; i++)
                l_memoryStream.WriteByte(0);

            // writes an empty ecc (no effect on the game)
            l_memoryStream.Write(ecc, 0, (int)m_myParams.B_SIZE);
            // Trimming Capacity to Length makes GetBuffer return exactly the written bytes, even
            // after the stream is closed.
            l_memoryStream.Capacity = (int)l_memoryStream.Length;
            
            l_stream.Close();
            l_memoryStream.Close();

            // the sectors of the file
            return l_memoryStream.GetBuffer();
        }

        /// <summary>
        /// Insert the sectors in the iso
        /// </summary>
        /// <param name="pIso">The file we open to write in</param>
        /// <param name="pSectors">The iso position of the sectors</param>
        /// <param name="pSector">the FIELD where he is going to insert</param>
        private void InsertSector(string pIso, Byte[] pSectors, UInt32 pSector)
        {
            Byte[] buffer = new byte[m_myParams.S_SIZE];

            // the file in BYTE format to convert in sectors
            MemoryStream l_stream = new MemoryStream(pSectors);

            // open the file to write in
            FileStream l_stream2 = new FileStream(pIso, FileMode.Open);

            // if the stream has more data than whole sectors, we throw an exception !
            if ((l_stream.Length % m_myParams.S_SIZE) != 0)
            {
                l_stream.Close();
                l_stream2.Close();
                throw new FF7Exception("File strange !");
            }

            // reset the curseur in he iso to write
            l_stream2.Seek(pSector * m_myParams.S_SIZE, SeekOrigin.Begin);

            int l_nSector = (int)(l_stream.Length / m_myParams.S_SIZE);
            for (int j = 0; j < l_nSector; j++)
            {
                l_stream.Read(buffer, 0, (int)m_myParams.S_SIZE);
                l_stream2.Write(buffer, 0, (int)m_myParams.S_SIZE);
            }
            l_stream.Close();
            l_stream2.Close();
        }

        /// <summary>
        /// Open and extract the file (only its sections) in a readable mode
        /// attention, Field.bin contient l'index des fichier dans FIELD. Le FIELD_FILE a son propre index
        /// </summary>
        /// <param name="pSecteur">The sector where the file start in the iso</param>
        /// <param name="pTaille">The size of the file in hex</param>
        internal byte[] ExtractFile(UInt32 pSecteur, UInt32 pTaille)
        {
            // examine the file to extract
            byte[] l_buffer = new byte[m_myParams.D_SIZE];

            MemoryStream l_memoryStream = new MemoryStream();
            FileStream l_fileStream = new FileStream(m_fileIso, FileMode.Open);

            // calculate number of sectors to read
            int l_nSector = (UInt16)(pTaille / m_myParams.D_SIZE);
            if ((pTaille % m_myParams.D_SIZE) != 0)
                l_nSector++;

            // reset the cursor
            l_fileStream.Seek(pSecteur * m_myParams.S_SIZE, SeekOrigin.Begin);

            int i;
            for (i = 0; i < (l_nSector - 1); i++)
            {
                // first skip the header stuff because he's useless
                l_fileStream.Seek(m_myParams.H_SIZE, SeekOrigin.Current);
                // read the content
                int l_lectureReelle = l_fileStream.Read(l_buffer, 0, (int)m_myParams.D_SIZE);
                l_memoryStream.Write(l_buffer, 0, l_lectureReelle);
                // skip the footer
                l_fileStream.Seek(m_myParams.B_SIZE, SeekOrigin.Current);
            }

            l_fileStream.Seek(m_myParams.H_SIZE, SeekOrigin.Current);
            int lReadsize = l_fileStream.Read(l_buffer, 0, (int)((pTaille % m_myParams.D_SIZE == 0) ? m_myParams.D_SIZE : (pTaille % m_myParams.D_SIZE)));
            l_memoryStream.Write(l_buffer, 0, lReadsize);

            l_fileStream.Seek(m_myParams.B_SIZE, SeekOrigin.Current);
            // As in CreateSector, trimming makes GetBuffer return exactly the extracted bytes.
            l_memoryStream.Capacity = (int)l_memoryStream.Length;
            l_fileStream.Close();
            l_memoryStream.Close();

            return l_memoryStream.GetBuffer();
        }
        #endregion

        #region mise à jour des fat[]

        /// <summary>
        /// Update the FAT (new index in field.bin)
        /// </summary>
        /// <param name="pSecteurInit">Start sector of the file</param>
        /// <param name="pTailleInit">Old data size</param>
        /// <param name="pNewSect">New start sector of the file</param>
        /// <param name="pNewTaille">New data size</param>
        private void UpdateFieldFat(UInt32 pSecteurInit, UInt32 pTailleInit, UInt32 pNewSect, UInt32 pNewTaille)
        {
            byte[] l_fieldHeader = new byte[8];
            UInt32 l_secteur, l_taille;

            // read FIELD.BIN position
            ReadFileInformations(m_myParams.START_FAT, m_myParams.END_FAT, "FIELD.BIN", out l_secteur, out l_taille);

            // open field.bin
            byte[] l_unCompressed = ExtractFile(l_secteur, l_taille);
            MemoryStream l_fieldBin = new MemoryStream();
            l_fieldBin.Write(l_unCompressed, 0, (int)l_taille);
            l_fieldBin.Seek(0, SeekOrigin.Begin);

            // read the fat of the file field.bin (taille, nSecteurs, taille)
            l_fieldBin.Read(l_fieldHeader, 0, 8);

            // decompressed size of field.bin
            Int64 l_decompressedBinSize = BitConverter.ToInt32(l_fieldHeader, 0);

            // read the rest of the file
            byte[] l_dataFieldBin = new byte[l_taille - 8];
            l_fieldBin.Read(l_dataFieldBin, 0, l_dataFieldBin.Length);

            MemoryStream l_fieldStream = new MemoryStream();
            l_fieldStream.Write(l_dataFieldBin, 0, l_dataFieldBin.Length);
            l_fieldBin.Close();

            MemoryStream l_decryptedStream = new MemoryStream();

            // decompress FIELD.BIN in a new stream
            GZipInputStream l_gzipIn = new GZipInputStream(l_fieldStream);
            l_fieldStream.Seek(0, SeekOrigin.Begin);

            // A single Read into a buffer sized from the header. Bytes the stream does not deliver
            // in that one call stay zero.
            l_dataFieldBin = new byte[l_decompressedBinSize];
            l_gzipIn.Read(l_dataFieldBin, 0, l_dataFieldBin.Length);

            // reload the fat index
            l_decryptedStream = new MemoryStream(l_dataFieldBin);
            l_gzipIn.Close();

            // find the position in the FAT of FIELD_FILE
            switch (l_secteur)
            {
                case 51800:
                    {
                        // Gongaga and some others
                        l_decryptedStream.Seek(0x39D88, SeekOrigin.Begin);
                        break;
                    }
                case 55000:
                    {
                        // ChocoboFarm
                        l_decryptedStream.Seek(0x3A5B8, SeekOrigin.Begin);
                        break;
                    }
                default:
                    {
                        throw new FF7Exception("Unknown field position!");
                    }
            }

            // find the field in the index
            int l_count = 0;
            byte[] l_value = new byte[4];

            UInt32 l_fieldPos;
            // Each pass reads a start sector and skips its size, stepping one 8-byte entry.
            // l_count grows by 4 per entry against a limit of 4815 × 4.
            do
            {
                l_decryptedStream.Read(l_value, 0, 4);
                l_fieldPos = BitConverter.ToUInt32(l_value, 0);
                l_decryptedStream.Seek(4, SeekOrigin.Current);
                l_count += 4;
            } while ((l_fieldPos != pSecteurInit) && l_count < 4815 * 4);

            // wrong count => throw exception
            if (l_count >= 4815 * 4)
            {
                l_decryptedStream.Close();
                throw new FF7Exception("File [" + m_fileData + "] not found in FIELD.BIN !");
            }

            // update FIELD_FILE FAT
            l_decryptedStream.Seek(-8, SeekOrigin.Current);
            l_decryptedStream.Write(BitConverter.GetBytes(pNewSect), 0, 4);
            l_decryptedStream.Write(BitConverter.GetBytes(pNewTaille), 0, 4);

            // compress again the field.bin with the new FIELD_FILE FAT index
            l_fieldStream = new MemoryStream();
            GZipOutputStream l_gzipOut = new GZipOutputStream(l_fieldStream);
            // Level 9 is the strongest gzip compression.
            l_gzipOut.SetLevel(9);
            l_gzipOut.Write(l_decryptedStream.ToArray(), 0, l_decryptedStream.ToArray().Length);
            l_gzipOut.Finish();
            l_fieldStream.Capacity = (int)l_fieldStream.Length;
            l_gzipOut.Close();

            UInt32 l_newTailleField = (UInt32)l_fieldStream.ToArray().Length;

            // update FIELD.BIN header
            l_fieldBin = new MemoryStream();
            l_fieldBin.Write(l_fieldHeader, 0, 8);
            l_fieldBin.Write(l_fieldStream.ToArray(), 0, (int)l_newTailleField);

            // FIELD.BIN is rewritten at its own sector: more sectors would overwrite the file after it.
            if ((l_fieldBin.Length + m_myParams.D_SIZE - 1) / m_myParams.D_SIZE > (l_taille + m_myParams.D_SIZE - 1) / m_myParams.D_SIZE)
                throw new FF7Exception("FIELD.BIN no longer fits in its sectors!");

            // update FIELD.BIN FAT
            WriteFileInformations(m_myParams.START_FAT, m_myParams.END_FAT, "FIELD.BIN", l_secteur, (uint)l_fieldBin.Length);

            // update field FAT(2) : ATTENTION !!!!
            FileStream l_fileStream = new FileStream(m_fileIso, FileMode.Open);
            // A second table in the image at 0x4F694 is scanned in 4-byte steps for FIELD.BIN's
            // sector, up to 736 bytes. On a match, the stream is left on the following 4-byte size
            // field, and only that field is rewritten.
            l_fileStream.Seek(0x4F694, SeekOrigin.Begin);

            l_count = 0;
            do
            {
                l_fileStream.Read(l_value, 0, 4);
                l_fieldPos = BitConverter.ToUInt32(l_value, 0);
                l_count += 4;
                if (l_fieldPos == l_secteur || ((l_count >= 736)))
                {
                    l_fileStream.Read(l_value, 0, 4);
                    UInt32 l_size = System.BitConverter.ToUInt32(l_value, 0);
                    l_fileStream.Seek(-4, SeekOrigin.Current);
                    if (l_fieldPos == l_secteur || (l_size == l_taille) || (l_count >= 736))
                        break;
                }
            } while (true);

            if (l_count >= 736)
            {
                l_fileStream.Close();
                throw new FF7Exception("Unknown field position!");
            }

            // update the field.bin FAT(2)
            l_fileStream.Write(BitConverter.GetBytes((uint)l_fieldBin.Length), 0, 4);
            l_fileStream.Close();

            // Calculate the sectors of the field.bin with his new index and size ! (is the size of the file has really changed ?)
            l_unCompressed = CreateSector(l_fieldBin.ToArray(), (int)l_secteur);
            // update the CD with new information in sectors in FIELD.BIN
            InsertSector(m_fileIso, l_unCompressed, l_secteur);
        }

        /// <summary>
        /// Update the FAT (new index in yamada.bin)
        /// </summary>
        /// <param name="pSecteurInit">Start sector of the file</param>
        /// <param name="pTailleInit">Old data size</param>
        /// <param name="pNewSect">New start sector of the file</param>
        /// <param name="pNewTaille">New data size</param>
        private void UpdateYamadaFat(UInt32 pSecteurInit, UInt32 pTailleInit, UInt32 pNewSect, UInt32 pNewTaille)
        {
            UInt32 l_sect, l_taille;

            // open the file
            ReadFileInformations(0x160000, 0x160120, "YAMADA.BIN", out l_sect, out l_taille);

            byte[] l_fieldBin = ExtractFile(l_sect, l_taille);

            int l_count = 0;
            UInt32 l_fieldSect;
            do
            {
                l_fieldSect = BitConverter.ToUInt32(l_fieldBin, l_count);
                l_count += 8;
            } while ((l_fieldSect != pSecteurInit) && (l_count < l_fieldBin.Length));

            if (l_fieldSect != pSecteurInit)
                throw new FF7Exception("File not found in YAMADA.BIN!");

            MemoryStream l_cryptStream = new MemoryStream(l_fieldBin);
            l_cryptStream.Seek(l_count - 8, SeekOrigin.Begin);
            l_cryptStream.Write(BitConverter.GetBytes(pNewSect), 0, 4);
            l_cryptStream.Write(BitConverter.GetBytes(pNewTaille), 0, 4);
            l_cryptStream.Close();

            // convert memory stream into sectors, with the CD header info
            l_fieldBin = CreateSector(l_fieldBin, (int)l_sect);

            // re insert the Sectors at the proper place !
            InsertSector(m_fileIso, l_fieldBin, l_sect);
        }
        #endregion

        #region update file
        /// <summary>
        /// Update the file
        /// </summary>
        /// <param name="pFileToAdd">The full path + filename of the file to hack in the iso</param>
        /// <param name="pStartFat">Start sector of the file</param>
        /// <param name="pEndFat">End sector of the file</param>
        /// <param name="pBuffer">The file to add</param>
        /// <param name="pFat">0 for the Field.bin ; 1 for the Yamada.bin</param>
        /// <returns>the status of the operation</returns>
        internal bool UpdateFile(string pFileToAdd, long pStartFat, long pEndFat, byte[] pBuffer, FatFile pFat)
        {
            // current file we are hacking
            m_fileData = pFileToAdd;

            if (pFat == FatFile.FIELD && pFileToAdd.EndsWith(".DAT"))
            {
                long fileSize = 0;
                // verification de la taille de field.bin + new FIELD.DAT < MAX_FIELD_SIZE
                // verify the size of the new field is not greater than MAX_FIELD_SIZE
                // A .DAT that does not decompress, or is too big, stops the update before anything
                // is written.
                fileSize = FF7FieldManager.Decompress(pBuffer).Length;
                if (fileSize > m_myParams.MAX_DAT_SIZE)
                    throw new FF7Exception(String.Format("File [{2}] is too big ({0} bytes > {1} bytes MAX), it cannot be used by the game!", fileSize, m_myParams.MAX_DAT_SIZE, pFileToAdd));
            }

            // calculate the FAT of the file in the iso
            uint l_currentSizeSector, l_currentSize;
            // The old sector and size must be read before anything is written, since the index
            // tables are searched by the old sector.
            ReadFileInformations(pStartFat, pEndFat, pFileToAdd, out l_currentSizeSector, out l_currentSize);

            uint l_newFileSize = (uint)pBuffer.Length;

            //Building fragmentation map
            CalculateFragmentation();

            uint l_newSizeSector;
            // calculate the new sector of p_fileToAdd
            CalculateLocation(l_currentSizeSector, l_currentSize, out l_newSizeSector, l_newFileSize);

            // update new file sector in iso
            WriteFileInformations(pStartFat, pEndFat, pFileToAdd, l_newSizeSector, l_newFileSize);

            // updates the fat
            switch (pFat)
            {
                case FatFile.FIELD:
                    {
                        // update the field with the new index
                        UpdateFieldFat(l_currentSizeSector, l_currentSize, l_newSizeSector, l_newFileSize);
                        break;
                    }
                case FatFile.YAMADA:
                    {
                        // update the yamada with the new index
                        UpdateYamadaFat(l_currentSizeSector, l_currentSize, l_newSizeSector, l_newFileSize);
                        break;
                    }
                default:
                    break;
            }

            // convert pBuffer into sectors
            byte[] l_unCompress = CreateSector(pBuffer, (int)l_newSizeSector);
            InsertSector(m_fileIso, l_unCompress, l_newSizeSector);

            string msg = String.Format("File {0} updated with: ", pFileToAdd);
            if (l_newSizeSector == l_currentSizeSector)
            {
                msg += "same position";
            }
            else
            {
                msg += String.Format("new position ({0} --> {1})", l_currentSizeSector, l_newSizeSector);
            }
            WriteLineLog(msg);

            // returns the status of the operation
            return (l_newSizeSector == l_currentSizeSector) ? false : true;
        }

        public bool UpdateFieldFile(string pFileToAdd)
        {
            return UpdateFile(pFileToAdd, m_myParams.START_FAT, m_myParams.END_FAT, File.ReadAllBytes(pFileToAdd), FatFile.FIELD);
        }

        /// <summary>
        /// Window and kernel files share the same directory range and are both recorded in
        /// YAMADA.BIN.
        /// </summary>
        public bool UpdateWindowFile(string pFileToAdd)
        {
            return UpdateFile(pFileToAdd, 0x160000, 0x160120, File.ReadAllBytes(pFileToAdd), FatFile.YAMADA);
        }

        public bool UpdateKernelFile(string pFileToAdd)
        {
            return UpdateFile(pFileToAdd, 0x160000, 0x160120, File.ReadAllBytes(pFileToAdd), FatFile.YAMADA);
        }

        public bool UpdateBattleFile(string pFileToAdd)
        {
            // Battle files are looked up in their own directory range but are still indexed
            // through YAMADA.BIN.
            return UpdateFile(pFileToAdd, 0x27ADEE0, 0x27AE0F0, File.ReadAllBytes(pFileToAdd), FatFile.YAMADA);
        }
        #endregion // update file
    }
}
