/*
 * Loads, edits and saves one field's LZSS-compressed script file (.DAT) and model file (.BSX),
 * taken from an ISO image or from loose files, and draws background tiles from a .MIM texture into
 * a bitmap. Load names both files, calls Unload, then reads the DAT before the BSX, because each
 * model is attached to an entity found in the already loaded scripts. Each entity's scripts exist
 * twice, as bytes in ScriptData and as event lists in Scripts. GetEvents and SetEvents convert
 * between the two, and saving the DAT re-encodes the lists first. GetMessages records which
 * messages it returned so SetMessages can write edits back, then UpdateWindows resizes their
 * windows.
 */
using System;
using System.IO;                           // Pour lire les fichiers
using System.Collections;                  // ArrayList
using System.Collections.Generic;          // List<T>
using System.Text;                         // Encoding
using System.Text.RegularExpressions;      // RegExp
using System.Drawing;                      // Pour créer des nouveaux bmp.
using System.Drawing.Imaging;              // Pour avoir les formats de pixels .
using System.Windows.Forms;
using System.Xml;
using soldier.Events;
using soldier.Properties;

namespace soldier
{
    public partial class FF7FieldManager
    {
        /// <summary>
        /// One Settings instance per manager; its FAT bounds, control byte values, window limits
        /// and maximum DAT size are read throughout loading, saving and message sizing.
        /// </summary>
        private Settings _myParams;
        /// <summary>
        /// Also holds the event size table used by GetOpCodeLen and the character width table that
        /// AnalyzeMessage reads and SetFieldSizeName changes.
        /// </summary>
        private FF7ResourceManager _res;              // Gestionnaire de ressources FF7: contient toutes les variables nécessaires pour la conversion des décimales en ascii ou inversement
        private Boolean _activateLog;                 // Log actif ?
        private Boolean _activateConsole;             // Log actif dans la console ? Le log doit être activé.
        /// <summary>
        /// Either flag set means something has been loaded; GetMessages, SetMessages,
        /// UpdateWindows, IdentifyTooBigWindowsOld and SetEvents throw while both are false.
        /// </summary>
        private Boolean _isExtractedFromFile;         // Booléen vrai si le fichier DAT a été extrait à partir d'un fichier
        private Boolean _isExtractedFromIso;          // Booléen vrai si le fichier DAT a été extrait à partir d'un fichier ISO
        /// <summary>
        /// Cleared at the start of every Save and set from the results of
        /// FF7UpdateManager.UpdateFile, combined with OR when both files are written.
        /// </summary>
        private Boolean _isMovedInIso;                // Booléen vrai si le fichier a été déplacé dans l'ISO lors de la sauvegarde

        /// <summary>
        /// Created once and emptied by Unload rather than replaced; its order decides which model
        /// each entity receives and the order models are saved in.
        /// </summary>
        private List<FF7Entity> _entities;
        /// <summary>
        /// LoadInformationsBSX replaces this list, and SaveInformationsBSX rebuilds it from the
        /// entities whenever a DAT is loaded.
        /// </summary>
        private List<FF7FieldModel> _models;

        /// <summary>
        /// SaveInformationsDAT copies its first 28 bytes into the output, and SaveInformationsBSX
        /// treats a null value as meaning that no DAT is loaded.
        /// </summary>
        private Byte[] _decHeader;		    // Entête du fichier décompressé
        private Byte[] _decFile;		        // Fichier décompressé
        /// <summary>
        /// Bytes of the decompressed BSX after the last model's animation headers, written back
        /// unchanged at the end of the saved file.
        /// </summary>
        private Byte[] _endOfFile;
        private Byte[] _datFileDec;           // Contenu du fichier dat décompressé
        private Byte[] _mimFileDec;			// Contenu du fichier mim décompressé
        private String _isoFile;          	// Nom du fichier ISO où sont contenus les fichiers
        private String _datFile;			    // Nom du fichier DAT
        private String _bsxFile;

        /// <summary>
        /// Seven 32-bit values that fill the first 28 bytes of the saved DAT: element 0 is written
        /// as loaded, and elements 1 to 6 are shifted by the message padding.
        /// </summary>
        private UInt32[] _adressPSX;          // Adresses psx (le premier élément ci-dessous a une valeur bidon)
        private Byte _nbrUnkNames;			// Nombre de paramètres Unknown en entête du fichier
        private Byte _unk;					// Octet entre le nombre de paramètres et le nombre d'entités du fichier dat
        /// <summary>
        /// On save this becomes the end of the script block relative to byte 28. It is written at
        /// bytes 32 and 33 and is the base of every message offset.
        /// </summary>
        private UInt16 _adrTable;			    // Offset du début de la table des opcodes
        /// <summary>
        /// Also the number of data area blocks appended at the end of the DAT on save, where a
        /// value of zero still writes one block.
        /// </summary>
        private Byte _nbrDataArea;            // XX de Data_areaXX
        private Byte[] _unk3;					// 9 octets "inutiles" qui doivent être conservés en leur état.
        private String[] _unkNames;
        /// <summary>
        /// Kept as loaded. Every save adds a freshly computed padding to these values when writing
        /// them, so repeated saves do not accumulate the shift.
        /// </summary>
        private UInt32[] _adrDataAreas;       // Offsets + 0x1C des blocs intitulés data_areaXX, le dernier étant éventuellement suivi d'un "modèle 3d"
        private UInt16[] _adrDialogues;       // Offsets des messages
        /// <summary>
        /// Each character holds one already encoded byte; SaveInformationsDAT writes the low byte
        /// of each character.
        /// </summary>
        private String[] _dialogues;              // Messages en chaîne actuellement editables
        private StrDataArea[] _dataAreas;      // Chaînes 

        private Boolean _decodeFlow;          // TRUE si l'on décode les flux des opcodes.

        private Boolean[] _usedMessages;      // Lorsque l'on prends les messages depuis le fichier Dat. Il faut avoir un index pour restaurer les messages dans l'ordre d'origine du Dat.

        /// <summary>
        /// Elements 0 and 1 are the two layers drawn by MakeImage. Layer 0 tiles share settings in
        /// groups; layer 1 tiles each read their own entry of tiles2[1].
        /// </summary>
        private List<StrLayer1Tile>[] tiles;	        // Tiles de chaque couche
        private List<StrLayer2Tile>[] tiles2;	        // Propriétés des tiles
        /// <summary>
        /// Copy of the tile currently being drawn by MakeImage.
        /// </summary>
        private StrLayer1Tile tile;		            // Tiles sous forme de structure pour optimiser
        private StrLayer2Tile tile2;	
        private StrParamTile tile3;
        /// <summary>
        /// MakeImage sizes the bitmap as min plus max plus 16 on each axis and adds the min value
        /// to every tile target.
        /// </summary>
        private UInt16 largeurMax;	        // Permet de dimensionner le dessin
        private UInt16 largeurMin;
        private UInt16 hauteurMax;
        private UInt16 hauteurMin;
        /// <summary>
        /// Subtracted from a tile's page_x, firstTexID1 when page_y is 0 and firstTexID2 otherwise,
        /// before the result is scaled by 128 bytes.
        /// </summary>
        private UInt16 firstTexID1;
        private UInt16 firstTexID2;
        /// <summary>
        /// Tile index thresholds for layer 0: when the drawn tile index reaches nbTiles[j],
        /// MakeImage moves on to the next tiles2[0] entry.
        /// </summary>
        private List<uint> nbTiles;   

        /// <summary>
        /// Size of the decompressed BSX and offset of its second section, read at bytes 0 and 4;
        /// SaveInformationsBSX rewrites both.
        /// </summary>
        private StrFileHeader _fh;		            // En-tête du fichier BSX
        /// <summary>
        /// Section 2 header: psx_memory, model count, size_section2 and four bytes kept as loaded.
        /// </summary>
        private StrModelsHeader _mh;		            // Entête en-tête du fichier BSX
        /// <summary>
        /// Headers of the three MIM sections: palettes, the main image, and an optional third
        /// section that MakeImage reads for page_y 1.
        /// </summary>
        private StrMIM headerPal;
        private StrMIM headerImg;
        private StrMIM headerEffect;
        /// <summary>
        /// One entry per 512-byte palette; MakeImage picks one with each tile's palID.
        /// </summary>
        private List<StrPalette> palettes;            // Palettes du .MIM

        /// <summary>
        /// Static and shared by every manager. The empty default makes logging calls do nothing
        /// until a handler is assigned.
        /// </summary>
        static public WriteLogFunc WriteLogPrototype = delegate(String pMessage, Boolean pLine, Boolean pReplace) { };

        /// <summary>
        /// pLine asks for a line break after the text and pReplace asks to overwrite the last
        /// output; the three WriteLog helpers each pass one combination.
        /// </summary>
        public delegate void WriteLogFunc(string pMessage, Boolean pLine, Boolean pReplace);

        /// <summary>
        /// Constructeur du gestionnaire de fichiers Field.
        /// </summary>
        /// <param name="pAsciiPath">Chemin d'accès au dossier de l'applicaiton Hack7Reals</param>
        public FF7FieldManager(String pAsciiPath)
        {
            // Settings and the resource manager are built per instance; the FIELD table selects
            // the character set used to encode and decode messages.
            _myParams = new Settings();
            _res = new FF7ResourceManager(eAsciiTable.FIELD, pAsciiPath);
            _isExtractedFromFile = false;            // Fichier lu : 0 => Aucun fichier ouvert ! + affiche un message d'erreur
            _isExtractedFromIso = false;             // 0 => Aucun fichier ouvert ! + affiche un message d'erreur
            _activateConsole = false;
            _activateLog = false;
            // Both lists exist from construction, so Entities and Models are not null even before
            // the first load.
            _entities = new List<FF7Entity>();          // Entitées présentes dans le fichier
            _models = new List<FF7FieldModel>();
        }

        #region "Accesseurs"

        /// <summary>
        /// Renvoies le nom du fichier qui possède la data.
        /// </summary>
        public string FileNameDAT
        {
            get
            {
                // The name built by Load, with '.DAT' appended when missing, or the path last
                // given to SaveScriptInFile.
                return _datFile;
            }
        }

        public string FileNameBSX
        {
            get
            {
                // The name built by Load, with '.BSX' appended when missing, or the path last
                // given to SaveModelsInFile.
                return _bsxFile;
            }
        }

        /// <summary>
        /// Nom du fichier ISO où se trouve la data.
        /// Contient une chaîne vide si les données viennent d'un fichier isolé.
        /// </summary>
        public string FileNameISO
        {
            get
            {
                // Holds the value Load received. The loose-file loaders pass null, which
                // LoadInformationsBSX treats as the sign to read BCX files from disk.
                return _isoFile;
            }
        }

        public void WriteLog(string pMessage)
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

        #endregion

        public FF7ResourceManager Resources
        {
            get
            {
                return _res;
            }
        }
        public List<FF7Entity> Entities
        {
            get
            {
                // Setting a new list makes every script, message and model method work on it;
                // models already attached to the old entities are not moved.
                return _entities;
            }
            set
            {
                _entities = value;
            }
        }

        public Boolean DecodeFlow
        {
            get
            {
                // Read when events are decoded and again when they are encoded. A change between
                // load and save makes SetEvents call EncodeFlow on lists that were decoded without
                // DecodeFlow, or skip it on lists decoded with it.
                return _decodeFlow;
            }
            set
            {
                _decodeFlow = value;
            }
        }

        public List<FF7FieldModel> Models
        {
            get
            {
                return _models;
            }
        }

        public Boolean FileMovedISO
        {
            get
            {
                // True after an ISO save in which UpdateFile reported a move for the DAT or the
                // BSX; false after a file save.
                return _isMovedInIso;
            }
        }

        /// <summary>
        /// Renvoie la taille de l'opcode.
        /// </summary>
        /// <param name="pData">Données binaires</param>
        /// <param name="pOpCodePosition">Position de l'opcode dans le tableau</param>
        /// <returns>Taille de l'opcode</returns>
        private Byte GetOpCodeLen(Byte[] pData, UInt16 pOpCodePosition)
        {
            // The size comes from the 'size' attribute of the EventTable XML entry for the opcode.
            XmlElement eventCode;
            switch ((eventOpCodes)pData[pOpCodePosition])
            {
                // Special opcodes are keyed by the opcode byte times 256 plus the subcode byte
                // that follows, so each subcode has its own size entry.
                case (eventOpCodes.EVT_SPECIAL):
                    eventCode = (XmlElement)_res.EventTable[(pData[pOpCodePosition] * 256) + pData[pOpCodePosition + 1]];
                    if (eventCode == null)
                    {
                        throw new FF7Exception(String.Format("Error while parsing EVT_SPECIAL: subcode 0x{0:X2} doesn't exist !", pData[pOpCodePosition + 1]));
                    }
                    // Byte.Parse throws when the attribute is missing, not numeric, or above 255.
                    return Byte.Parse(eventCode.GetAttribute("size"));
                // For this opcode the byte after it holds the total length of the instruction, so
                // no table lookup is needed.
                case (eventOpCodes.EVT_KAWAI):
                    return pData[pOpCodePosition + 1]; // Correspond à la taille spécifié en pData[pOpCodePosition]
                default:
                    // Only the special case checks for a missing table entry, so every plain
                    // opcode found in script data must have an entry.
                    return Byte.Parse(((XmlElement)_res.EventTable[pData[pOpCodePosition]]).GetAttribute("size"));
            }
        }

        /// <summary>
        /// Same lookup for an opcode that is already known. pFirstValue is the subcode for special
        /// opcodes and the length byte for the length-prefixed one; other opcodes ignore it.
        /// </summary>
        internal Byte GetOpCodeLen(eventOpCodes pOpCode, Byte pFirstValue)
        {
            XmlElement eventCode;
            switch (pOpCode)
            {
                case (eventOpCodes.EVT_SPECIAL):
                    eventCode = (XmlElement)_res.EventTable[((Byte)pOpCode * 256) + pFirstValue];
                    if (eventCode == null)
                    {
                        throw new FF7Exception(String.Format("Error while parsing EVT_SPECIAL: subcode 0x{0:X2} doesn't exist !", pFirstValue));
                    }
                    return Byte.Parse(eventCode.GetAttribute("size"));
                case (eventOpCodes.EVT_KAWAI):
                    return pFirstValue; // Correspond à la taille spécifié en pData[pOpCodePosition]
                default:
                    return Byte.Parse(((XmlElement)_res.EventTable[(Byte)pOpCode]).GetAttribute("size"));
            }
        }

        /// <summary>
        /// Décompresse des données au format LZSS en prenant en charge l'entête de compression dans les données.
        /// </summary>
        /// <param name="pBuffer">Données à décompresser</param>
        /// <returns>Données décompressés sous forme de Stream</returns>
        public static MemoryStream Decompress(Byte[] pBuffer)
        {
            // The first four bytes, little-endian, give the number of compressed bytes that
            // follow; any bytes after those are ignored.
            Int32 compressedSize = BitConverter.ToInt32(pBuffer, 0); 

            // The buffer is copied into a list so the four header bytes can be removed and the
            // next compressedSize bytes taken with GetRange.
            List<byte> compressedBuffer = new List<byte>(pBuffer);
            // On supprime le header de compression (4 octets)
            compressedBuffer.RemoveAt(0);
            compressedBuffer.RemoveAt(0);
            compressedBuffer.RemoveAt(0);
            compressedBuffer.RemoveAt(0);

            MemoryStream uBuffer = new MemoryStream();

            Int32 uSize = 0;
            try
            {
                // Any failure here is reported as NOT_LZSS. That includes a header size that is
                // negative or larger than the remaining bytes, which makes GetRange throw.
                uSize = FF7ResourceManager.DecodeLZSS(compressedBuffer.GetRange(0, compressedSize).ToArray(),
                                                      uBuffer);
            }
            catch (Exception)
            {
                throw new FF7Exception(eErrorCodes.NOT_LZSS, "Not a LZSS encoded file!");
            }

            // Mettre la taille du buffer à la fin qu'on ne prend pas :)
            uBuffer.SetLength(uSize);        // Libère le reste du buffer, sinon on tombait à 0.
            // With the capacity trimmed, GetBuffer returns exactly the decompressed bytes.
            // LoadInformationsBSX, the Read helpers and the BCX reader all index that buffer
            // directly.
            uBuffer.Capacity = uSize;
            return uBuffer;
        }

        /// <summary>
        /// Compresse des données au format LZSS en prenant en charge l'écriture de l'en-tête de compression.
        /// </summary>
        /// <param name="pMsDec">Données décompressés</param>
        /// <returns>Données compressés</returns>
        public static Byte[] Compress(MemoryStream pMsDec)
        {
        	MemoryStream msEnc = new MemoryStream();
            // GetBuffer passes the whole internal array, unused capacity included, so the save
            // methods trim the stream's capacity to its length before calling.
            FF7ResourceManager.EncodeLZSS(pMsDec.GetBuffer(), msEnc);

            // ToArray returns a new array, so closing msEnc afterwards does not affect the result.
            Byte[] res = msEnc.ToArray();
            
            msEnc.Close();

            return res;
        }

        public Int32 GetAssociatedEntity(Int32 pModelId)
        {
            // ID counts only the entities whose script 0 places a character; model n belongs to
            // the n-th such entity.
            Int32 ID = -1;
            for (Int32 i = 0; i < _entities.Count; i++)
            {
                // Only script 0 is searched for EVT_CHAR, so the scripts must already be decoded
                // into event lists.
                Int32 index = _entities[i].Scripts[0].FindIndex(0, delegate(FF7EventObject pObj)
                {
                    return pObj.OpCode == eventOpCodes.EVT_CHAR;
                });
                if (index != -1)
                {
                    ID++;
                    // Example: if only entities 1 and 3 have EVT_CHAR in script 0, model 0 maps to
                    // entity 1, model 1 to entity 3, and model 2 to -1.
                    if (ID == pModelId)
                    {
                        return i;
                    }
                }
            }
            // No match, which includes an empty entity list as in a models-only load.
            return -1;
        }

