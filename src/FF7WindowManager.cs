using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace soldier
{
    /// <summary>
    /// Holds the three decompressed sections of WINDOW.BIN. Section 1 holds the font read by
    /// GetFont and written by SetFont.
    /// </summary>
    public class FF7WindowManager
    {
        //Les parametres de l'applications
        private Properties.Settings m_myParams;

        //fichier Window.bin
        private FileInfo m_windowFile;

        //les sections se trouvant dans le fichier texte
        private List<byte[]> m_sections;

        //indique si un fichier à été chargé
        private bool m_isExtractedFromFile;
        //indique si un dossier à été chargé
        private bool m_isExtractedFromIso;
        //sauvegarde l'iso actuel
        private string m_isoFile;

        //pour autoriser les acces extérieurs aux sections
        public List<byte[]> Sections
        {
            get { return m_sections; }
            set { m_sections = value; }
        }

        /// <summary>
        /// Starts with no source loaded, so every save throws until Load or LoadFromIso succeeds.
        /// </summary>
        public FF7WindowManager(string pAsciiPath)
        {
            m_myParams= new soldier.Properties.Settings();

            //alloue la place en memoire
            m_sections= new List<byte[]>();

            m_isExtractedFromFile = false;
            m_isExtractedFromIso = false;
        }

        /// <summary>
        /// Reads exactly three entries. Each is a 6-byte header (2-byte compressed size, 2-byte
        /// decompressed size, 2 bytes not read here) followed by gzip data of the compressed size.
        /// </summary>
        private void LoadSections(byte[] pFileBuffer)
        {
            MemoryStream windowStream = new MemoryStream(pFileBuffer);

            //allocation des sections
            m_sections = new List<byte[]>();

            //lecture du chunk
            byte[] chunk = new byte[6];
            for (int i = 0; i < 3; i++)
            {
                windowStream.Read(chunk, 0, 6);

                //lecture des données
                int compByteSize = BitConverter.ToUInt16(chunk, 0);
                int OutputByteSize = BitConverter.ToUInt16(chunk, 2);

                //decompression
                byte[] compBuffer = new byte[compByteSize];
                windowStream.Read(compBuffer, 0, compByteSize);
                MemoryStream compStream = new MemoryStream(compBuffer);
                GZipInputStream gzipInput = new GZipInputStream(compStream);
                compStream.Seek(0, System.IO.SeekOrigin.Begin);

                //sauvegarde de la section
                byte[] buffer = new byte[OutputByteSize];
                gzipInput.Read(buffer, 0, buffer.Length);
                gzipInput.Close();
                m_sections.Add(buffer);
            }

            //ferme le flux
            windowStream.Close();
        }

        /// <summary>
        /// Writes each section as a 6-byte header followed by its gzip data, then two zero bytes.
        /// Sizes are written in 16 bits, so each section and its compressed form must stay under
        /// 65536 bytes.
        /// </summary>
        private byte[] SaveSections()
        {
            //tailles des sections
            int oldFileSize = 0;

            //ecrit le flux memoire
            MemoryStream windowStream = new MemoryStream();

            int currentSect = 0;
            foreach (byte[] section in m_sections)
            {
                oldFileSize += section.Length;

                //ecrit le buffer compresse
                MemoryStream compStream = new MemoryStream();
                GZipOutputStream gzipOutput = new GZipOutputStream(compStream);
                gzipOutput.SetLevel(9);
                gzipOutput.Write(section, 0, section.Length);
                gzipOutput.Finish();
                compStream.Capacity = (int)compStream.Length;
                gzipOutput.Close();
                // Only the first 2 of the 4 bytes BitConverter gives are written, which is the low
                // 16 bits on little-endian Windows; 300 becomes 2C 01. The compressed size comes
                // first, as LoadSections expects.
                windowStream.Write(BitConverter.GetBytes(compStream.ToArray().Length), 0, 2);

                windowStream.Write(BitConverter.GetBytes(section.Length), 0, 2);

                // The third header field is 0 for sections 0 and 1 and 1 for section 2. Indices
                // past 2 get no field, so the list must hold exactly three sections.
                switch (currentSect)
                {
                    case 0:
                        windowStream.Write(BitConverter.GetBytes(0), 0, 2);
                        break;
                    case 1:
                        windowStream.Write(BitConverter.GetBytes(0), 0, 2);
                        break;
                    case 2:
                        windowStream.Write(BitConverter.GetBytes(1), 0, 2);
                        break;
                }
                currentSect += 1;
                windowStream.Write(compStream.ToArray(), 0, compStream.ToArray().Length );
            }
            // Two zero bytes follow the last section.
            windowStream.WriteByte(0);
            windowStream.WriteByte(0);

            windowStream.Close();
            return windowStream.ToArray();
        }

        /// <summary>
        /// Throws FF7Exception if the file does not exist. The flags are cleared before parsing, so
        /// a failed parse leaves nothing marked as loaded.
        /// </summary>
        public void Load(string pFile)
        {
            if (!File.Exists(pFile))
            {
                throw new FF7Exception("Window.bin file not found!");
            }
            //Mémorise le fichier window.bin
            m_windowFile = new FileInfo(pFile);

            //réinitialise l'état de chargement
            m_isExtractedFromFile = false;
            m_isExtractedFromIso = false;

            //charge les données du fichier
            LoadSections(File.ReadAllBytes(pFile));

            m_isExtractedFromFile = true;
        }

        /// <summary>
        /// Reads WINDOW.BIN from a disc image. The image path is kept so that SaveFileInIso() with
        /// no argument writes back into the same image.
        /// </summary>
        public void LoadFromIso(string pIsoFile)
        {
            if (m_isExtractedFromFile || m_isExtractedFromIso)
            {
                m_isExtractedFromFile = false;
                m_isExtractedFromIso = false;
            }

            //sauvegarde le fichier iso
            m_isoFile= pIsoFile;

            //exemple d'utilisation de la classe FF7UpdateManager
            FF7UpdateManager updater = new FF7UpdateManager(pIsoFile);

            //cherche l'adresse du fichier
            uint address;
            uint size;
            updater.ReadFileInformations(1441792, 1442080, "WINDOW.BIN", out address, out size);

            //extrait le fichier window
            byte[] buff = updater.ExtractFile(address, size);

            //decompresse le fichier
            LoadSections(buff);

            m_isExtractedFromIso = true;
        }

        /// <summary>
        /// Works only after Load. After LoadFromIso it throws even though sections exist, because
        /// there is no file path to write to.
        /// </summary>
        public void SaveFile()
        {
            if (!m_isExtractedFromFile)
            {
                throw new FF7Exception("You must open a file before!");
            }
            SaveFileAs(m_windowFile.FullName);
        }

        /// <summary>
        /// Either load source allows writing to a plain file.
        /// </summary>
        public void SaveFileAs(string pFile)
        {
            //vérifie l'état du chargement
            if (!m_isExtractedFromFile && !m_isExtractedFromIso)
            {
                throw new FF7Exception("You must open a file before!");
            }

            File.WriteAllBytes(pFile, SaveSections());
        }

        /// <summary>
        /// Requires an ISO load and writes into the image that was loaded.
        /// </summary>
        public void SaveFileInIso()
        {
            //vérifie l'état du chargement
            if (!m_isExtractedFromIso)
            {
                throw new FF7Exception("You must open a file before!");
            }

            FF7UpdateManager updater = new FF7UpdateManager(m_isoFile);
            updater.UpdateFile("WINDOW.BIN", 1441792, 1442080, SaveSections(), FatFile.YAMADA);
        }

        /// <summary>
        /// Accepts either load source and can write into a different image from the one read.
        /// </summary>
        public void SaveFileInIso(string pIsoFile)
        {
            //vérifie l'état du chargement
            if (!m_isExtractedFromFile && !m_isExtractedFromIso)
            {
                throw new FF7Exception("You must open a file before!");
            }

            //exemple d'utilisation de la classe UpdateManager
            FF7UpdateManager updater = new FF7UpdateManager(pIsoFile);
            updater.UpdateFile("WINDOW.BIN", 1441792, 1442080, SaveSections(), FatFile.YAMADA);
        }

        /// <summary>
        /// Section 1 is read as an 8-byte header, then the CLUT, a 12-byte picture header and the
        /// pixel data. The CLUT length is the int at section offset 8, which is the CLUT's own
        /// first 4 bytes, so the count includes that field. Pixel data is the first int of the
        /// picture header minus the header's 12 bytes; 268 gives 256 bytes.
        /// </summary>
        public StrFont GetFont()
        {
            //verifie l'existence de la section
            if (m_sections.Count == 0)
            {
                throw new FF7Exception("");
            }

            MemoryStream tempStream= new MemoryStream(m_sections[1]);
            tempStream.Seek(0, System.IO.SeekOrigin.Begin);

            //lit les data
            StrFont font= new StrFont();
            font.header = new byte[8];
            tempStream.Read(font.header, 0, 0x08);
            font.clut =  new byte[BitConverter.ToInt32(m_sections[1], 8)];
            tempStream.Read(font.clut, 0, font.clut.Length );
            font.picHeader = new byte[12];
            tempStream.Read(font.picHeader, 0, 12);
            font.picData = new byte[BitConverter.ToInt32(font.picHeader, 0) - 12];
            tempStream.Read(font.picData, 0, (BitConverter.ToInt32(font.picHeader, 0) - 12));

                 
            tempStream.Close();
            return font;
        }

        /// <summary>
        /// Writes the four parts back-to-back in the order GetFont reads them. Lengths are not
        /// checked, so the first int of the CLUT and of the picture header must match their arrays
        /// for GetFont to read the font back.
        /// </summary>
        public void SetFont(StrFont pFont)
        {
            //verifie l'existence de la section
            if (m_sections.Count == 0)
            {
                throw new FF7Exception("");
            }

            MemoryStream tempStream= new MemoryStream();

            //ecrit les data
            tempStream.Write(pFont.header, 0, pFont.header.Length);
            tempStream.Write(pFont.clut, 0, pFont.clut.Length);
            tempStream.Write(pFont.picHeader, 0, pFont.picHeader.Length);
            tempStream.Write(pFont.picData, 0, pFont.picData.Length);

            //recopie les data
            m_sections[1] = tempStream.ToArray();

            tempStream.Close();
        }
    }
}