        #region "Open"

        /// <summary>
        /// Vide la mémoire allouée à ce fichier.
        /// </summary>
        private void Unload()
        {
            // Names, the decode-flow flag, _fh, _mh, _endOfFile and the MIM data are left alone;
            // they keep their previous values until a later load overwrites them.
            WriteLineLog("Unloading resources...");

            _decHeader = null;
            _decFile = null;
            _adressPSX = null;              // Adresses psx (le premier élément ci-dessous a une valeur bidon)
            _nbrUnkNames = 0;			    // Nombre de paramètres Unknown en entête du fichier
            _unk = 0;					    // Octet entre le nombre de paramètres et le nombre d'entités du fichier dat
            _adrTable = 0;			        // Offset du début de la table des opcodes
            _nbrDataArea = 0;               // XX de Data_areaXX
            _unk3 = null;					// 9 octets "inutiles" qui doivent être conservés en leur état.
            _unkNames = null;
            _adrDataAreas = null;           // Offsets + 0x1C des blocs intitulés data_areaXX, le dernier étant éventuellement suivi d'un "modèle 3d"
            _adrDialogues = null;           // Offsets des messages
            _dialogues = null;              // Messages en chaîne actuellement editables
            _dataAreas = null;              // Chaînes 

            // Both flags are cleared here, so a load that throws later leaves the manager marked
            // as having nothing open.
            _isExtractedFromFile = false;  // Fichier lu : 0 => Aucun fichier ouvert ! + affiche un message d'erreur
            _isExtractedFromIso = false;   // 0 => Aucun fichier ouvert ! + affiche un message d'erreur

            // Clear keeps the same list objects, so a reference taken earlier through Entities or
            // Models sees them emptied.
            _entities.Clear();
            _models.Clear();
        }

        private void Load(String pIsoFile, String pFieldFile, eLoadValues pWhat, eLoadFromValues pFrom, Boolean pDecodeFlow)
        {
            // The ISO name is kept as given; the loose-file loaders pass null.
            _isoFile = pIsoFile;

            _datFile = pFieldFile;
            // The check is a case-sensitive substring test. 'a.dat' becomes 'a.dat.DAT', and a
            // file loaded as 'a.BSX' keeps _bsxFile as 'a.BSX' but gets _datFile 'a.BSX.DAT'.
            if (!_datFile.Contains(".DAT"))
            {
                _datFile += ".DAT";
            }

            _bsxFile = pFieldFile;
            if (!_bsxFile.Contains(".BSX"))
            {
                _bsxFile += ".BSX";
            }

            // Set before the loaders run, so any event decoding during this load uses the new
            // value.
            _decodeFlow = pDecodeFlow;

            // Unload runs after the names are set and before any reading, so the new entities
            // start from an empty list.
            Unload();

            switch (pFrom)
            {
                case (eLoadFromValues.ISO):
                    // One FF7UpdateManager serves both extractions from the same image.
                    FF7UpdateManager ums = new FF7UpdateManager(_isoFile);
                    UInt32 sector;
                    UInt32 size;
                    // The DAT is read before the BSX because LoadInformationsBSX attaches each
                    // model to an entity through GetAssociatedEntity.
                    if (pWhat == eLoadValues.SCRIPT_AND_EVENTS || pWhat == eLoadValues.EVERYTHING)
                    {
                        // Looks the name up in the directory between START_FAT and END_FAT and
                        // returns its sector and size, which ExtractFile then reads.
                        ums.ReadFileInformations(_myParams.START_FAT, _myParams.END_FAT, _datFile, out sector, out size);
                        Byte[] datBuffer = ums.ExtractFile(sector, size);
                        this.LoadInformationsDAT(datBuffer);
                    }
                    if (pWhat == eLoadValues.MODELS || pWhat == eLoadValues.EVERYTHING)
                    {
                        ums.ReadFileInformations(_myParams.START_FAT, _myParams.END_FAT, _bsxFile, out sector, out size);
                        Byte[] bsxBuffer = ums.ExtractFile(sector, size);
                        this.LoadInformationsBSX(bsxBuffer);
                    }

                    // Reached only when the extractions did not throw; otherwise both flags stay
                    // false from Unload.
                    _isExtractedFromIso = true;
                    WriteLineLog(String.Format("Loaded from ISO [{0}].", _isoFile));
                    break;
                case (eLoadFromValues.FILE):
                    // With EVERYTHING nothing is read in this branch; the public file loaders pass
                    // only the two single-file values.
                    switch (pWhat)
                    {
                        case (eLoadValues.SCRIPT_AND_EVENTS):
                            // pFieldFile is read as given, not the name with the appended
                            // extension.
                            LoadInformationsDAT(File.ReadAllBytes(pFieldFile));
                            break;
                        case (eLoadValues.MODELS):
                            LoadInformationsBSX(File.ReadAllBytes(pFieldFile));
                            break;
                    }
                    _isExtractedFromFile = true;
                    WriteLineLog(String.Format("Loaded from file [{0}].", pFieldFile));
                    break;
            }
        }

        #endregion

        #region "Save"

        private void Save(String pIsoFile, String pFieldFile, eLoadValues pWhat, eLoadFromValues pFrom)
        {
            // Cleared first, so a file save or a failed ISO update reports no move.
            _isMovedInIso = false;
            switch (pFrom)
            {
                case (eLoadFromValues.ISO):
                    // An empty path writes back into the image the data was loaded from.
                    FF7UpdateManager um = new FF7UpdateManager(((pIsoFile.Length == 0) ? _isoFile : pIsoFile));
                    switch (pWhat)
                    {
                        case (eLoadValues.EVERYTHING):
                            // The DAT is written first. Both builders also change in-memory state:
                            // SaveEvents rewrites ScriptData, and the BSX builder rewrites the
                            // model list and its offsets.
                            _isMovedInIso = um.UpdateFile(_datFile, _myParams.START_FAT, _myParams.END_FAT, this.SaveInformationsDAT(), FatFile.FIELD);
                            // OR keeps the flag set if either file had to move.
                            _isMovedInIso |= um.UpdateFile(_bsxFile, _myParams.START_FAT, _myParams.END_FAT, this.SaveInformationsBSX(), FatFile.FIELD);
                            break;
                        case (eLoadValues.SCRIPT_AND_EVENTS):
                            _isMovedInIso = um.UpdateFile(_datFile, _myParams.START_FAT, _myParams.END_FAT, this.SaveInformationsDAT(), FatFile.FIELD);
                            break;
                        case (eLoadValues.MODELS):
                            _isMovedInIso = um.UpdateFile(_bsxFile, _myParams.START_FAT, _myParams.END_FAT, this.SaveInformationsBSX(), FatFile.FIELD);
                            break;
                    }
                    WriteLineLog(String.Format("Saved in ISO [{0}].", (pIsoFile.Length == 0) ? _isoFile : pIsoFile));
                    break;
                case (eLoadFromValues.FILE):
                    // As in Load, EVERYTHING has no file case here; only the log line is written.
                    switch (pWhat)
                    {
                        case (eLoadValues.SCRIPT_AND_EVENTS):
                            File.WriteAllBytes(pFieldFile, this.SaveInformationsDAT());
                            break;
                        case (eLoadValues.MODELS):
                            File.WriteAllBytes(pFieldFile, this.SaveInformationsBSX());
                            break;
                    }
                    WriteLineLog(String.Format("Saved in file [{0}].", pFieldFile));
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the decompressed DAT in one stream and patches offsets once the sizes before
        /// them are known. It then checks the size and compresses the result.
        /// </summary>
        private Byte[] SaveInformationsDAT()
        {
            // Sauvegarde les données des fichiers FIELD
            MemoryStream ms = new MemoryStream();
            // Header
            ms.Write(_decHeader, 0, 28);

            // curOffset tracks the absolute stream position. The copied 28 bytes are overwritten
            // at the end with the _adressPSX values, and most stored offsets are relative to this
            // point.
            UInt16 curOffset = 28;

            // Unknown
            ms.WriteByte(_nbrUnkNames);
            // Layout from byte 28: unknown-name count, _unk, entity count, model count, two 0xFF
            // bytes, data area count and nine kept bytes, sixteen bytes in all. The two 0xFF bytes
            // are later replaced by the table offset at bytes 32 and 33.
            ms.WriteByte(_unk);
            // The entity count is cast to one byte, so at most 255 entities can be stored.
            ms.WriteByte((Byte)_entities.Count);
            // The model count is the number of entities whose ModelInfos.unk is set; the same test
            // selects the entries written in the model section at the end.
            Int32 count = 0;
            for (Int32 i = 0; i < _entities.Count; i++) {
                if (_entities[i].ModelInfos.unk != null) {
                    count++;
                }
            }
            ms.WriteByte((Byte)count);
            ms.WriteByte((Byte)255);
            ms.WriteByte((Byte)255);
            ms.WriteByte(_nbrDataArea);
            ms.Write(_unk3, 0, 9);
            curOffset += 16;

            // Unknown names (?)
            for (Int32 i = 0; i < _nbrUnkNames; i++)
            {
                // Names are written as fixed 8-byte fields, padded with zeros. The write length
                // uses the string length, so a name must be at most 8 characters, one byte each.
                ms.Write(Array.ConvertAll(_unkNames[i].ToCharArray(), c => (Byte)c), 0, _unkNames[i].Length);
                // Zero bytes pad the name to its fixed 8-byte field.
                for (Int32 o = _unkNames[i].Length; o < 8; o++)
                {
                    ms.WriteByte(0);
                }
                curOffset += 8;
            }

            // Names of entities
            for (Int32 i = 0; i < _entities.Count; i++)
            {
                // Entity names use the same zero-padded 8-byte layout, one byte per character.
                ms.Write(Array.ConvertAll(_entities[i].Name.ToCharArray(), c => (Byte)c), 0, _entities[i].Name.Length);
                for (Int32 o = _entities[i].Name.Length; o < 8; o++)
                {
                    ms.WriteByte(0);
                }
                curOffset += 8;
            }

            // Position of the data-area offset list, patched later once the padding is known.
            UInt16 pOffsetDataArea = curOffset;
            // Offset of data_areaX
            if (_nbrDataArea > 0)
            {
                for (Int32 i = 0; i < _nbrDataArea; i++)
                {
                    // Written with the loaded values first; they are rewritten below with the
                    // padding added.
                    ms.Write(BitConverter.GetBytes(_adrDataAreas[i]), 0, 4);
                    curOffset += 4;
                }
            }

            // pos is the start of the script table: 64 bytes per entity, one 2-byte offset for
            // each of its 32 scripts.
            UInt16 pos = curOffset;
            curOffset += (UInt16)(_entities.Count * 64);
            // Script offsets are stored relative to byte 28; OFF27 is where the next script's code
            // will be written.
            UInt16 OFF27 = (UInt16)(curOffset - 28);
            // Kept across entities: an empty script stores the start of the most recent non-empty
            // script, or the end of the table if none came before.
            UInt16 currentPosition = OFF27;

            // Script table
            SaveEvents();
            for (Int32 i = 0; i < _entities.Count; i++) {
                Byte[] currentArray = null;

            	for (Int32 j = 0; j < 32; j++) {
                    currentArray = _entities[i].ScriptData[j].ToArray();
                    if (currentArray.Length > 0) {
                        currentPosition = OFF27;
                    }
                    // Example: entity 2, script 5 has its offset written at pos + 128 + 10.
                    ms.Seek(pos + (i * 64) + (j * 2), SeekOrigin.Begin);
                    // Example: a first script of 0x20 bytes at 0x100 stores 0x100. An empty script
                    // after it also stores 0x100, and the next non-empty script stores 0x120.
                    ms.Write(BitConverter.GetBytes(currentPosition), 0, 2);

                    if (currentArray.Length > 0) {
                        // Seeking past the end and then writing extends the stream with zeros, so
                        // table entries and script bodies can be written alternately.
                        ms.Seek(currentPosition + 28, SeekOrigin.Begin);
                        ms.Write(currentArray, 0, currentArray.Length);
                        
                        // Both counters are 16-bit and the casts are unchecked, so everything up
                        // to the end of the messages must fit within 65535 bytes.
                        curOffset += (UInt16)currentArray.Length;
                        OFF27 += (UInt16)currentArray.Length;
                    }
				}
			}
        	// The message section starts right after the last script. Its offset relative to byte
        	// 28 replaces the two 0xFF placeholders at bytes 32 and 33.
        	_adrTable = (UInt16)(curOffset - 28);

            ms.Seek(32, SeekOrigin.Begin);
            ms.Write(BitConverter.GetBytes(_adrTable), 0, 2);

            // Back to the end of the scripts; the message writes that follow append there.
            ms.Seek(0, SeekOrigin.End);
            // Messages
            ms.Write(BitConverter.GetBytes(_dialogues.Length), 0, 2);
            // The message count is written as its low two bytes.
            curOffset += 2;

            // Position of the first message relative to byte 28, just after the table of 2-byte
            // offsets.
            UInt16 offsetMessage = (UInt16)(curOffset + (_dialogues.Length * 2) - 28);

            for (Int32 i = 0; i < _dialogues.Length; i++)
            {
                // Each offset is relative to the start of the message section. Example: with
                // _adrTable 0x400 and messages of 5, 7 and 2 bytes, curOffset is 0x41E after the
                // count and offsetMessage starts at 0x408, so the stored offsets are 8, 0xD and
                // 0x14.
                ms.Write(BitConverter.GetBytes((UInt16)(offsetMessage - _adrTable)), 0, 2);
                curOffset += 2;
                offsetMessage += (UInt16)_dialogues[i].Length;
            }

            for (Int32 i = 0; i < _dialogues.Length; i++)
            {
                for (Int32 j = 0; j < _dialogues[i].Length; j++)
                {
                    // One byte per character: the strings hold encoded bytes, and the cast keeps
                    // the low byte.
                    ms.WriteByte((Byte)_dialogues[i][j]);
                }
                curOffset += (UInt16)_dialogues[i].Length;
            }

            // padding is the shift applied to the data areas: the gap between where the messages
            // now end and the loaded offset of the first data area.
            Int32 padding = (Int32)Math.Abs(curOffset - _adrDataAreas[0] - 28);

            // Assurer le multiple de 4.
            while (padding % 4 != 0)
            {
                // Each step writes one zero byte. Example: curOffset 0x526 and a first data area
                // at 0x500 give 10, so two zero bytes are written and the areas move by 12 to
                // 0x50C, which is the new position 0x528 minus 28.
                Byte[] nulval = new byte[1];
                ms.Write(nulval, 0, 1);
                padding++;
            }

            // Mise à jour des offsets.
            ms.Seek(pOffsetDataArea, SeekOrigin.Begin);
            // Overwrites, in place, the offsets written earlier, now shifted by the padding.
            for (Int32 i = 0; i < _nbrDataArea; i++)
            {
                ms.Write(BitConverter.GetBytes(_adrDataAreas[i] + padding), 0, 4);
            }

            // The seven address words replace the copied 28-byte header; the first keeps its value
            // and the rest move with the data areas.
            ms.Seek(0, SeekOrigin.Begin);
            ms.Write(BitConverter.GetBytes(_adressPSX[0]), 0, 4);
            for (Int32 i = 1; i < 7; i++)
            {
                ms.Write(BitConverter.GetBytes(_adressPSX[i] + padding), 0, 4);
            }
        
            // The data areas and the model section are appended after the message padding.
            ms.Seek(0, SeekOrigin.End);

            // At least one data area block is copied even when the stored count is zero.
            Int32 ismulti = _nbrDataArea;
            if (ismulti == 0) ismulti = 1;
            for (Int32 j = 0; j < ismulti; j++)
            {
                ms.Write(_dataAreas[j].data, 0, (Int32)_dataAreas[j].size);
            }

            // Model section: a 2-byte size of 4 plus 8 per model, a 2-byte model count, then 8
            // bytes per model in entity order.
            ms.Write(BitConverter.GetBytes(4 + (count * 8)), 0, 2);
            ms.Write(BitConverter.GetBytes(count), 0, 2);
            
            if (count > 0) {
                for (Int32 i = 0; i < _entities.Count; i++) {
                    StrModelInfos infos = _entities[i].ModelInfos;
                    // Only entities with ModelInfos.unk set are written, which matches count.
                    if (infos.unk != null) {
						if (_entities[i].Model != null) {
							// When the attached model has animations, the animation count comes
							// from its animation list; otherwise the loaded value is kept.
							if (_entities[i].Model.num_animations > 0)
								infos.num_anims = (byte) _entities[i].Model.anims.Count;
								
							// The nine model ids that take their skeleton from a BCX file get
							// three animations added to the count; LoadInformationsBSX maps the
							// same ids to BCX files.
							switch (_entities[i].Model.model_id) {
								default: 
									break;
								case 0x100: 
								case 0x201: 
								case 0x302: 
								case 0x403: 
								case 0x504: 
								case 0x605: 
								case 0x706: 
								case 0x807: 
								case 0x908: 
									infos.num_anims += 3;
									break;
							}
						}
						
                    	// Byte order: palette, bones, parts, animations, unk[0], visibility,
                    	// unk[1], character id.
                    	ms.WriteByte(infos.palette);
                    	ms.WriteByte(infos.num_bones);
                    	ms.WriteByte(infos.num_parts);
                    	ms.WriteByte(infos.num_anims);
                    	ms.WriteByte(infos.unk[0]);
                    	ms.WriteByte(infos.m_model_visible);
                    	ms.WriteByte(infos.unk[1]);
                    	ms.WriteByte(infos.m_char_id);
                    }
                }
            }
            
            // The capacity is trimmed to the length so that Compress's GetBuffer call sees only
            // the written bytes.
            ms.Capacity = (int)ms.Length;

            ms.Close();

            // The limit applies to the uncompressed size; ToArray still works after Close.
            if (ms.ToArray().Length > _myParams.MAX_DAT_SIZE)
            {
                throw new FF7Exception(String.Format("The file is too big ({0} bytes > {1} bytes MAX), it cannot be used by the game!", ms.ToArray().Length, _myParams.MAX_DAT_SIZE));
            }
            
            return FF7FieldManager.Compress(ms);
        }

        /// <summary>
        /// Reads pNumBones 4-byte records: a signed 16-bit length, a parent byte and a has_mesh
        /// byte. Returns null rather than an empty list when the count is 0, and
        /// SaveInformationsBSX checks bones for null.
        /// </summary>
        private List<StrModelBone> ReadBones(MemoryStream pData, Int32 pNumBones, Int32 pOffsetBones) {
        	// pOffsetBones is an absolute offset into the decompressed buffer, which Decompress
        	// trimmed to its exact length.
        	Byte[] pb = pData.GetBuffer();
            List<StrModelBone> list = null;
            if (pNumBones > 0) {
                list = new List<StrModelBone>();

                for (Int32 j = 0; j < pNumBones; j++) {
                    StrModelBone mb;
                    mb.length = BitConverter.ToInt16(pb, pOffsetBones);
                    pOffsetBones += 2;
                    mb.parent = (Char)pb[pOffsetBones++];
                    mb.has_mesh = pb[pOffsetBones++];
                    list.Add(mb);
                }
            }

        	return list;
        }

        /// <summary>
        /// Parses each 32-byte part header and the geometry it points to, and keeps the raw block
        /// from offset_vertex as data. SaveInformationsBSX writes that raw block back, not the
        /// parsed lists. Returns null when the count is 0.
        /// </summary>
        private List<StrModelPart> ReadParts(MemoryStream pData, Int32 pNumParts, Int32 pOffsetParts) {
        	Byte[] pb = pData.GetBuffer();

            List<StrModelPart> list = null;
            if (pNumParts > 0) {
                list = new List<StrModelPart>();

                for (Int32 j = 0; j < pNumParts; j++) {
                    StrModelPart mp = new StrModelPart();
                    // Header layout: unk, bone index and ten count bytes, then six 16-bit fields
                    // and two 32-bit fields, 32 bytes in all. That is the step LoadInformationsBSX
                    // advances per part.
                    mp.unk = pb[pOffsetParts++];
                    mp.bone_index = pb[pOffsetParts++];

                    mp.num_vertex = pb[pOffsetParts++];
                    mp.num_texcoord = pb[pOffsetParts++];
                    mp.num_quad_color_tex = pb[pOffsetParts++];
                    mp.num_tri_color_tex = pb[pOffsetParts++];
                    mp.num_quad_mono_tex = pb[pOffsetParts++];
                    mp.num_tri_mono_tex = pb[pOffsetParts++];
                    mp.num_tri_mono = pb[pOffsetParts++];
                    mp.num_quad_mono = pb[pOffsetParts++];
                    mp.num_tri_color = pb[pOffsetParts++];
                    mp.num_quad_color = pb[pOffsetParts++];

                    mp.num_flags = BitConverter.ToUInt16(pb, pOffsetParts);
                    pOffsetParts += 2;
                    mp.offset_poly = BitConverter.ToUInt16(pb, pOffsetParts);
                    pOffsetParts += 2;
                    mp.offset_texcoord = BitConverter.ToUInt16(pb, pOffsetParts);
                    pOffsetParts += 2;
                    mp.offset_flags = BitConverter.ToUInt16(pb, pOffsetParts);
                    pOffsetParts += 2;
                    mp.offset_control = BitConverter.ToUInt16(pb, pOffsetParts);
                    pOffsetParts += 2;
                    mp.buffer_size = BitConverter.ToUInt16(pb, pOffsetParts);
                    pOffsetParts += 2;

                    // The top bit is cleared to get a buffer offset; SaveInformationsBSX adds
                    // 0x80000000 back when it writes the header.
                    mp.offset_vertex = BitConverter.ToUInt32(pb, pOffsetParts) & 0x7FFFFFFF;
                    pOffsetParts += 4;

                    mp.offset_prec = BitConverter.ToUInt32(pb, pOffsetParts);
                    pOffsetParts += 4;

                    Int32 curOffset = 0;
                    
                    mp.vertices = new List<StrVertex>();
                    for (Int32 k = 0; k < mp.num_vertex; k++) {
                        StrVertex sv;
                        // Vertex records are 8 bytes, and coordinates start 4 bytes into the
                        // block; for example, vertex 2 has its x at offset_vertex + 20.
                        sv.x = BitConverter.ToInt16(pb, (int)mp.offset_vertex + 4 + (k * 8));
                        sv.y = BitConverter.ToInt16(pb, (int)mp.offset_vertex + 6 + (k * 8));
                        sv.z = BitConverter.ToInt16(pb, (int)mp.offset_vertex + 8 + (k * 8));

                        mp.vertices.Add(sv);
                        curOffset += 8;
                    }

                    mp.texcoords = new List<StrTexcoord>();
                    StrTexcoord stc;
                    for (Int32 k = 0; k < mp.num_texcoord; k++) {
                        // Texture coordinates are 2-byte u, v pairs at offset_vertex +
                        // offset_texcoord.
                        stc.u = pb[(int)(mp.offset_vertex + mp.offset_texcoord + (k * 2))];
                        stc.v = pb[(int)(mp.offset_vertex + mp.offset_texcoord + (k * 2) + 1)];
                        mp.texcoords.Add(stc);

                        curOffset += 2;
                    }

                    // The polygon groups are read back to back from here in a fixed order: quad
                    // color tex, tri color tex, quad mono tex, tri mono tex, tri mono, quad mono,
                    // tri color, quad color.
                    Int32 polys = (Int32)(mp.offset_vertex + mp.offset_poly);

                    mp.quad_color_tex = new List<StrColorTex[]>();
                    for (Int32 k = 0; k < mp.num_quad_color_tex; k++) {
                        // 24 bytes: four vertex indices, four colour records each with its n byte,
                        // then four texture bytes.
                        StrColorTex[] scts = new StrColorTex[4];
                        scts[0].v = pb[polys++];
                        scts[1].v = pb[polys++];
                        // Quads store their third byte in slot 3 and their fourth in slot 2, here
                        // and in every quad group below.
                        scts[3].v = pb[polys++];
                        scts[2].v = pb[polys++];
                        scts[0].c.r = pb[polys++];
                        scts[0].c.g = pb[polys++];
                        scts[0].c.b = pb[polys++];
                        scts[0].n = pb[polys++];
                        scts[1].c.r = pb[polys++];
                        scts[1].c.g = pb[polys++];
                        scts[1].c.b = pb[polys++];
                        scts[1].n = pb[polys++];
                        scts[3].c.r = pb[polys++];
                        scts[3].c.g = pb[polys++];
                        scts[3].c.b = pb[polys++];
                        scts[3].n = pb[polys++];
                        scts[2].c.r = pb[polys++];
                        scts[2].c.g = pb[polys++];
                        scts[2].c.b = pb[polys++];
                        scts[2].n = pb[polys++];
                        scts[0].t = pb[polys++];
                        scts[1].t = pb[polys++];
                        scts[3].t = pb[polys++];
                        scts[2].t = pb[polys++];

                        mp.quad_color_tex.Add(scts);
                        curOffset += 24;
                    }

                    mp.tri_color_tex = new List<StrColorTex[]>();
                    for (Int32 k = 0; k < mp.num_tri_color_tex; k++) {
                        // 20 bytes: three indices and a skipped byte, three colour records, then
                        // three texture bytes and a skipped byte.
                        StrColorTex[] scts = new StrColorTex[3];
                        scts[0].v = pb[polys++];
                        scts[1].v = pb[polys++];
                        scts[2].v = pb[polys++];
                        polys++;
                        scts[0].c.r = pb[polys++];
                        scts[0].c.g = pb[polys++];
                        scts[0].c.b = pb[polys++];
                        scts[0].n = pb[polys++];
                        scts[1].c.r = pb[polys++];
                        scts[1].c.g = pb[polys++];
                        scts[1].c.b = pb[polys++];
                        scts[1].n = pb[polys++];
                        scts[2].c.r = pb[polys++];
                        scts[2].c.g = pb[polys++];
                        scts[2].c.b = pb[polys++];
                        scts[2].n = pb[polys++];
                        scts[0].t = pb[polys++];
                        scts[1].t = pb[polys++];
                        scts[2].t = pb[polys++];
                        polys++;

                        mp.tri_color_tex.Add(scts);
                        curOffset += 20;
                    }

                    mp.quad_mono_tex = new List<StrMonoTex[]>();
                    mp.quad_mono_tex_commun = new List<StrMonoTexCommun>();
                    for (Int32 k = 0; k < mp.num_quad_mono_tex; k++) {
                        // 12 bytes: four indices, one shared colour record, then four texture
                        // bytes.
                        StrMonoTex[] smt = new StrMonoTex[4];
                        StrMonoTexCommun smtc = new StrMonoTexCommun();
                        smt[0].v = pb[polys++];
                        smt[1].v = pb[polys++];
                        smt[3].v = pb[polys++];
                        smt[2].v = pb[polys++];
                        smtc.c.r = pb[polys++];
                        smtc.c.g = pb[polys++];
                        smtc.c.b = pb[polys++];
                        smtc.n = pb[polys++];
                        smt[0].t = pb[polys++];
                        smt[1].t = pb[polys++];
                        smt[3].t = pb[polys++];
                        smt[2].t = pb[polys++];

                        mp.quad_mono_tex.Add(smt);
                        mp.quad_mono_tex_commun.Add(smtc);
                        curOffset += 12;
                    }

                    mp.tri_mono_tex = new List<StrMonoTex[]>();
                    mp.tri_mono_tex_commun = new List<StrMonoTexCommun>();
                    for (Int32 k = 0; k < mp.num_tri_mono_tex; k++) {
                        // 12 bytes, with one skipped byte after the indices and one after the
                        // texture bytes.
                        StrMonoTex[] smt = new StrMonoTex[3];
                        StrMonoTexCommun smtc = new StrMonoTexCommun();
                        smt[0].v = pb[polys++];
                        smt[1].v = pb[polys++];
                        smt[2].v = pb[polys++];
                        polys++;
                        smtc.c.r = pb[polys++];
                        smtc.c.g = pb[polys++];
                        smtc.c.b = pb[polys++];
                        smtc.n = pb[polys++];
                        smt[0].t = pb[polys++];
                        smt[1].t = pb[polys++];
                        smt[2].t = pb[polys++];
                        polys++;

                        mp.tri_mono_tex.Add(smt);
                        mp.tri_mono_tex_commun.Add(smtc);
                        curOffset += 12;
                    }

                    mp.tri_mono = new List<StrMono[]>();
                    mp.tri_mono_commun = new List<StrMonoCommun>();
                    for (Int32 k = 0; k < mp.num_tri_mono; k++) {
                        // 8 bytes: three indices, a skipped byte, then one shared colour record.
                        StrMono[] sm = new StrMono[3];
                        StrMonoCommun smc = new StrMonoCommun();
                        sm[0].v = pb[polys++];
                        sm[1].v = pb[polys++];
                        sm[2].v = pb[polys++];
                        polys++;
                        smc.c.r = pb[polys++];
                        smc.c.g = pb[polys++];
                        smc.c.b = pb[polys++];
                        smc.n = pb[polys++];

                        mp.tri_mono.Add(sm);
                        mp.tri_mono_commun.Add(smc);
                        curOffset += 8;
                    }

                    mp.quad_mono = new List<StrMono[]>();
                    mp.quad_mono_commun = new List<StrMonoCommun>();
                    for (Int32 k = 0; k < mp.num_quad_mono; k++) {
                        // 8 bytes: four indices and one shared colour record.
                        StrMono[] sm = new StrMono[4];
                        StrMonoCommun smc = new StrMonoCommun();
                        sm[0].v = pb[polys++];
                        sm[1].v = pb[polys++];
                        sm[3].v = pb[polys++];
                        sm[2].v = pb[polys++];
                        smc.c.r = pb[polys++];
                        smc.c.g = pb[polys++];
                        smc.c.b = pb[polys++];
                        smc.n = pb[polys++];

                        mp.quad_mono.Add(sm);
                        mp.quad_mono_commun.Add(smc);
                        curOffset += 8;
                    }

                    mp.tri_color = new List<StrColor[]>();
                    for (Int32 k = 0; k < mp.num_tri_color; k++) {
                        // 16 bytes: three indices, a skipped byte, then three colour records.
                        StrColor[] sc = new StrColor[3];
                        sc[0].v = pb[polys++];
                        sc[1].v = pb[polys++];
                        sc[2].v = pb[polys++];
                        polys++;
                        sc[0].c.r = pb[polys++];
                        sc[0].c.g = pb[polys++];
                        sc[0].c.b = pb[polys++];
                        sc[0].n = pb[polys++];
                        sc[1].c.r = pb[polys++];
                        sc[1].c.g = pb[polys++];
                        sc[1].c.b = pb[polys++];
                        sc[1].n = pb[polys++];
                        sc[2].c.r = pb[polys++];
                        sc[2].c.g = pb[polys++];
                        sc[2].c.b = pb[polys++];
                        sc[2].n = pb[polys++];

                        mp.tri_color.Add(sc);
                        curOffset += 16;
                    }

                    mp.quad_color = new List<StrColor[]>();
                    for (Int32 k = 0; k < mp.num_quad_color; k++) {
                        // 20 bytes: four indices and four colour records.
                        StrColor[] sc = new StrColor[4];
                        sc[0].v = pb[polys++];
                        sc[1].v = pb[polys++];
                        sc[3].v = pb[polys++];
                        sc[2].v = pb[polys++];
                        sc[0].c.r = pb[polys++];
                        sc[0].c.g = pb[polys++];
                        sc[0].c.b = pb[polys++];
                        sc[0].n = pb[polys++];
                        sc[1].c.r = pb[polys++];
                        sc[1].c.g = pb[polys++];
                        sc[1].c.b = pb[polys++];
                        sc[1].n = pb[polys++];
                        sc[3].c.r = pb[polys++];
                        sc[3].c.g = pb[polys++];
                        sc[3].c.b = pb[polys++];
                        sc[3].n = pb[polys++];
                        sc[2].c.r = pb[polys++];
                        sc[2].c.g = pb[polys++];
                        sc[2].c.b = pb[polys++];
                        sc[2].n = pb[polys++];

                        mp.quad_color.Add(sc);
                        curOffset += 20;
                    }

                    // The extra length is the high byte of num_flags rounded up to a multiple of
                    // 4. Example: 0x0305 gives 3, rounded to 4, so data is offset_control + 4
                    // bytes.
                    Int32 paddedflags = mp.num_flags >> 8;
                    while (paddedflags % 4 != 0) {
                        paddedflags++;
                    }

                    // A num_flags whose high byte is zero adds nothing, even when the value itself
                    // is nonzero.
                    mp.data = new Byte[mp.offset_control + ((mp.num_flags > 0) ? paddedflags : 0)];
                    // The copy goes through the stream and moves its position; the parsing above
                    // only used the array.
                    pData.Seek((Int32)mp.offset_vertex, SeekOrigin.Begin);
                    pData.Read(mp.data, 0, mp.data.Length);

                    list.Add(mp);
                }
            }

        	return list;
        }

        /// <summary>
        /// Parses pNumAnims 16-byte animation headers and expands every channel into one frame
        /// record per frame. It also keeps the raw block from offset_data as data for saving.
        /// Returns an empty list, not null, for a zero count.
        /// </summary>
        private List<StrModelAnimation> ReadAnims(MemoryStream pData, Int32 pNumAnims, Int32 pOffsetAnims) {
        	Byte[] pb = pData.GetBuffer();

            List<StrModelAnimation> list = new List<StrModelAnimation>();

            for (Int32 j = 0; j < pNumAnims; j++) {
                StrModelAnimation ma = new StrModelAnimation();
                ma.num_frames = BitConverter.ToUInt16(pb, pOffsetAnims);
                pOffsetAnims += 2;
                ma.num_channels = pb[pOffsetAnims++];
                ma.num_frames_translation = pb[pOffsetAnims++];
                ma.num_static_translation = pb[pOffsetAnims++];
                ma.num_frames_rotation = pb[pOffsetAnims++];

                ma.offset_frames_translation = BitConverter.ToUInt16(pb, pOffsetAnims);
                pOffsetAnims += 2;
                ma.offset_static_translation = BitConverter.ToUInt16(pb, pOffsetAnims);
                pOffsetAnims += 2;
                ma.offset_frames_rotation = BitConverter.ToUInt16(pb, pOffsetAnims);
                pOffsetAnims += 2;

                // Masked like the part vertex offset; the writer adds 0x80000000 back.
                ma.offset_data = BitConverter.ToUInt32(pb, pOffsetAnims) & 0x7FFFFFFF;
                pOffsetAnims += 4;

                ma._channels = new List<StrModelChannel>();
                for (Int32 k = 0; k < ma.num_channels; k++) {
                    StrModelChannel mc;
                    mc._frames = new List<StrModelFrame>();

                    // Each channel has an 8-byte record starting 4 bytes into the data: a format
                    // byte, three rotation indices and three translation indices.
                    Byte format = pb[(int)(ma.offset_data + 4 + (k * 8))];
                    Byte rot1 = pb[(int)(ma.offset_data + 4 + (k * 8) + 1)];
                    Byte rot2 = pb[(int)(ma.offset_data + 4 + (k * 8) + 2)];
                    Byte rot3 = pb[(int)(ma.offset_data + 4 + (k * 8) + 3)];
                    Byte trans1 = pb[(int)(ma.offset_data + 4 + (k * 8) + 4)];
                    Byte trans2 = pb[(int)(ma.offset_data + 4 + (k * 8) + 5)];
                    Byte trans3 = pb[(int)(ma.offset_data + 4 + (k * 8) + 6)];

                    for (Int32 l = 0; l < ma.num_frames; l++) {
                        StrModelFrame mf;

                        // Format bits 0x01, 0x02 and 0x04 make each rotation axis per-frame;
                        // otherwise the index byte itself is the constant angle.
                        if ((format & 0x01) == 1) {
                            // Per-frame rotations use one byte per frame per track. Example: with
                            // 10 frames, rot1 = 2 and frame 3, the byte read is at offset_data +
                            // offset_frames_rotation + 23, and a byte of 64 gives about 90.35
                            // degrees.
                            mf.rotation_x = 360f * pb[(int)(ma.offset_data + ma.offset_frames_rotation + (rot1 * ma.num_frames)) + l] / 255f;
                        }
                        else {
                            mf.rotation_x = 360f * rot1 / 255f;
                        }
                        if ((format & 0x02) != 0) {
                            mf.rotation_y = 360f * pb[(int)(ma.offset_data + ma.offset_frames_rotation + (rot2 * ma.num_frames)) + l] / 255f;
                        }
                        else {
                            mf.rotation_y = 360f * rot2 / 255f;
                        }
                        if ((format & 0x04) != 0) {
                            mf.rotation_z = 360f * pb[(int)(ma.offset_data + ma.offset_frames_rotation + (rot3 * ma.num_frames)) + l] / 255f;
                        } else {
                            mf.rotation_z = 360f * rot3 / 255f;
                        }
                        // Bits 0x10, 0x20 and 0x40 make translation per-frame, 2 bytes per frame
                        // per track. Otherwise the index selects a 2-byte value in the static
                        // table, and 0xFF means zero.
                        if ((format & 0x10) != 0) {
                            mf.translation_x = BitConverter.ToInt16(pb, (int)(ma.offset_data + ma.offset_frames_translation + (trans1 * ma.num_frames * 2) + (l * 2)));
                        }
                        else {
                            if (trans1 != 0xFF) {
                                mf.translation_x = BitConverter.ToInt16(pb, (int)(ma.offset_data + ma.offset_static_translation + (trans1 * 2)));
                            }
                            else {
                                mf.translation_x = 0;
                            }
                        }
                        if ((format & 0x20) != 0) {
                            mf.translation_y = BitConverter.ToInt16(pb, (int)(ma.offset_data + ma.offset_frames_translation + (trans2 * ma.num_frames * 2) + (l * 2)));
                        }
                        else {
                            if (trans2 != 0xFF) {
                                mf.translation_y = BitConverter.ToInt16(pb, (int)(ma.offset_data + ma.offset_static_translation + (trans2 * 2)));
                            }
                            else {
                                mf.translation_y = 0;
                            }
                        }
                        if ((format & 0x40) != 0) {
                            mf.translation_z = BitConverter.ToInt16(pb, (int)(ma.offset_data + ma.offset_frames_translation + (trans3 * ma.num_frames * 2) + (l * 2)));
                        }
                        else {
                            if (trans3 != 0xFF) { 
                                mf.translation_z = BitConverter.ToInt16(pb, (int)(ma.offset_data + ma.offset_static_translation + (trans3 * 2)));
                            }
                            else {
                                mf.translation_z = 0;
                            }
                        }

                        mc._frames.Add(mf);
                    }
                    ma._channels.Add(mc);
                }

                // The raw copy runs to the end of the rotation tracks, rounded up to 4. Example:
                // offset_frames_rotation 0x30 with 5 tracks of 10 frames gives 98, then 100 bytes.
                Int32 paddedflags2 = ma.offset_frames_rotation + (ma.num_frames_rotation * ma.num_frames);

                while (paddedflags2 % 4 != 0) {
                    paddedflags2++;
                }

                ma.data = new Byte[paddedflags2];

                pData.Seek((Int32)ma.offset_data, SeekOrigin.Begin);
                pData.Read(ma.data, 0, ma.data.Length);

                list.Add(ma);
            }

        	return list;
        }

        /// <summary>
        /// Decompresses the BSX and reads the file header and the section 2 header. It then reads
        /// each 48-byte model entry with its skeleton, parts and animations and attaches the model
        /// to its entity; the bytes after the last model's animation headers are kept in
        /// _endOfFile.
        /// </summary>
        private void LoadInformationsBSX(Byte[] pBuffer)
        {
            // Charge le fichier BSX !

            //   0x00	Filesize, un UInt32 sur 4 Octets
            //   0x04	Offset de la section 2 (offset_section2)

            MemoryStream msFile = FF7FieldManager.Decompress(pBuffer);
            // fdec is the trimmed internal buffer, so the offsets below are absolute positions in
            // the decompressed file.
            Byte[] fdec = msFile.GetBuffer();

            _fh.size_file = BitConverter.ToUInt32(fdec, 0);
            _fh.offset_section2 = BitConverter.ToUInt32(fdec, 4);

            // Section 2 begins with a 16-byte header: psx_memory, model count, size_section2 and
            // four kept bytes.
            Int32 curOffset = (Int32)_fh.offset_section2;

            _mh.psx_memory = BitConverter.ToUInt32(fdec, curOffset);
            curOffset += 4;
            _mh.num_models = BitConverter.ToUInt32(fdec, curOffset);
            curOffset += 4;
            _mh.size_section2 = BitConverter.ToUInt32(fdec, curOffset);
            curOffset += 4;

            _mh.unk = new Byte[4];
            msFile.Seek(curOffset, SeekOrigin.Begin);
            msFile.Read(_mh.unk, 0, _mh.unk.Length);

            // A new list replaces the one Unload cleared.
            _models = new List<FF7FieldModel>();

            for (Int32 i = 0; i < _mh.num_models; i++)
            {
                FF7FieldModel model = new FF7FieldModel();
                // Entrées des modèles : 48 octets par modèle après l'en-tête de la section 2.
                curOffset = (Int32)_fh.offset_section2 + 16 + (i * 48);
                // Entry layout: id (2 bytes), unk, screen size, skeleton offset (4), 15 bytes,
                // bone count, 11 bytes, part count, 11 bytes, animation count, 48 bytes in all.
                model.model_id = BitConverter.ToUInt16(fdec, curOffset);
                curOffset += 2;
                model.unk = fdec[curOffset++];
                model.m_screen_size = fdec[curOffset++];
                model.offset_skeleton = BitConverter.ToUInt32(fdec, curOffset);
                curOffset += 4;

                model.unk2 = new Byte[15];
                msFile.Seek(curOffset, SeekOrigin.Begin);
                msFile.Read(model.unk2, 0, model.unk2.Length);
                curOffset += 15;

                model.num_bones = fdec[curOffset++];

                model.unk3 = new Byte[11];
                msFile.Seek(curOffset, SeekOrigin.Begin);
                msFile.Read(model.unk3, 0, model.unk3.Length);
                curOffset += 11;

                model.num_parts = fdec[curOffset++];

                model.unk4 = new Byte[11];
                msFile.Seek(curOffset, SeekOrigin.Begin);
                msFile.Read(model.unk4, 0, model.unk4.Length);
                curOffset += 11;

                model.num_animations = fdec[curOffset++];

                // ReadSkeleton !
                curOffset = (Int32)((Int64)_fh.offset_section2 + 16 + (i * 48) + (Int64)model.offset_skeleton);
                // The skeleton offset just computed is relative to the model's own entry. Example:
                // offset_section2 0x2000, model 1 and offset_skeleton 0x100 give 0x2000 + 16 + 48
                // + 0x100 = 0x2140.
                model.anims = new List<StrModelAnimation>();

                // Les personnages jouables ont leur squelette dans un fichier BCX de l'ISO.
                String bcxFile = "";
                // Nine model ids select a BCX file; any other id leaves the name empty and reads
                // everything from the BSX.
                switch (model.model_id) {
                    case 0x100:
                        bcxFile = "CLOUD.BCX";
                        break;
                    case 0x201:
                        bcxFile = "EARITH.BCX";
                        break;
                    case 0x302:
                        bcxFile = "BALLET.BCX";
                        break;
                    case 0x403:
                        bcxFile = "TIFA.BCX";
                        break;
                    case 0x504:
                        bcxFile = "RED.BCX";
                        break;
                    case 0x605:
                        bcxFile = "CID.BCX";
                        break;
                    case 0x706:
                        bcxFile = "YUFI.BCX";
                        break;
                    case 0x807:
                        bcxFile = "KETCY.BCX";
                        break;
                    case 0x908:
                        bcxFile = "VINCENT.BCX";
                        break;
                }

                // For playable characters the bones, parts and the first animations come from the
                // BCX file in the image, or, for a .BSX loaded from a file, in the file's folder.
                if (bcxFile.Length > 0) {
                    Byte[] bcx;
                    // A null ISO name means a loose-file load. The BCX is then read from the BSX's
                    // folder, resolved against the current directory when _bsxFile is relative.
                    if (_isoFile == null) {
                        bcx = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_bsxFile)), bcxFile));
                    } else {
                        FF7UpdateManager umBcx = new FF7UpdateManager(_isoFile);
                        UInt32 sector;
                        UInt32 size;
                        umBcx.ReadFileInformations(_myParams.START_FAT, _myParams.END_FAT, bcxFile, out sector, out size);
                        bcx = umBcx.ExtractFile(sector, size);
                    }
                    MemoryStream msBcx = FF7FieldManager.Decompress(bcx);
                    Byte[] buffer = msBcx.GetBuffer();
					// Bytes 4 to 7 of the decompressed BCX give the skeleton header. Its bytes 2,
					// 3 and 4 hold the bone, part and animation counts, and the 32-bit value at
					// +28, top bit cleared, is where the bones start.
					UInt32 skeleton_offset = BitConverter.ToUInt32(buffer, 4);
					Byte num_bones = buffer[skeleton_offset + 2];
					Byte num_parts = buffer[skeleton_offset + 3];
					Byte num_anims = buffer[skeleton_offset + 4];

                    // The BCX counts replace the bone and part counts read from the BSX entry.
                    model.num_bones = num_bones;
                    model.num_parts = num_parts;
                    // Adding and then subtracting the BCX animation count leaves num_animations at
                    // the BSX value, which the BSX animation read below uses.
                    model.num_animations += num_anims;
					
					Int32 skeletonOffset = BitConverter.ToInt32(buffer, (Int32)skeleton_offset + 28);
					skeletonOffset &= Int32.MaxValue;
					
					model.bones = ReadBones(msBcx, num_bones, skeletonOffset);
					// Parts follow the 4-byte bone records, and animations follow the 32-byte part
					// headers.
					skeletonOffset += num_bones * 4;
					
					model.parts = ReadParts(msBcx, num_parts, skeletonOffset);
					skeletonOffset += num_parts * 32;
					
					// The BCX animations come first in model.anims; the BSX ones are appended
					// after them.
					model.anims = ReadAnims(msBcx, buffer[skeleton_offset + 4], skeletonOffset);
					model.num_animations -= buffer[skeleton_offset + 4];
                }
                else {
                    // Les bones ne sont utilisés que pour les persos
                    model.bones = ReadBones(msFile, model.num_bones, curOffset);
                    // Without a BCX, the bones, parts and animation headers sit back to back at
                    // the skeleton offset.
                    curOffset += model.num_bones * 4;

                    // Les parts ne sont utilisés que pour les persos, les chiens qui sont avec le joueur exceptés
                    model.parts = ReadParts(msFile, model.num_parts, curOffset);
                    curOffset += model.num_parts * 32;
                }

                // Lecture des animations
                model.anims.AddRange(ReadAnims(msFile, model.num_animations, curOffset));
                // For a BCX model, curOffset still pointed at the skeleton offset, so its BSX
                // animation headers were read from there; from here on it points past the last
                // header read.
                curOffset += (Int32)model.num_animations * 16;

				_models.Add(model);
                // Models are attached in order to the entities that place a character; a model
                // with no such entity stays only in _models.
                Int32 idEntity = GetAssociatedEntity(i);

                if (idEntity != -1) {
                    _entities[idEntity].Model = model;
                }
            }

            // curOffset is the end of the last model's animation headers, or offset_section2 + 12
            // when there are no models. Everything from there up to size_file is kept verbatim.
            _endOfFile = new Byte[_fh.size_file - curOffset];
            msFile.Seek(curOffset, SeekOrigin.Begin);
            msFile.Read(_endOfFile, 0, (Int32)(_fh.size_file - curOffset));
            msFile.Close();
        }

        /// <summary>
        /// Rebuilds the BSX: raw part and animation blocks from byte 8, then section 2 with its
        /// header, the 48-byte model entries and each model's bones, part headers and animation
        /// headers, then _endOfFile. Offsets and sizes are patched once known, and the models'
        /// offsets are updated in memory.
        /// </summary>
        private Byte[] SaveInformationsBSX() {
            MemoryStream ms = new MemoryStream();

            // Ne garde que les modèles associés à une entité.
            List<FF7FieldModel> tmp = new List<FF7FieldModel>();

            for (Int32 i = 0; i < _entities.Count; i++) {
                // Entities with HasModel are taken in entity order, which becomes the order the
                // models are written in.
                if (_entities[i].HasModel) {
                    tmp.Add(_entities[i].Model);
                }
            }

            // With no .DAT loaded (models only) there is no entity: the loaded models are all kept.
            if (_decHeader != null) _models = tmp;

            // The file size and the section 2 offset are placeholders; both are rewritten once the
            // layout is known.
            ms.Write(BitConverter.GetBytes(_fh.size_file), 0, 4);
            ms.Write(BitConverter.GetBytes(_fh.offset_section2), 0, 4);

            // Data blocks start right after the 8-byte file header.
            UInt32 currentOffset = 8;

            List<UInt32> offsetsP = new List<uint>();
            for (Int32 i = 0; i < _models.Count; i++) {
                // Ids with a nonzero high byte, the BCX ones, contribute no part data here.
                if ((_models[i].parts != null) && (_models[i].model_id >> 8 <= 0)) {
                    _models[i].num_parts = (Byte)_models[i].parts.Count;
                    for (Int32 j = 0; j < _models[i].parts.Count; j++) {
                        ms.Write(_models[i].parts[j].data, 0, _models[i].parts[j].data.Length);
                        offsetsP.Add(_models[i].parts[j].offset_vertex);

                        StrModelPart mp = _models[i].parts[j];
                        // The new offset replaces the loaded one and is stored back into the list,
                        // so the part header written later points at the block's new place.
                        mp.offset_vertex = currentOffset;
                        _models[i].parts[j] = mp;
                        currentOffset += (UInt32)_models[i].parts[j].data.Length;
                    }

                    ms.Capacity = (Int32)ms.Length;
                }
            }

            List<UInt32> offsetsA = new List<uint>();
            for (Int32 i = 0; i < _models.Count; i++) {
                if (_models[i].anims != null) {
                    // The count is reset to the list size here, so the entry header below sees the
                    // actual number.
                    _models[i].num_animations = (Byte)_models[i].anims.Count;
                	// BCX models skip the first three list entries.
                	for (Int32 j = ((_models[i].model_id >> 8 > 0)? 3 : 0); j < _models[i].anims.Count; j++) {
                        ms.Write(_models[i].anims[j].data, 0, _models[i].anims[j].data.Length);
                        offsetsA.Add(_models[i].anims[j].offset_data);

                        StrModelAnimation ma = _models[i].anims[j];
                        ma.offset_data = currentOffset;
                        _models[i].anims[j] = ma;
                        currentOffset += (UInt32)_models[i].anims[j].data.Length;
                	}

                    ms.Capacity = (Int32)ms.Length;
                }
            }

            // Réécrit l'offset2 (les sections + des modèles et d'animations augmentent la taille du bloc 2 d'où son calcul).
            ms.Seek(4, SeekOrigin.Begin);
            // Section 2 starts where the data blocks end.
            ms.Write(BitConverter.GetBytes(currentOffset), 0, 4);

            ms.Seek(0, SeekOrigin.End);

            _fh.offset_section2 = currentOffset;
            // psx_memory is 0x80000000 plus the section offset, the same base that is added to
            // part and animation offsets.
            _mh.psx_memory = 0x80000000 + currentOffset;
            ms.Write(BitConverter.GetBytes(_mh.psx_memory), 0, 4);
            ms.Write(BitConverter.GetBytes(_models.Count), 0, 4);
            // A placeholder, patched at header once all headers are written.
            ms.Write(BitConverter.GetBytes(_mh.size_section2), 0, 4);
            ms.Write(_mh.unk, 0, 4);

            currentOffset += 16;
        	// header is the position of size_section2, which is the section start + 8.
        	UInt32 header = currentOffset - 8;

            for (Int32 i = 0; i < _models.Count; i++)
            {
                ms.Write(BitConverter.GetBytes(_models[i].model_id), 0, 2);
                ms.WriteByte(_models[i].unk);
                ms.WriteByte(_models[i].m_screen_size);
                ms.Write(BitConverter.GetBytes(_models[i].offset_skeleton), 0, 4);

                ms.Write(_models[i].unk2, 0, 15);

            	// Bone and part counts are written as 0 for BCX ids and for null lists.
            	if ((_models[i].bones != null) && (_models[i].model_id >> 8 == 0)) {
                	ms.WriteByte(_models[i].num_bones);
            	}
            	else {
                	ms.WriteByte(0);
            	}

                ms.Write(_models[i].unk3, 0, 11);

            	if ((_models[i].parts != null) && (_models[i].model_id >> 8 == 0)) {
                	ms.WriteByte(_models[i].num_parts);
            	}
            	else {
                	ms.WriteByte(0);
            	}

                ms.Write(_models[i].unk4, 0, 11);

            	if (_models[i].anims != null) {
                    if (_models[i].model_id >> 8 == 0) {
                        ms.WriteByte(_models[i].num_animations);
                    } else {
                    	// BCX ids store three fewer animations than the list holds, matching the
                    	// three skipped entries.
                    	ms.WriteByte((Byte)(_models[i].num_animations - 3));
                	}
				} else {
                	ms.WriteByte(0);
            	}

                currentOffset += 48;
            }

           	ms.Capacity = (Int32)ms.Length;

            for (Int32 i = 0; i < _models.Count; i++)
            {
                // Skeleton offsets are relative to each model's entry. Example: offset_section2
                // 0x3000 with two models puts the first skeleton at 0x3070, so model 0 stores
                // 0x3070 - 0x3010 = 0x60.
                _models[i].offset_skeleton = (UInt32)((Int64)currentOffset - ((Int64)_fh.offset_section2 + 16 + (i * 48)));
                // Seeks back to patch the entry's skeleton field, then returns to the end to
                // append.
                ms.Seek((Int64)_fh.offset_section2 + 16 + (i * 48) + 4, SeekOrigin.Begin);
                ms.Write(BitConverter.GetBytes(_models[i].offset_skeleton), 0, 4);

                ms.Seek(0, SeekOrigin.End);

                // Bones are written only for non-BCX models, using the num_bones value set by
                // ReadBones or the loaded entry.
                if (_models[i].num_bones > 0 && _models[i].model_id >> 8 == 0)
                {
                    for (Int32 j = 0; j < _models[i].num_bones; j++)
                    {
                        ms.Write(BitConverter.GetBytes(_models[i].bones[j].length), 0, 2);
                        ms.WriteByte((Byte)_models[i].bones[j].parent);
                        ms.WriteByte(_models[i].bones[j].has_mesh);
                        currentOffset += 4;
                    }
                }

                // num_parts was reset to parts.Count above when the part blocks were written.
                for (Int32 j = 0; j < _models[i].num_parts && _models[i].model_id >> 8 == 0; j++)
                {
                    ms.WriteByte(_models[i].parts[j].unk);
                    ms.WriteByte(_models[i].parts[j].bone_index);

                    ms.WriteByte(_models[i].parts[j].num_vertex);
                    ms.WriteByte(_models[i].parts[j].num_texcoord);
                    ms.WriteByte(_models[i].parts[j].num_quad_color_tex);
                    ms.WriteByte(_models[i].parts[j].num_tri_color_tex);
                    ms.WriteByte(_models[i].parts[j].num_quad_mono_tex);
                    ms.WriteByte(_models[i].parts[j].num_tri_mono_tex);
                    ms.WriteByte(_models[i].parts[j].num_tri_mono);
                    ms.WriteByte(_models[i].parts[j].num_quad_mono);
                    ms.WriteByte(_models[i].parts[j].num_tri_color);
                    ms.WriteByte(_models[i].parts[j].num_quad_color);

                    ms.Write(BitConverter.GetBytes(_models[i].parts[j].num_flags), 0, 2);
                    ms.Write(BitConverter.GetBytes(_models[i].parts[j].offset_poly), 0, 2);
                    ms.Write(BitConverter.GetBytes(_models[i].parts[j].offset_texcoord), 0, 2);
                    ms.Write(BitConverter.GetBytes(_models[i].parts[j].offset_flags), 0, 2);
                    ms.Write(BitConverter.GetBytes(_models[i].parts[j].offset_control), 0, 2);
                    ms.Write(BitConverter.GetBytes(_models[i].parts[j].buffer_size), 0, 2);

                    // Part and animation headers store the block's new offset with the top bit
                    // set.
                    ms.Write(BitConverter.GetBytes(0x80000000 + _models[i].parts[j].offset_vertex), 0, 4);

                    ms.Write(BitConverter.GetBytes(_models[i].parts[j].offset_prec), 0, 4);

                    currentOffset += 32;
                }

                ms.Capacity = (Int32)ms.Length;

                if (_models[i].anims != null)
                {
                    for (Int32 j = ((_models[i].model_id >> 8 > 0)? 3 : 0); j < _models[i].anims.Count; j++)
                    {
                        ms.Write(BitConverter.GetBytes(_models[i].anims[j].num_frames), 0, 2);
                        ms.WriteByte(_models[i].anims[j].num_channels);
                        ms.WriteByte(_models[i].anims[j].num_frames_translation);
                        ms.WriteByte(_models[i].anims[j].num_static_translation);
                        ms.WriteByte(_models[i].anims[j].num_frames_rotation);

                        ms.Write(BitConverter.GetBytes(_models[i].anims[j].offset_frames_translation), 0, 2);
                        ms.Write(BitConverter.GetBytes(_models[i].anims[j].offset_static_translation), 0, 2);
                        ms.Write(BitConverter.GetBytes(_models[i].anims[j].offset_frames_rotation), 0, 2);

                        ms.Write(BitConverter.GetBytes(0x80000000 + _models[i].anims[j].offset_data), 0, 4);

                        currentOffset += 16;
                    }

                    ms.Capacity = (Int32)ms.Length;
                }
            }

            // size_section2 is the length from the section start to the end of the headers:
            // currentOffset - header + 8 equals currentOffset - offset_section2.
            _mh.size_section2 = (currentOffset - header + 8);
            ms.Seek(header, SeekOrigin.Begin);
            ms.Write(BitConverter.GetBytes(_mh.size_section2), 0, 4);

            ms.Seek(0, SeekOrigin.End);

            // The trailing bytes kept at load time are appended unchanged.
            ms.Write(_endOfFile, 0, _endOfFile.Length);

            currentOffset += (UInt32)_endOfFile.Length;
            ms.Capacity = (Int32)ms.Length;

            ms.Seek(0, SeekOrigin.Begin);
            // The file size field now holds the total length written.
            ms.Write(BitConverter.GetBytes(currentOffset), 0, 4);

            ms.Close();

            return Compress(ms);
        }



        /// <summary>
        /// Reads the decompressed MIM: a palette section, an image section and, if bytes remain, a
        /// third section, each starting with a 12-byte header of size, x, y, w and h. Only the
        /// headers and palettes are parsed; MakeImage reads pixels straight from _mimFileDec.
        /// </summary>
        public void LoadInformationsMIM(String pFile)
        {
            // Charge le fichier MIM qui contient les textures de la map.

            MemoryStream ms = FF7FieldManager.Decompress(File.ReadAllBytes(pFile));

            _mimFileDec = ms.ToArray();

            // Get palette header
            Int32 part = 0;
            // Header fields: a 4-byte size, then four 16-bit values.
            headerPal.size = BitConverter.ToUInt32(_mimFileDec, part);
            part += 4;
            headerPal.x = BitConverter.ToUInt16(_mimFileDec, part);
            part += 2;
            headerPal.y = BitConverter.ToUInt16(_mimFileDec, part);
            part += 2;
            headerPal.w = BitConverter.ToUInt16(_mimFileDec, part);
            part += 2;
            headerPal.h = BitConverter.ToUInt16(_mimFileDec, part);

            // Lecture des paques de 512 octets Color
            palettes = new List<StrPalette>();
            // h palettes of 512 bytes each start right after the 12-byte header.
            for (part = 0; part < headerPal.h; part++)
            {
                Byte[] pal = new Byte[512];
                ms.Seek(12 + (part * 512), SeekOrigin.Begin);
                ms.Read(pal, 0, 512);
                palettes.Add(new StrPalette(pal));
            }

            // Get image header
            part = (Int32)headerPal.size;
            // The image section starts headerPal.size bytes from the start, so that size includes
            // the palette section's own header.
            headerImg.size = BitConverter.ToUInt32(_mimFileDec, part);
            part += 4;
            headerImg.x = BitConverter.ToUInt16(_mimFileDec, part);
            part += 2;
            headerImg.y = BitConverter.ToUInt16(_mimFileDec, part);
            part += 2;
            headerImg.w = BitConverter.ToUInt16(_mimFileDec, part);
            part += 2;
            // w counts 16-bit units; doubling it gives the row length in bytes, which MakeImage
            // uses as the row stride.
            headerImg.h = BitConverter.ToUInt16(_mimFileDec, part);
            // Every second pixel is a far as we're concerned
            headerImg.w *= 2;

            // The third section is read only when more than 12 bytes remain after the first two;
            // otherwise its width is 0.
            if (headerPal.size + headerImg.size + 12 < _mimFileDec.Length) {
                part = (Int32)(headerPal.size + headerImg.size);
            
                headerEffect.size = BitConverter.ToUInt32(_mimFileDec, part);
                part += 4;
                headerEffect.x = BitConverter.ToUInt16(_mimFileDec, part);
                part += 2;
                headerEffect.y = BitConverter.ToUInt16(_mimFileDec, part);
                part += 2;
                headerEffect.w = BitConverter.ToUInt16(_mimFileDec, part);
                part += 2;
                headerEffect.h = BitConverter.ToUInt16(_mimFileDec, part);
                // Every second pixel is a far as we're concerned
                headerEffect.w *= 2;
            }
            else {
                headerEffect.size = (UInt32)0x4;
                headerEffect.w = 0x0;
            }
        }


        /// <summary>
        /// Draws both tile layers into a 32-bit bitmap from _mimFileDec. It relies on
        /// LoadInformationsMIM and on the tile lists, nbTiles, firstTexID1/2 and the size bounds
        /// being filled before the call.
        /// </summary>
        public Bitmap MakeImage()
        {
            // The 16 extra pixels on each axis leave room for a 16x16 tile placed at the maximum
            // coordinate.
            Bitmap bitmap = new Bitmap(largeurMin + largeurMax + 16, hauteurMin + hauteurMax + 16, PixelFormat.Format32bppArgb);

            UInt16 j = 0;
            // Layer 0 starts with the first tiles2[0] entry; when that list is empty it uses page
            // 0, offset 0 and depth 1.
            Byte page_y = (Byte)(tiles2[0].Count > 0 ? tiles2[0][0].page_y : 0x0);
            UInt16 tex_x = (UInt16)(tiles2[0].Count > 0 ? tiles2[0][0].page_x - (page_y == 0? firstTexID1 : firstTexID2) : 0x0);
            Byte dephx = (Byte)(tiles2[0].Count > 0 ? tiles2[0][0].deph : 0x1);
            
            // Dessine les deux couches de tiles.
            for (Int32 i = 0x0; i < 0x2; i++)
            {
                // Dessiner toutes les tiles.
                Int32 iMax = tiles[i].Count;
                for (Int32 k = 0; k < iMax; k++)
                {
                    tile = tiles[i][k];

                    if (i == 0) {
                        // Calcul des caractéristiques de chaque tile
                        if ((j + 1 < tiles2[0].Count) && (j + 1 < nbTiles.Count) && (k >= nbTiles[j])) {
                            // Layer 0 settings change in groups: once k reaches nbTiles[j], the
                            // next entry applies. Only one step is taken per tile.
                            j++;
                            page_y = tiles2[0][j].page_y;
                            tex_x = (UInt16) (tiles2[0][j].page_x - (page_y == 0? firstTexID1 : firstTexID2));
                            dephx = tiles2[0][j].deph;
                        }
                    }
                    else {
                        // Layer 1 takes its settings from its own entry; past the end of tiles2[1]
                        // the previous tile's settings stay.
                        if (k < tiles2[1].Count) {
                            page_y = tiles2[1][k].page_y;
                            tex_x = (UInt16) (tiles2[1][k].page_x - (page_y == 0? firstTexID1 : firstTexID2));
                            dephx = tiles2[1][k].deph; 
                        }
                    }
                    // Page 1 reads the third MIM section, and any other page reads the image
                    // section.
                    UInt16 widthTex = (page_y == 1) ? headerEffect.w : headerImg.w;
                    Byte x = 0;

                    // Targets are shifted by the minimum bounds so the leftmost and topmost tiles
                    // land near 0.
                    UInt16 pixellie = (UInt16)(hauteurMin + tile.cibleY);
                    UInt16 pixelcolonne = (UInt16)(largeurMin + tile.cibleX);
                    // Source byte: the 12 skips the section header, rows are widthTex bytes, srcX
                    // is scaled by bytes per pixel, and each texture page step is 128 bytes.
                    UInt32 pixelsource = (UInt32)(12 + headerPal.size + (page_y == 1? headerImg.size : 0) + tile.srcY * widthTex + tile.srcX * dephx + tex_x * 0x80);
                    // Chaque tile est décrite par son endroit dans la texture à l'origine,
                    // son endroit dans le modèle, et la texture à regarder.

                    if (dephx == 2)
                    {
                        // Depth 2 is direct colour, 2 bytes per pixel, read as 16 rows of 32
                        // bytes.
                        for (Int32 pixel = 0; pixel < widthTex * 0x10; pixel += 2)
                        {
                            UInt16 color = BitConverter.ToUInt16(_mimFileDec, (Int32)pixelsource + pixel);
                            if (color != 0)			// La couleur 0 est transparente
                            {
                                // Five bits per channel, each scaled by 255/31: 0x7C00 gives red
                                // 0, green 0, blue 255. Colour 0 is skipped and stays transparent.
                                bitmap.SetPixel(pixelcolonne + x, pixellie, Color.FromArgb(((color % 32) * 255) / 31, (((color / 32) % 32) * 255) / 31, (((color / (32 * 32)) % 32) * 255) / 31));
                            }

                            x++;
                            if (x == 16)
                            {
                                // Zero width, we're going to next line.
                                x = 0;
                                // Offset
                                pixel += widthTex - 32;
                                // Adding widthTex - 32 here, plus the loop's own step of 2, moves
                                // to the same column on the next row.
                                pixellie++;
                            }
                        }
                    }
                    else
                    {
                        // Other depths are read as one palette index per byte; the tile is drawn
                        // only if that 16-row span fits in the file.
                        if (pixelsource + widthTex * 0x10 < _mimFileDec.Length)
                        {
                            for (Int32 j2 = 0; j2 < widthTex * 0x10; j2++)
                            {
                                // The byte indexes the tile's palette through FromArgb of the
                                // stored value; index 0 is not skipped here.
                                Byte index = _mimFileDec[pixelsource + j2];

                                // Get color
                                bitmap.SetPixel(pixelcolonne + x, pixellie, Color.FromArgb((Int32)palettes[tile.palID].colors[index]));

                                // Is width complete now?
                                x++;
                                if (x == 16)
                                {
                                    // Zero width, we're going to next line.
                                    x = 0;
                                    // Offset
                                    j2 += (widthTex - 16);
                                    // Adding widthTex - 16 here, plus the loop's own step of 1,
                                    // moves to the start of the next row.
                                    pixellie++;
                                }
                            }
                        }
                    }
                }
            }
			
            return bitmap;
        }

        #endregion

        public void LoadFromISO(String pIsoFile, String pNameDataFile, Boolean pDecodeFlow)
        {
            // Loads the DAT and then the BSX of one field from the image.
            Load(pIsoFile, pNameDataFile, eLoadValues.EVERYTHING, eLoadFromValues.ISO, pDecodeFlow);
        }

        public void LoadFromISO_ScriptOnly(String pIsoFile, String pNameDataFile, Boolean pDecodeFlow)
        {
            Load(pIsoFile, pNameDataFile, eLoadValues.SCRIPT_AND_EVENTS, eLoadFromValues.ISO, pDecodeFlow);
        }

        public void LoadFromISO_ModelsOnly(String pIsoFile, String pNameDataFile, Boolean pDecodeFlow)
        {
            Load(pIsoFile, pNameDataFile, eLoadValues.MODELS, eLoadFromValues.ISO, pDecodeFlow);
        }

        public void SaveInISO(String pIsoFile)
        {
            // Saves both files into the given image; an empty path means the image they came from.
            Save(pIsoFile, null, eLoadValues.EVERYTHING, eLoadFromValues.ISO);
        }

        public void SaveInISO_ScriptOnly(String pIsoFile)
        {
            Save(pIsoFile, null, eLoadValues.SCRIPT_AND_EVENTS, eLoadFromValues.ISO);
        }

        public void SaveInISO_ModelsOnly(String pIsoFile)
        {
            Save(pIsoFile, null, eLoadValues.MODELS, eLoadFromValues.ISO);
        }

        public void SaveInISO()
        {
            // Saves into the image the data was loaded from.
            Save(_isoFile, null, eLoadValues.EVERYTHING, eLoadFromValues.ISO);
        }

        public void SaveInISO_ScriptOnly()
        {
            Save(_isoFile, null, eLoadValues.SCRIPT_AND_EVENTS, eLoadFromValues.ISO);
        }

        public void SaveInISO_ModelsOnly()
        {
            Save(_isoFile, null, eLoadValues.MODELS, eLoadFromValues.ISO);
        }

        public void ExtractFromISO(String pIsoFile, String pNameDataFile, String pPath)
        {
            // Copies the stored bytes of one file out of the image without decompressing them and
            // without touching this manager's state.
            FF7UpdateManager um = new FF7UpdateManager(pIsoFile);
            UInt32 sector;
            UInt32 size;
            um.ReadFileInformations(_myParams.START_FAT, _myParams.END_FAT, pNameDataFile, out sector, out size);
            File.WriteAllBytes(pPath, um.ExtractFile(sector, size));
        }

        public void LoadScriptFromFile(String pFile, Boolean pDecodeFlow)
        {
            // pDecodeFlow is stored and used when events are decoded.
            Load(null, pFile, eLoadValues.SCRIPT_AND_EVENTS, eLoadFromValues.FILE, pDecodeFlow);
        }

        public void LoadModelsFromFile(String pFile, Boolean pDecodeFlow)
        {
            // The null ISO name also makes LoadInformationsBSX look for BCX files on disk next to
            // this file.
            Load(null, pFile, eLoadValues.MODELS, eLoadFromValues.FILE, pDecodeFlow);
        }

        public void SaveScriptInFile(String pDatFile)
        {
            // _datFile changes only after the write, so a save that throws keeps the old name.
            Save(null, pDatFile, eLoadValues.SCRIPT_AND_EVENTS, eLoadFromValues.FILE);

            // Change le nom du fichier où sauvegarder le script
            _datFile = pDatFile;        
        }

        public void SaveScriptInFile()
        {
            // _datFile may carry a '.DAT' appended by Load.
            Save(null, _datFile, eLoadValues.SCRIPT_AND_EVENTS, eLoadFromValues.FILE);
        }

        public void SaveModelsInFile(String pBsxFile)
        {
            // _bsxFile changes only after the write, so a save that throws keeps the old name.
            Save(null, pBsxFile, eLoadValues.MODELS, eLoadFromValues.FILE);

            // Change le nom du fichier où sauvegarder le modèle    
            _bsxFile = pBsxFile;            
        }

        public void SaveModelsInFile()
        {
            Save(null, _bsxFile, eLoadValues.MODELS, eLoadFromValues.FILE);
        }

        // Valeurs de retour : taille en pixels d'un message . Bas droite (lngMax, colMax) haut gauche (0,0)
        private void AnalyzeMessage(String pMessage, out Int32 pNbLgn, out Int32 pNbCol, out Int32 pDebutChoix, out Int32 pFinChoix)
        {
            // Measures an encoded message: the width in SizeTable units of its widest line, the
            // most lines in one page, and the lines where choices start and end.
            String fullMsg = "";

            Int32 maxLgn = 0;
            Int32 maxCol = 0;

            // An empty message returns 0 lines, 0 width and -1 for both choice lines.
            pNbLgn = 0;
            pNbCol = 0;
            pDebutChoix = -1;
            pFinChoix = -1;

            Boolean accent = false;
            Boolean largeChar = false;
            // previous only matters after an accent byte, so its initial value is never used for a
            // lookup. A message emptied in the editor has no first character to start from.
            Char previous = (Char)0;   // Sauvegarde du caractère précédent pour utiliser Sizetable! (valeur bidon pour l'instant)
            foreach (Char byt in pMessage)  // Parcours des octets du chemin d'affichage : les différentes lignes du message
            {
                fullMsg += byt;
                // Bytes 250 to 254 are prefixes: they add no width and combine with the next byte
                // into one SizeTable key.
                if ((byt >= 250) && (byt <= 254))		        // Accentuation de caractère
                {
                    accent = true;
                    previous = byt;
                }
                else
                {
                    if (accent)						            // Nouvelle valeur pour nombre de col
                    {
                        if (byt == 233)                     // Caractère en 2,5 fois plus grand.
                        {
                            largeChar = true;
                        }
                        // Example: prefix 250 followed by 16 uses key 250 * 256 + 16 = 64016.
                        pNbCol += _res.SizeTable[(UInt16)((previous * 256) + (Byte)byt)];
                        accent = false;
                    }
                    else 
                    {
                        // The terminator bytes checked below are measured too before the line is
                        // closed.
                        pNbCol += _res.SizeTable[byt];
                    }

                    // EOL counts a line and keeps counting; END_TEXT and PAUSE also close the
                    // page. Example: text, EOL, text, END_TEXT gives 2 lines. Text with none of
                    // the three returns 0 lines and width 0.
                    if ((byt == _myParams.END_TEXT) || (byt == _myParams.EOL) || (byt == _myParams.PAUSE))				// Prochaine ligne ou prochain message
                    {
                        pNbLgn++;

                        if (byt != _myParams.EOL)
                        {
                            if (pNbLgn > maxLgn)
                            {
                                maxLgn = pNbLgn;
                            }
                            pNbLgn = 0;
                        }
                        
                        if (pNbCol > maxCol)
                        {
                            maxCol = pNbCol;
                        }
                        pNbCol = 0;
                    }

                    // The choice lines are the line counts at the time the first and last CHOICE
                    // bytes appear.
                    if (byt == _myParams.CHOICE)	// Début + Fin de zone de choix sur lignes
                    {
                        if (pDebutChoix == -1)
                        {
                            pDebutChoix = pNbLgn;
                        }
                        pFinChoix = pNbLgn;
                    }

                    previous = byt; //Nouveau caractère précédent
                }
            }

            if (largeChar)
            {
                // A single wide character scales the whole width by 2.5.
                maxCol = (Int32) (maxCol * 2.5);
            }

            pNbLgn = maxLgn;
            pNbCol = maxCol;
        }

        // Updates a window
        private void UpdateWindow(FF7EventList pList, Int32 pIndexWin, Int32 pIndexMsg, Boolean pRedimLgn, Boolean pRedimCol)
        {
            // Sizes the window event at pIndexWin for the message event at pIndexMsg. For an ASK
            // it also shifts the choice range and the IFUB chain that tests the answer.
            FF7EventObject __evtWin = pList[pIndexWin];
            FF7EventObject __evtMsg = pList[pIndexMsg];

            Int32 lgn, col, debutChoix, finChoix;
            // IdMessage is cast to a byte to index _dialogues.
            AnalyzeMessage(_dialogues[(Byte) __evtMsg.Params["IdMessage"]], out lgn, out col, out debutChoix, out finChoix);

            if (pRedimLgn)
            {
                if (lgn * 16 > _myParams.WINDOW_MAX_Y)
                {
                    WriteLineLog(String.Format("{0} : Message 0x{1:X} is too tall ({2} > {3})", _datFile, __evtMsg.Params ["IdMessage"], lgn * 16, _myParams.WINDOW_MAX_Y));
                }
                // Example: 3 lines give a height of 57.
                __evtWin.Params["Height"] = (lgn * 16) + 9;     // 9 = Accent(1 ligne) +1 pixel en dessous du texte.
            }

            if (pRedimCol)
            {
                // The width is the measured width plus 16, so 150 gives 166. An oversize value is
                // logged but still stored.
                Int32 max = 11  /*Partie fixe pour définir un cadre : 2 colonnes de chaque côté + 7 de justification */ + col + 5;
                if (max > _myParams.WINDOW_MAX_X)
                {
                    WriteLineLog(
                        String.Format("{0} : Message 0x{1:X} is too large ({2} > {3})", _datFile, __evtMsg.Params["IdMessage"],
                                      max, _myParams.WINDOW_MAX_X));
                }
                __evtWin.Params["Width"] = max;
            }


            if (__evtMsg.OpCode == eventOpCodes.EVT_ASK)
            {
                EVT_ASK __evtAsk = ((EVT_ASK)__evtMsg);

                // dif is how far the start of the choices moved.
                Int32 dif = debutChoix - __evtAsk.FirstChoice;

                // With no CHOICE byte, the -1 results are stored as 255.
                __evtAsk.FirstChoice = (Byte)debutChoix;
                __evtAsk.LastChoice = (Byte)finChoix;

                // Maintenant faut retrouver l'instruction STI WORD $Mem $Value (pour rappel le IFUB PARTY = 0x23) qui a servi de paramètre.
                Int32 IFUB = pList.IndexOf(__evtAsk);
                // Searches from the ASK onward for the first IFUB or IFUBL whose FirstBank and
                // FirstValue match the ASK's Bank and Value.
                IFUB = pList.FindIndex(IFUB, delegate(FF7EventObject pObj)
                {
                    if ((pObj != null) && ((pObj.OpCode == eventOpCodes.EVT_IFUB) || (pObj.OpCode == eventOpCodes.EVT_IFUBL)))
                    {
                        if ((pObj.Params["FirstBank"] == __evtAsk.Params["Bank"]) && (pObj.Params["FirstValue"] == __evtAsk.Params["Value"]))
                        {
                            return true;
                        }
                    }
                    return false;
                });

                // On lit la table des if pour restituer le bon index.
                while (IFUB >= 0)
                {
                    // Each test in the chain has its SecondValue moved by dif; if the choice start
                    // moves from 2 to 3, a SecondValue of 2 becomes 3.
                    pList[IFUB].Params["SecondValue"] += dif;

                    // The chain continues with the event that Get returns for this test's Jump, as
                    // long as it is another such test on the same bank and value.
                    FF7EventObject __evt = pList.Get(pList[IFUB].Params["Jump"]);
                    if ((__evt != null) && ((__evt.OpCode == eventOpCodes.EVT_IFUB) || (__evt.OpCode == eventOpCodes.EVT_IFUBL)))
                    {
                        if ((__evt.Params["FirstBank"] == __evtAsk.Params["Bank"]) && (__evt.Params["FirstValue"] == __evtAsk.Params["Value"]))
                        {
                            IFUB = pList.IndexOf(__evt);
                        }
                        else 
                        {
                            IFUB = -1;
                        }
                    }
                    else 
                    {
                        IFUB = -1;
                    }
                }
            }
        }

        /// <summary>
        /// True when any event in the first 32 scripts of any entity has an IdMessage parameter
        /// equal to pIdMessage.
        /// </summary>
        private Boolean IsMessageUsed(Int32 pIdMessage)
        {
            // Le message est-il utilisé dans au moins 1 script ?
            for (Int32 j = 0; j < _entities.Count; j++)
            {
                for (Int32 k = 0; k < 32; k++)
                {
                    if (_entities[j].Scripts[k].Length != 0)
                    {
                        FF7EventList __l = _entities[j].Scripts[k];
                        int __index = 0;
                        if (__l.FindIndex(__index, delegate(FF7EventObject pObj) { return (pObj.Params.ContainsKey("IdMessage") && (pObj.Params["IdMessage"] == pIdMessage)); }) >= 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void SetIdMessageUsed(Int32 pIdMessage, Int32 pIdMessageUsed)
        {
            // Remplace l'identifiant du message dans tous les scripts.
            for (Int32 j = 0; j < _entities.Count; j++)
            {
                for (Int32 k = 0; k < 32; k++)
                {
                    if (_entities[j].Scripts[k].Length != 0)
                    {
                        FF7EventList __l = _entities[j].Scripts[k];
                        int __index = 0;
                        // Every matching event in every script gets the new id; the search resumes
                        // just after each replaced event.
                        __index = __l.FindIndex(__index, delegate(FF7EventObject pObj) { return (pObj.Params.ContainsKey("IdMessage") && (pObj.Params["IdMessage"] == pIdMessage)); });
                        while (__index >= 0)
                        {
                            FF7EventObject __obj = _entities[j].Scripts[k][__index];
                            __obj.Params["IdMessage"] = pIdMessageUsed;

                            __l = _entities[j].Scripts[k];
                            __index = __l.FindIndex(__index + 1, delegate(FF7EventObject pObj) { return (pObj.Params.ContainsKey("IdMessage") && (pObj.Params["IdMessage"] == pIdMessage)); });
                        }
                    }
                }
            }
        }

        private void SetOnlyUsedMessages() 
        {

            // Renumbers referenced messages to 0, 1, 2 and so on in their original order; with
            // only 1 and 3 used, references to 1 become 0 and references to 3 become 1. _dialogues
            // itself is not changed here.
            int idMessageUsed = 0;
            for (int i = 0; i < _dialogues.Length; i++)
            {
                // Ascending order matters: a new id is never above the current i, so an already
                // renumbered reference is never matched again.
                if (IsMessageUsed(i))
                {
                    SetIdMessageUsed(i, idMessageUsed);
                    idMessageUsed++;
                }
            }
        }

        /// <summary>
        /// Rebuilds the call graph. Each GOSUB-type event without a PartyMember parameter adds its
        /// target to its own script's IsCalling. It also adds its own entity, script and event
        /// index to the target script's CalledBy.
        /// </summary>
        private void BuildCalling()
        {
            // Resets
            for (Int32 i = 0; i < Entities.Count; i++)
            {
                for (Int32 j = 0; j < Entities[i].Scripts.Length; j++)
                {
                    Entities[i].Scripts[j].IsCalling.Clear();
                    Entities[i].Scripts[j].CalledBy.Clear();
                }
            }

            for (Int32 i = 0; i < Entities.Count; i++)
            {
                FF7EventList[] scripts = Entities[i].Scripts;
                for (Int32 k = 0; k < scripts.Length; k++)
                {
                    FF7EventList call = scripts[k];
                    for (Int32 j = 0; j < call.Count; j++)
                    {
                        FF7EventObject evt = call[j];

                        if ((evt.EventType == eventFlowTypes.GOSUB) && (!evt.Params.ContainsKey("PartyMember")))
                        {
                            StrCall __call;
                            __call.evt = 0;
                            __call.script = (UInt16)evt.Params["Script"];
                            if (evt.Params.ContainsKey("Entity"))
                            {
                                __call.entity = (UInt16)evt.Params["Entity"];
                            }
                            else
                            {
                                // Without an Entity parameter, the call targets a script of the
                                // same entity.
                                __call.entity = (UInt16)i;
                            }

                            call.IsCalling.Add(__call);

                            StrCall __caller;
                            __caller.entity = (UInt16)i;
                            __caller.script = (UInt16)k;
                            __caller.evt = (UInt16)j;

                            // The Entity and Script values must be valid indexes here, or the
                            // lookup throws.
                            Entities[(Int32)__call.entity].Scripts[__call.script].CalledBy.Add(__caller);
                        }
                    }
                }
            }
        }

        public List<String> GetMessages(Boolean pOnlyUsedMessage)
        {
            if ((!_isExtractedFromFile) && (!_isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before !");
            }

            List<String> __msgs = new List<String>();

            // _usedMessages records which messages went into the returned list, in order;
            // SetMessages depends on it.
            _usedMessages = new Boolean[_dialogues.Length];
            for (Int32 i = 0; i < _dialogues.Length; i++)
            {
                _usedMessages[i] = false;
                String __msg = _dialogues[i];
                // Decoded to editable text; SetMessages encodes it back with EncodeString.
                __msg = _res.DecodeString(__msg);
                // Example: with 5 messages, only 1 and 3 used, and the filter on, two strings are
                // returned and positions 1 and 3 are marked.
                if ((!pOnlyUsedMessage) || (IsMessageUsed(i)))
                {
                    __msgs.Add(__msg);
                    _usedMessages[i] = true;
                }
            }
            WriteLineLog("Loaded " + __msgs.Count + " message(s).");
            return __msgs;
        }

        public List<String> GetMessages()
        {
            return GetMessages(false);
        }

        public List<String> GetMessagesFromDat(String pDatFile)
        {
            // Flow decoding is turned off for this load and stays off afterwards.
            _decodeFlow = false;

            Unload();

            // Set before reading, unlike Load, which sets its flags afterwards; _datFile keeps its
            // previous value.
            _isExtractedFromFile = true;

            LoadInformationsDAT(File.ReadAllBytes(pDatFile));

            return GetMessages();
        }

        public void SetMessages(List<String> pMessages, Boolean pRedimLgn, Boolean pRedimCol)
        {

            if ((!_isExtractedFromFile) && (!_isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before !");
            }

            // pMessages is consumed in order, one entry per marked message, so it must hold at
            // least as many entries as GetMessages returned.
            Int32 idx = 0;
            for (Int32 i = 0; i < _dialogues.Length; i++)
            {
                if (_usedMessages[i])
                {
                    // Unmarked messages keep their current bytes.
                    _dialogues[i] = _res.EncodeString(pMessages[idx]);
                    idx++;
                }
            }
            // The logged count is the size of the list, not the number of messages written.
            WriteLineLog("Saved " + pMessages.Count + " message(s).");
            // Windows are resized only when at least one of the two flags is set.
            UpdateWindows(pRedimLgn, pRedimCol);
        }

        public void SetMessages(List<String> pMessages)
        {
            SetMessages(pMessages, false, false);
        }

        public void UpdateWindows(Boolean pRedimLgn, Boolean pRedimCol)
        {

            if ((!_isExtractedFromFile) && (!_isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before !");
            }

            if ((!pRedimLgn) && (!pRedimCol))	// Redimensionnement : si aucune case dans le formulaire n'est cochée on ne fait rien.
            {
                return;
            }

            // For each MESSAGE or ASK event in every non-empty script, finds or creates the window
            // event it is shown in, then sizes that window with UpdateWindow.
            for (Int32 i = 0; i < _entities.Count; i++)
            {
                for (Int32 j = 0; j < 32; j++)
                {
                    if (_entities[i].Scripts[j].Length != 0)
                    {
                        // Maintenant faut trouver les fenêtres qui doivent être mises à jour
                        FF7EventList __l = _entities[i].Scripts[j];
                        int __index = 0;
                        __index = __l.FindIndex(__index, delegate(FF7EventObject pObj) { return ((pObj.OpCode == eventOpCodes.EVT_MESSAGE) || (pObj.OpCode == eventOpCodes.EVT_ASK)); });
                        while (__index >= 0)
                        {
                            Int32 IdMessage = __index;
                            Int32 IdWindow = -1;

                            FF7EventObject __evtMsg = __l[IdMessage];
                            // close is the first WSPCL in the script with a nonzero Display for
                            // the same window id; the message is processed only when no such event
                            // exists or it comes after the message.
                            Int32 close = _entities[i].Scripts[j].FindIndex(delegate(FF7EventObject pEvt)
                            {
                                if ((pEvt.OpCode == eventOpCodes.EVT_WSPCL) && (pEvt.Params["IdWindow"] == __evtMsg.Params["IdWindow"]) && (pEvt.Params["Display"] != 0))
                                {
                                    return true;
                                }
                                return false;
                            });

                            if ((close < 0) || (close > IdMessage))
                            {
                                Boolean changed = false;
                                Boolean found = false;
                                // Si on arrive ici, on a une fenêtre active au moment où le MESSAGE intervient, alors plusieurs possibilités : soit
                                // le script est à la suite (la plupart des sous-programmes le sont), soit il faut agir sur le script appelant.
                                for (Int32 i2 = IdMessage - 1; (i2 >= 0) && (found == false); i2--)
                                {
                                    // Walks back from the message to the nearest WINDOW or WSIZW
                                    // with the same window id, noting whether another MESSAGE or
                                    // ASK sits in between.
                                    FF7EventObject __evt = __l[i2];
                                    if ((__evt.OpCode == eventOpCodes.EVT_ASK) || (__evt.OpCode == eventOpCodes.EVT_MESSAGE))
                                    {
                                        changed = true;
                                    }
                                    if ((__evt.OpCode == eventOpCodes.EVT_WINDOW) || (__evt.OpCode == eventOpCodes.EVT_WSIZW))
                                    {
                                        if (__evt.Params["IdWindow"] == __evtMsg.Params["IdWindow"])
                                        {
                                            // Met à jour la fenêtre : lors de redimensionnements de lignes nécessaires,
                                            // on ajoute une fenêtre temporaire à la taille non spécifiée.
                                            if (changed)
                                            {
                                                // When another message uses that window in between,
                                                // a WSIZW with the found window's id and position
                                                // and zero size is inserted just before this
                                                // message, and it becomes the window to size.
                                                WriteLineLog(String.Format("Resizing a window for message {0} at Entity {1}, script {2}.", __evtMsg.Params["IdMessage"], i, j));
                                                FF7EventObject __win = new EVT_WSIZW();
                                                __win.Params["IdWindow"] = __evt.Params["IdWindow"];
                                                __win.Params["X"] = __evt.Params["X"];
                                                __win.Params["Y"] = __evt.Params["Y"];
                                                __win.Params["Width"] = 0;
                                                __win.Params["Height"] = 0;
                                                __l.Insert(IdMessage, __win, true);
                                                IdWindow = IdMessage;
                                                // The message moved down one place because of the
                                                // insertion.
                                                IdMessage++;
                                            }
                                            else
                                            {
                                                // With nothing in between, the existing window event
                                                // is sized directly.
                                                IdWindow = i2;
                                            }
                                            found = true;
                                        }
                                    }
                                }

                                if (IdWindow == -1)
                                {
                                    // Callers are searched only when the script itself has no
                                    // window event for this id.
                                    BuildCalling();
                                    foreach (StrCall call in __l.CalledBy) {
                                        FF7EventList __evtListCalled = Entities[call.entity].Scripts[call.script];
                                        changed = false;
                                        found = false;
                                        // Searches the calling script backward from the call
                                        // event; any window created is still inserted into this
                                        // script, just before the message.
                                        for (Int32 i2 = call.evt - 1; (i2 >= 0) && (found == false); i2--)
                                        {
                                            FF7EventObject __evt = __evtListCalled[i2];
                                            if ((__evt.OpCode == eventOpCodes.EVT_ASK) || (__evt.OpCode == eventOpCodes.EVT_MESSAGE))
                                            {
                                                changed = true;
                                            }
                                            if ((__evt.OpCode == eventOpCodes.EVT_WINDOW) || (__evt.OpCode == eventOpCodes.EVT_WSIZW))
                                            {
                                                if (__evt.Params["IdWindow"] == __evtMsg.Params["IdWindow"])
                                                {
                                                    FF7EventObject __win;
                                                    if (changed)
                                                    {
                                                        WriteLineLog(String.Format("Resizing a window for message {0} at Entity {1}, script {2}.", __evtMsg.Params["IdMessage"], i, j));
                                                        __win = new EVT_WSIZW();
                                                        __win.Params["IdWindow"] = __evt.Params["IdWindow"];
                                                        __win.Params["X"] = __evt.Params["X"];
                                                        __win.Params["Y"] = __evt.Params["Y"];
                                                        __win.Params["Width"] = 0;
                                                        __win.Params["Height"] = 0;
                                                        __l.Insert(IdMessage, __win, true);
                                                        IdWindow = IdMessage;
                                                        IdMessage++;
                                                    }
                                                    else
                                                    {
                                                        WriteLineLog(String.Format("Adding a window for message {0} at Entity {1}, script {2}.", __evtMsg.Params["IdMessage"], i, j));
                                                        __win = new EVT_WINDOW();
                                                        __win.Params["IdWindow"] = __evt.Params["IdWindow"];
                                                        __win.Params["X"] = __evt.Params["X"];
                                                        __win.Params["Y"] = __evt.Params["Y"];
                                                        __win.Params["Width"] = 0;
                                                        __win.Params["Height"] = 0;
                                                        __l.Insert(IdMessage, __win, true);
                                                        IdWindow = IdMessage;
                                                        IdMessage++;
                                                    }
                                                    found = true;
                                                }
                                            }
                                        }
                                        if (found) {
                                        	break;
                                        }
                                    }
                                }

                                if (!found)
                                {
                                    // Dernier recours : insertion d'une fenêtre dédiée.
                                    WriteLineLog(String.Format("Adding a new window for message {0} at Entity {1}, script {2}.", __evtMsg.Params["IdMessage"], i, j));
                                    // Inserted before the message with zero size so that
                                    // UpdateWindow sets it.
                                    EVT_WINDOW __window = new EVT_WINDOW();
                                    __window.IdWindow = (Byte)__evtMsg.Params["IdWindow"];
                                    __window.X = 0x0;
                                    __window.Y = 0x0;
                                    __window.Width = 0;
                                    __window.Height = 0;
                                    __l.Insert(IdMessage, __window, true);
                                    IdWindow = IdMessage;
                                    IdMessage++;
                                }

                                // Both indexes are positions after any insertion.
                                UpdateWindow(__l, IdWindow, IdMessage, pRedimLgn, pRedimCol);
                            }

                            // The next search starts after the message, which skips any event
                            // inserted before it.
                            __index = __l.FindIndex(__index = IdMessage + 1, delegate(FF7EventObject pObj) { return ((pObj.OpCode == eventOpCodes.EVT_MESSAGE) || (pObj.OpCode == eventOpCodes.EVT_ASK)); });
                        }

                        _entities[i].Scripts[j] = __l;
                    }
                }
            }
        }

        /// <summary>
        /// Ajuste les valeurs de taille dans le tableau size lorsqu'un passage à la ligne serait constaté.
        /// </summary>
        /// <param name="pNameCode">Le code attribué à un nom de personnage joueur.</param>
        /// <param name="pName">Nom du personage joueur</param>
        public void SetFieldSizeName(dialsCharactersID pNameCode, String pName)
        {
            // Ce cas est très spécial, il permet de s'assurer que le nom choisi pour un personnage rentre dans la fenêtre :
            // ex : Si le champ de nom n'est pas assez grand, il est considéré qu'il y a un passage à la ligne.

            Int32 __size = 0;
            // Each character is encoded and its width summed; widths of 8, 7 and 9 give 24.
            foreach (Char __b in pName)
            {
                __size += _res.SizeTable[_res.EncodeChar(__b)];
            }
            // The name code's SizeTable entry then holds that total, so AnalyzeMessage measures
            // the placeholder at the chosen name's width.
            _res.SizeTable[(UInt16)pNameCode] = __size;
        }

        /// <summary>
        /// Indique à l'utilisateur quelles fenêtres sont trop petites pour les textes qu'elles contiennent.
        /// </summary>
        /// <returns>La liste des erreurs</returns>
        private List<String> IdentifyTooBigWindowsOld()
        {
            // Checks only messages whose directly preceding event is a WINDOW or WSIZW with the
            // same id, and returns warnings instead of logging them.
            if ((!_isExtractedFromFile) && (!_isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before !");
            }

            List<String> __msgs = new List<String>();

            for (Int32 i = 0; i < _entities.Count; i++)
            {
                for (Int32 j = 0; j < 32; j++)
                {
                    if (_entities[i].Scripts[j].Length != 0)
                    {
                        // Maintenant faut trouver les fenêtres qui doivent être mises à jour
                        FF7EventList __l = _entities[i].Scripts[j];
                        int __index = 0;
                        __index = __l.FindIndex(__index, delegate(FF7EventObject pObj) { return ((pObj.OpCode == eventOpCodes.EVT_MESSAGE) || (pObj.OpCode == eventOpCodes.EVT_ASK)); });
                        while (__index >= 0)
                        {
                            FF7EventObject __evt = __l[__index];
                            Int32 close = _entities[i].Scripts[j].FindIndex(delegate(FF7EventObject pEvt)
                            {
                                if ((pEvt.OpCode == eventOpCodes.EVT_WSPCL) && (pEvt.Params["IdWindow"] == __evt.Params["IdWindow"]) && (pEvt.Params["Display"] != 0))
                                {
                                    return true;
                                }
                                return false;
                            });

                            // Unlike UpdateWindows, any displaying WSPCL for the window anywhere
                            // in the script skips the message.
                            if (close < 0)
                            {
                                Int32 idx = __l.IndexOf(__evt) - 1;
                                FF7EventObject __prevEvt = null;
                                if (idx >= 0)
                                {
                                    __prevEvt = __l[idx];
                                }

                                // Si on arrive ici, on a une fenêtre active au moment où le MESSAGE intervient, alors plusieurs possibilités : soit
                                // le script est à la suite (la plupart des sous-programmes le sont), soit il faut agir sur le script appelant.
                                if ((idx >= 0))
                                {
                                    if ((__prevEvt.OpCode == eventOpCodes.EVT_WINDOW) || (__prevEvt.OpCode == eventOpCodes.EVT_WSIZW))
                                    {
                                        if ((Byte)__prevEvt.Params["IdWindow"] == (Byte)__evt.Params["IdWindow"])
                                        {
                                            FF7EventObject __wndEvt = __l[idx];
                                            FF7EventObject __msgEvt = __l[idx + 1];

                                            Int32 lgn, col, debutChoix, finChoix;
                                            AnalyzeMessage(_dialogues[(Byte)__msgEvt.Params["IdMessage"]], out lgn, out col, out debutChoix, out finChoix);

                                            if (lgn * 16 > _myParams.WINDOW_MAX_Y)
                                            {
                                                __msgs.Add(String.Format("{0} : Message 0x{1:X} is too tall ({2} > {3})",
                                                                         _datFile, __msgEvt.Params["IdMessage"],
                                                                         lgn * 16, _myParams.WINDOW_MAX_Y));
                                            }
                                            // Same width and height rules as UpdateWindow.
                                            Int32 max = 11 /*Partie fixe pour définir un cadre : 2 colonnes de chaque côté + 7 de justification */ + col + 5;
                                            if (max > _myParams.WINDOW_MAX_X)
                                            {
                                                __msgs.Add(String.Format("{0} : Message 0x{1:X} is too large ({2} > {3})",
                                                                         _datFile, __msgEvt.Params["IdMessage"],
                                                                         max, _myParams.WINDOW_MAX_X));
                                            }
                                        }
                                    }
                                }
                            }

                            __index = __l.FindIndex(__index = __index + 1, delegate(FF7EventObject pObj) { return ((pObj.OpCode == eventOpCodes.EVT_MESSAGE) || (pObj.OpCode == eventOpCodes.EVT_ASK)); });
                        }
                    }
                }
            }
            return __msgs;
        }

        /// <summary>
        /// Measures each given message with AnalyzeMessage and reports too tall or too wide ones by
        /// their position in the list.
        /// </summary>
        public List<String> IdentifyTooBigWindows(List<String> pMsgs)
        {
            List<String> __msgs = new List<String>();
            Int32 i = 0;
            foreach (String __msg in pMsgs)
            {
                // Empty entries are skipped but still counted, so the reported numbers remain list
                // positions.
                if (__msg.Length > 0)
                {
                    Int32 lgn, col, debutChoix, finChoix;
                    AnalyzeMessage(__msg, out lgn, out col, out debutChoix, out finChoix);

                    if (lgn * 16 > _myParams.WINDOW_MAX_Y)
                    {
                        __msgs.Add(String.Format("{0} : Message {1:D3} is too tall ({2} pixels > {3} MAX)",
                                                 _datFile, i,
                                                 lgn * 16, _myParams.WINDOW_MAX_Y));
                    }
                    Int32 max = 11 /*Partie fixe pour définir un cadre : 2 colonnes de chaque côté + 7 de justification */ + col + 5;
                    if (max > _myParams.WINDOW_MAX_X)
                    {
                        __msgs.Add(String.Format("{0} : Message {1:D3} is too large ({2} pixels > {3} MAX)",
                                                 _datFile, i,
                                                 max, _myParams.WINDOW_MAX_X));
                    }
                }
                i++;
            }
            return __msgs;
        }

        /// <summary>
        /// Returns the index of the entity's first script with Length 0, or -1 when every script is
        /// in use.
        /// </summary>
        private Int32 FirstEmptyScript(Int32 pNoEntity)
        {
            if ((pNoEntity < 0) || (pNoEntity > _entities.Count))
            {
                throw new FF7Exception("Illegal value for Entity!");
            }

            Int32 i = 0;
            foreach (FF7EventList __list in _entities[pNoEntity].Scripts)
            {
                if (__list.Length == 0)
                {
                    return i;
                }
                i++;
            }

            return -1;
        }

        /// <summary>
        /// Splits script bytes into events, then decodes their parameters and, if enabled, their
        /// flow. An empty array gives an empty list.
        /// </summary>
        private FF7EventList GetEvents(Byte[] pData)
		{
            FF7EventList events = new FF7EventList();

		    if (pData.Length == 0)
		    {
		        return events;
		    }

            UInt16 curOffset = 0;
            do
            {
                FF7EventObject evt;
                switch ((eventOpCodes)pData[curOffset])
                {
                    case (eventOpCodes.EVT_SPECIAL):
                        // A special opcode combines with the next byte into a 16-bit code; the
                        // length-prefixed opcode combines with the byte after its length.
                        evt = CreateEvent((eventOpCodes)((pData[curOffset] * 256) + pData[curOffset + 1]));
                        break;
                    case (eventOpCodes.EVT_KAWAI):
                        evt = CreateEvent((eventOpCodes)((pData[curOffset] * 256) + pData[curOffset + 2])); // La taille est spécifiée en deuxième position
                        break;
                    default:
                        evt = CreateEvent((eventOpCodes)pData[curOffset]);
                        break;
                }

                // An exact type name check. CreateEvent's fallback is the base class, which gets
                // its opcode byte and table size here; subclasses keep their own values.
                if (evt.GetType().Name == "FF7EventObject")
                {
                    evt = new FF7EventObject();
                    evt.OpCode = (eventOpCodes)pData[curOffset];
                    evt.Size = GetOpCodeLen(pData, curOffset);
                }

                // A zero size would never advance the offset.
                if (evt.Size == 0)
                {
                    throw new FF7Exception("Size of the event is empty !");
                }

                // A last instruction running past the end stops the loop, and the length check
                // below then throws.
                if (curOffset + evt.Size > pData.Length)
                {
                    break;
                }
                else
                {

                    // Every event is placed and given its bytes, with Vip set, before any
                    // parameter decoding runs.
                    evt.InitializeData(curOffset, pData);
                    evt.Vip = true;

                    curOffset += evt.Size;  // SPECIAL est sur 2 octets et KAWAI a un Nombre fixe d'arguments sur 2 octets
					
                    events.Add(evt);
                }
            } while (curOffset < pData.Length);

		    if (curOffset != pData.Length)
		    {
		        throw new FF7Exception("[getEvents] bug in disassembling !");
		    }

		    // Parameters are decoded only once every event is in the list.
		    for (int i = 0; i < events.Count; i++)
		    {
                events[i].DecodeData();
		        events[i].Vip = false;
		    }

            if (_decodeFlow)
            {
                // Analyse du flux des opcodes.
                for (Int32 i = 0; i < events.Count; i++)
                {
                    // Flow decoding is a third pass over the complete list.
                    events[i].DecodeFlow();
        		}
            }
		    return events;
		}

        /// <summary>
        /// Turns an event list back into bytes: flow first if enabled, then each event's data, then
        /// a second pass for jumps to the end when the total size changed.
        /// </summary>
        private Byte[] SetEvents(FF7EventList pEvents)
        {
            if ((!_isExtractedFromFile) && (!_isExtractedFromIso))
            {
                throw new FF7Exception("You must open a file before!");
            }

            if (pEvents.Length == 0)
            {
                return (new List<Byte>().ToArray());
            }

            if (_decodeFlow)
            {
                for (Int32 i = 0; i < pEvents.Count; i++)
                {
                    pEvents[i].EncodeFlow();
                }
            }

            // Length is compared before and after encoding to detect a change in size.
            UInt32 sz = pEvents.Length;
            for (Int32 i = 0; i < pEvents.Count; i++)
            {
                FF7EventObject __evt = pEvents[i];
                __evt.EncodeData();
            }

            UInt32 sz2 = pEvents.Length;
            if (sz2 != sz)
            {
                // S'il y a des changements dans la taille, faut faire le point sur le Gotofwd et le gotobnd !
                Int32 idx = pEvents.FindIndex(0, delegate(FF7EventObject pObj) { return (pObj.Params.ContainsKey("Jump") && ((FF7EventObjectFlow)pObj).JumpToEnd); });
                // Events with a Jump parameter and JumpToEnd are encoded again so their distances
                // reflect the new sizes. Any event with a Jump parameter must be an
                // FF7EventObjectFlow for the cast.
                while ((idx >= 0) && (idx < sz2))
                {
                    pEvents[idx].EncodeData();
                    idx = pEvents.FindIndex(idx = idx + 1, delegate(FF7EventObject pObj) { return (pObj.Params.ContainsKey("Jump") && ((FF7EventObjectFlow)pObj).JumpToEnd); });
                }
            }


            List<Byte> result = new List<byte>();
            for (Int32 i = 0; i < pEvents.Count; i++)
            {
                FF7EventObject __evt = pEvents[i];
                // The result is every event's Data, in list order.
                result.AddRange(__evt.Data);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Replaces every ScriptData entry with bytes encoded from Scripts; SaveInformationsDAT
        /// calls this before writing the script table.
        /// </summary>
        public void SaveEvents()
        {
            for (Int32 i = 0; i < Entities.Count; i++)
            {
                for (Int32 j = 0; j < Entities[i].Scripts.Length; j++)
                {
                    Entities[i].ScriptData[j] = new List<Byte>();
                    Entities[i].ScriptData[j].AddRange(SetEvents(Entities[i].Scripts[j]));
                }
            }
        }

        /// <summary>
        /// Rebuilds every Scripts entry from ScriptData with GetEvents, replacing any edited lists.
        /// </summary>
        public void LoadEvents()
        {
            for (Int32 i = 0; i < Entities.Count; i++)
            {
                for (Int32 j = 0; j < Entities[i].Scripts.Length; j++)
                {
                    Entities[i].Scripts[j] = GetEvents(Entities[i].ScriptData[j].ToArray());
                }
            }
        }
        public FF7EventObject CreateEvent (eventOpCodes pOpCode)
        {
            // Maps a full opcode, including 16-bit special codes, to its event class. Any other
            // value gives a base FF7EventObject, which GetEvents recognises and sizes from the
            // table.
            switch (pOpCode)
            {
                case (eventOpCodes.EVT_RET):
                    return new EVT_RET();
                case (eventOpCodes.EVT_REQ):
                    return new EVT_REQ();
                case (eventOpCodes.EVT_REQSW):
                    return new EVT_REQSW();
                case (eventOpCodes.EVT_REQEW):
                    return new EVT_REQEW();
                case (eventOpCodes.EVT_PREQ):
                    return new EVT_PREQ();
                case (eventOpCodes.EVT_PRQSW):
                    return new EVT_PRQSW();
                case (eventOpCodes.EVT_PRQEW):
                    return new EVT_PRQEW();
                case (eventOpCodes.EVT_RETTO):
                    return new EVT_RETTO();
                case (eventOpCodes.EVT_JMPF):
                    return new EVT_JMPF();
                case (eventOpCodes.EVT_JMPFL):
                    return new EVT_JMPFL();
                case (eventOpCodes.EVT_JMPB):
                    return new EVT_JMPB();
                case (eventOpCodes.EVT_JMPBL):
                    return new EVT_JMPBL();
                case (eventOpCodes.EVT_IFUB):
                    return new EVT_IFUB();
                case (eventOpCodes.EVT_IFUBL):
                    return new EVT_IFUBL();
                case (eventOpCodes.EVT_IFSW):
                    return new EVT_IFSW();
                case (eventOpCodes.EVT_IFSWL):
                    return new EVT_IFSWL();
                case (eventOpCodes.EVT_IFUW):
                    return new EVT_IFUW();
                case (eventOpCodes.EVT_IFUWL):
                    return new EVT_IFUWL();
                case (eventOpCodes.EVT_WAIT):
                    return new EVT_WAIT();
                case (eventOpCodes.EVT_IFKEY):
                    return new EVT_IFKEY();
                case (eventOpCodes.EVT_IFKEYON):
                    return new EVT_IFKEYON();
                case (eventOpCodes.EVT_IFKEYOFF):
                    return new EVT_IFKEYOFF();
                case (eventOpCodes.EVT_NOP):
                    return new EVT_NOP();
                case (eventOpCodes.EVT_DSKCG):
                    return new EVT_DSKCG();
                case (eventOpCodes.EVT_SPECIAL_ARROW):
                    return new EVT_SPECIAL_ARROW();
                case (eventOpCodes.EVT_SPECIAL_SMSPD):
                    return new EVT_SPECIAL_SMSPD();
                case (eventOpCodes.EVT_SPECIAL_FLMAT):
                    return new EVT_SPECIAL_FLMAT();
                case (eventOpCodes.EVT_SPECIAL_FLITM):
                    return new EVT_SPECIAL_FLITM();
                case (eventOpCodes.EVT_SPECIAL_BTLCK):
                    return new EVT_SPECIAL_BTLCK();
                case (eventOpCodes.EVT_SPECIAL_MVLCK):
                    return new EVT_SPECIAL_MVLCK();
                case (eventOpCodes.EVT_SPECIAL_CLITM):
                    return new EVT_SPECIAL_CLITM();
                case (eventOpCodes.EVT_MINIGAME):
                    return new EVT_MINIGAME();
                case (eventOpCodes.EVT_BTMD2):
                    return new EVT_BTMD2();
                case (eventOpCodes.EVT_BTRLD):
                    return new EVT_BTRLD();
                case (eventOpCodes.EVT_BTLTB):
                    return new EVT_BTLTB();
                case (eventOpCodes.EVT_MAPJUMP):
                    return new EVT_MAPJUMP();
                case (eventOpCodes.EVT_LSTMP):
                    return new EVT_LSTMP();
                case (eventOpCodes.EVT_BATTLE):
                    return new EVT_BATTLE();
                case (eventOpCodes.EVT_BTLON):
                    return new EVT_BTLON();
                case (eventOpCodes.EVT_LINE):
                    return new EVT_LINE();
                case (eventOpCodes.EVT_MPJPO):
                    return new EVT_MPJPO();
                case (eventOpCodes.EVT_GAMEOVER):
                    return new EVT_GAMEOVER();
                case (eventOpCodes.EVT_PLUSi):
                    return new EVT_PLUSi();
                case (eventOpCodes.EVT_PLUS2i):
                    return new EVT_PLUS2i();
                case (eventOpCodes.EVT_MINUSi):
                    return new EVT_MINUSi();
                case (eventOpCodes.EVT_MINUS2i):
                    return new EVT_MINUS2i();
                case (eventOpCodes.EVT_INCi):
                    return new EVT_INCi();
                case (eventOpCodes.EVT_INC2i):
                    return new EVT_INC2i();
                case (eventOpCodes.EVT_DECi):
                    return new EVT_DECi();
                case (eventOpCodes.EVT_DEC2i):
                    return new EVT_DEC2i();
                case (eventOpCodes.EVT_RDMSD):
                    return new EVT_RDMSD();
                case (eventOpCodes.EVT_SETBYTE):
                    return new EVT_SETBYTE();
                case (eventOpCodes.EVT_SETWORD):
                    return new EVT_SETWORD();
                case (eventOpCodes.EVT_BITON):
                    return new EVT_BITON();
                case (eventOpCodes.EVT_BITOFF):
                    return new EVT_BITOFF();
                case (eventOpCodes.EVT_BITXOR):
                    return new EVT_BITXOR();
                case (eventOpCodes.EVT_PLUS):
                    return new EVT_PLUS();
                case (eventOpCodes.EVT_PLUS2):
                    return new EVT_PLUS2();
                case (eventOpCodes.EVT_MINUS):
                    return new EVT_MINUS();
                case (eventOpCodes.EVT_MINUS2):
                    return new EVT_MINUS2();
                case (eventOpCodes.EVT_MUL):
                    return new EVT_MUL();
                case (eventOpCodes.EVT_MUL2):
                    return new EVT_MUL2();
                case (eventOpCodes.EVT_DIV):
                    return new EVT_DIV();
                case (eventOpCodes.EVT_DIV2):
                    return new EVT_DIV2();
                case (eventOpCodes.EVT_MOD):
                    return new EVT_MOD();
                case (eventOpCodes.EVT_MOD2):
                    return new EVT_MOD2();
                case (eventOpCodes.EVT_AND):
                    return new EVT_AND();
                case (eventOpCodes.EVT_AND2):
                    return new EVT_AND2();
                case (eventOpCodes.EVT_OR):
                    return new EVT_OR();
                case (eventOpCodes.EVT_OR2):
                    return new EVT_OR2();
                case (eventOpCodes.EVT_XOR):
                    return new EVT_XOR();
                case (eventOpCodes.EVT_XOR2):
                    return new EVT_XOR2();
                case (eventOpCodes.EVT_INC):
                    return new EVT_INC();
                case (eventOpCodes.EVT_INC2):
                    return new EVT_INC2();
                case (eventOpCodes.EVT_DEC):
                    return new EVT_DEC();
                case (eventOpCodes.EVT_DEC2):
                    return new EVT_DEC2();
                case (eventOpCodes.EVT_RANDOM):
                    return new EVT_RANDOM();
                case (eventOpCodes.EVT_LBYTE):
                    return new EVT_LBYTE();
                case (eventOpCodes.EVT_HBYTE):
                    return new EVT_HBYTE();
                case (eventOpCodes.EVT_2BYTE):
                    return new EVT_2BYTE();
                case (eventOpCodes.EVT_TUTOR):
                    return new EVT_TUTOR();
                case (eventOpCodes.EVT_WCLS):
                    return new EVT_WCLS();
                case (eventOpCodes.EVT_WSIZW):
                    return new EVT_WSIZW();
                case (eventOpCodes.EVT_WSPCL):
                    return new EVT_WSPCL();
                case (eventOpCodes.EVT_WNUMB):
                    return new EVT_WNUMB();
                case (eventOpCodes.EVT_STTIM):
                    return new EVT_STTIM();
                case (eventOpCodes.EVT_MESSAGE):
                    return new EVT_MESSAGE();
                case (eventOpCodes.EVT_MPARA):
                    return new EVT_MPARA();
                case (eventOpCodes.EVT_MPRA2):
                    return new EVT_MPRA2();
                case (eventOpCodes.EVT_MPNAM):
                    return new EVT_MPNAM();
                case (eventOpCodes.EVT_ASK):
                    return new EVT_ASK();
                case (eventOpCodes.EVT_MENU):
                    return new EVT_MENU();
                case (eventOpCodes.EVT_MENU2):
                    return new EVT_MENU2();
                case (eventOpCodes.EVT_WINDOW):
                    return new EVT_WINDOW();
                case (eventOpCodes.EVT_WMOVE):
                    return new EVT_WMOVE();
                case (eventOpCodes.EVT_WMODE):
                    return new EVT_WMODE();
                case (eventOpCodes.EVT_WREST):
                    return new EVT_WREST();
                case (eventOpCodes.EVT_WCLSE):
                    return new EVT_WCLSE();
                case (eventOpCodes.EVT_WROW):
                    return new EVT_WROW();
                case (eventOpCodes.EVT_GWCOL):
                    return new EVT_GWCOL();
                case (eventOpCodes.EVT_SWCOL):
                    return new EVT_SWCOL();
                case (eventOpCodes.EVT_SPTYE):
                    return new EVT_SPTYE();
                case (eventOpCodes.EVT_GPTYE):
                    return new EVT_GPTYE();
                case (eventOpCodes.EVT_GOLDu):
                    return new EVT_GOLDu();
                case (eventOpCodes.EVT_GOLDd):
                    return new EVT_GOLDd();
                case (eventOpCodes.EVT_CHGLD):
                    return new EVT_CHGLD();
                case (eventOpCodes.EVT_MHMMX):
                    return new EVT_MHMMX();
                case (eventOpCodes.EVT_HMPMAX3):
                    return new EVT_HMPMAX3();
                case (eventOpCodes.EVT_MPu):
                    return new EVT_MPu();
                case (eventOpCodes.EVT_MPd):
                    return new EVT_MPd();
                case (eventOpCodes.EVT_HPu):
                    return new EVT_HPu();
                case (eventOpCodes.EVT_HPd):
                    return new EVT_HPd();
                case (eventOpCodes.EVT_STITM):
                    return new EVT_STITM();
                case (eventOpCodes.EVT_DLITM):
                    return new EVT_DLITM();
                case (eventOpCodes.EVT_CKITM):
                    return new EVT_CKITM();
                case (eventOpCodes.EVT_SMTRA):
                    return new EVT_SMTRA();
                case (eventOpCodes.EVT_DMTRA):
                    return new EVT_DMTRA();
                case (eventOpCodes.EVT_GETPC):
                    return new EVT_GETPC();
                case (eventOpCodes.EVT_PRTYP):
                    return new EVT_PRTYP();
                case (eventOpCodes.EVT_PRTYM):
                    return new EVT_PRTYM();
                case (eventOpCodes.EVT_PRTYE):
                    return new EVT_PRTYE();
                case (eventOpCodes.EVT_IFPRTYQ):
                    return new EVT_IFPRTYQ();
                case (eventOpCodes.EVT_IFMEMBQ):
                    return new EVT_IFMEMBQ();
                case (eventOpCodes.EVT_MMBud):
                    return new EVT_MMBud();
                case (eventOpCodes.EVT_MMBLK):
                    return new EVT_MMBLK();
                case (eventOpCodes.EVT_MMBUK):
                    return new EVT_MMBUK();
                case (eventOpCodes.EVT_JOIN):
                    return new EVT_JOIN();
                case (eventOpCodes.EVT_SPLIT):
                    return new EVT_SPLIT();
                case (eventOpCodes.EVT_BLINK):
                    return new EVT_BLINK();
                case (eventOpCodes.EVT_KAWAI_TRNSP):
                    return new EVT_KAWAI_TRNSP();
                case (eventOpCodes.EVT_KAWIW):
                    return new EVT_KAWIW();
                case (eventOpCodes.EVT_PMOVA):
                    return new EVT_PMOVA();
                case (eventOpCodes.EVT_SLIP):
                    return new EVT_SLIP();
                case (eventOpCodes.EVT_UC):
                    return new EVT_UC();
                case (eventOpCodes.EVT_PDIRA):
                    return new EVT_PDIRA();
                case (eventOpCodes.EVT_PTURA):
                    return new EVT_PTURA();
                case (eventOpCodes.EVT_IDLCK):
                    return new EVT_IDLCK();
                case (eventOpCodes.EVT_PGTDR):
                    return new EVT_PGTDR();
                case (eventOpCodes.EVT_PXYZI):
                    return new EVT_PXYZI();
                case (eventOpCodes.EVT_TLKON):
                    return new EVT_TLKON();
                case (eventOpCodes.EVT_PC):
                    return new EVT_PC();
                case (eventOpCodes.EVT_CHAR):
                    return new EVT_CHAR();
                case (eventOpCodes.EVT_DFANM):
                    return new EVT_DFANM();
                case (eventOpCodes.EVT_XYZI):
                    return new EVT_XYZI();
                case (eventOpCodes.EVT_SOLID):
                    return new EVT_SOLID();
                case (eventOpCodes.EVT_DIR):
                    return new EVT_DIR();
                case (eventOpCodes.EVT_CC):
                    return new EVT_CC();
                case (eventOpCodes.EVT_VISI):
                    return new EVT_VISI();
                case (eventOpCodes.EVT_MSPED):
                    return new EVT_MSPED();
                case (eventOpCodes.EVT_MOVE):
                    return new EVT_MOVE();
                case (eventOpCodes.EVT_GETAI):
                    return new EVT_GETAI();
                case (eventOpCodes.EVT_ANIME1):
                    return new EVT_ANIME1();
                case (eventOpCodes.EVT_ANIMi1):
                    return new EVT_ANIMi1();
                case (eventOpCodes.EVT_ANIME2):
                    return new EVT_ANIME2();
                case (eventOpCodes.EVT_ANIMi2):
                    return new EVT_ANIMi2();
                case (eventOpCodes.EVT_CANIM1):
                    return new EVT_CANIM1();
                case (eventOpCodes.EVT_CANMi1):
                    return new EVT_CANMi1();
                case (eventOpCodes.EVT_CANIM2):
                    return new EVT_CANIM2();
                case (eventOpCodes.EVT_CANMi2):
                    return new EVT_CANMi2();
                case (eventOpCodes.EVT_TURNGEN):
                    return new EVT_TURNGEN();
                case (eventOpCodes.EVT_ASPED):
                    return new EVT_ASPED();
                case (eventOpCodes.EVT_OFST):
                    return new EVT_OFST();
                case (eventOpCodes.EVT_OFSTW):
                    return new EVT_OFSTW();
                case (eventOpCodes.EVT_SCR2D):
                    return new EVT_SCR2D();
                case (eventOpCodes.EVT_SCR2DC):
                    return new EVT_SCR2DC();
                case (eventOpCodes.EVT_FADE):
                    return new EVT_FADE();
                case (eventOpCodes.EVT_MUSIC):
                    return new EVT_MUSIC();
                case (eventOpCodes.EVT_PMVIE):
                    return new EVT_PMVIE();
                case (eventOpCodes.EVT_MOVIE):
                    return new EVT_MOVIE();
                case (eventOpCodes.EVT_SOUND):
                    return new EVT_SOUND();
                case (eventOpCodes.EVT_MVIEF):
                    return new EVT_MVIEF();
                case (eventOpCodes.EVT_MULCK):
                    return new EVT_MULCK();
                case (eventOpCodes.EVT_SCRCC):
                    return new EVT_SCRCC();
                case (eventOpCodes.EVT_BGCLR):
                    return new EVT_BGCLR();
                case (eventOpCodes.EVT_BGON):
                    return new EVT_BGON();
                case (eventOpCodes.EVT_BGOFF):
                    return new EVT_BGOFF();
                default:
                    // The base object gets no opcode or size here; GetEvents and CopyEvent fill
                    // them in.
                    return new FF7EventObject();
            }
        }

        public FF7EventObject CopyEvent(FF7EventObject pEvent)
        {
            // Creates an event of the same class, then takes the opcode, size, Params, EventType
            // and Data from the source by assignment.
            FF7EventObject evt = CreateEvent(pEvent.OpCode);
            // An event without its own class gets its opcode and size from the source.
            evt.OpCode = pEvent.OpCode;
            evt.Size = pEvent.Size;
            evt.Params = pEvent.Params;
            evt.EventType = pEvent.EventType;
            evt.Data = pEvent.Data;
            return evt;
        }
    }
}
