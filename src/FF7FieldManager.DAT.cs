/*
 * Decompresses a field file and splits its script section into entity names, per-entity scripts,
 * messages, data areas and model records, then loads the background tile map. Addresses inside the
 * section are relative to byte 28, where the seven-word PSX header ends. Each part's position
 * depends on counts or offsets read before it, so the steps must stay in this order. Parsing
 * errors surface as FF7Exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace soldier
{
    public partial class FF7FieldManager
    {
        /// <summary>
        /// Reads a compressed field file, the inverse of SaveInformationsDAT.
        /// </summary>
        /// <param name="pBuffer">Fichier DAT compressé</param>
        private void LoadInformationsDAT(Byte[] pBuffer)
        {
            // Decompression runs before the try, so its own exceptions reach the caller unwrapped.
            _datFileDec = Decompress(pBuffer).ToArray();

            try
            {
                Byte[] dec = _datFileDec;

                // En-tête : les 7 adresses PSX
                _decHeader = new Byte[28];
                Array.Copy(dec, 0, _decHeader, 0, 28);
                _adressPSX = new UInt32[7];
                for (Int32 i = 0; i < 7; i++)
                {
                    _adressPSX[i] = BitConverter.ToUInt32(dec, i * 4);
                }

                // En-tête de la section des scripts
                _nbrUnkNames = dec[28];
                _unk = dec[29];
                Int32 nbEntities = dec[30];
                Int32 nbModels = dec[31];
                _adrTable = BitConverter.ToUInt16(dec, 32);
                _nbrDataArea = dec[34];
                _unk3 = new Byte[9];
                Array.Copy(dec, 35, _unk3, 0, 9);
                // Bytes 28 to 43 are the fixed script header; the name tables follow right after
                // it.
                Int32 curOffset = 44;

                _unkNames = new String[_nbrUnkNames];
                for (Int32 i = 0; i < _nbrUnkNames; i++)
                {
                    // Each name fills 8 bytes and ends at its first zero byte, or after all 8.
                    _unkNames[i] = ReadName(dec, curOffset);
                    curOffset += 8;
                }

                _entities.Clear();
                for (Int32 i = 0; i < nbEntities; i++)
                {
                    FF7Entity entity = new FF7Entity();
                    entity.Name = ReadName(dec, curOffset);
                    _entities.Add(entity);
                    curOffset += 8;
                }

                // At least one slot is kept so a field with no listed data area still gets one,
                // filled in after the messages are read.
                _adrDataAreas = new UInt32[Math.Max((Int32)_nbrDataArea, 1)];
                for (Int32 i = 0; i < _nbrDataArea; i++)
                {
                    _adrDataAreas[i] = BitConverter.ToUInt32(dec, curOffset);
                    curOffset += 4;
                }

                // Scripts : 32 offsets par entité, relatifs à 28. Un script vide reprend l'offset du précédent.
                Int32 tableStart = 28 + _adrTable;
                UInt16[] offsets = new UInt16[nbEntities * 32];
                for (Int32 i = 0; i < offsets.Length; i++)
                {
                    offsets[i] = BitConverter.ToUInt16(dec, curOffset + i * 2);
                }
                for (Int32 i = 0; i < offsets.Length; i++)
                {
                    Int32 start = offsets[i] + 28;
                    Int32 end = start;
                    // Only the first script of a run of equal offsets gets bytes; it ends at the
                    // next different offset or, for the last run, at the message table. E.g.
                    // offsets 0x100, 0x100, 0x120 give script 0 the 0x20 bytes from 0x128 to 0x148
                    // and script 1 none.
                    if (i == 0 || offsets[i] != offsets[i - 1])
                    {
                        end = tableStart;
                        for (Int32 k = i + 1; k < offsets.Length; k++)
                        {
                            if (offsets[k] != offsets[i])
                            {
                                end = offsets[k] + 28;
                                break;
                            }
                        }
                    }
                    // Offsets must not go backwards and must stay before the message table, or the
                    // copy would read message bytes or run out of range.
                    if (start > end || end > tableStart)
                    {
                        throw new FF7Exception(eErrorCodes.ILLEGAL_SIZE, "Wrong script offset in the field file!");
                    }

                    Byte[] script = new Byte[end - start];
                    Array.Copy(dec, start, script, 0, script.Length);
                    // Script i belongs to entity i / 32, slot i % 32; the raw bytes are kept
                    // beside the decoded events.
                    FF7Entity entity = _entities[i / 32];
                    entity.ScriptData[i % 32] = new List<Byte>(script);
                    entity.Scripts[i % 32] = GetEvents(script);
                }

                // Messages : nombre, offsets relatifs à la table, chaque message jusqu'à son octet de fin compris
                Int32 nbMessages = BitConverter.ToUInt16(dec, tableStart);
                _adrDialogues = new UInt16[nbMessages];
                _dialogues = new String[nbMessages];
                Int32 msgEnd = tableStart + 2 + nbMessages * 2;
                for (Int32 i = 0; i < nbMessages; i++)
                {
                    _adrDialogues[i] = BitConverter.ToUInt16(dec, tableStart + 2 + i * 2);
                    StringBuilder msg = new StringBuilder();
                    Int32 pos = tableStart + _adrDialogues[i];
                    Byte b;
                    do
                    {
                        b = dec[pos++];
                        msg.Append((Char)b);
                    } while (b != _myParams.END_TEXT);
                    _dialogues[i] = msg.ToString();
                    // msgEnd ends just past the farthest message's end byte, the earliest point
                    // where a data area may start.
                    msgEnd = Math.Max(msgEnd, pos);
                }

                // Bloc des modèles à la fin du fichier, puis les data areas jusqu'à lui
                Int32 modelStart = dec.Length - 4 - nbModels * 8;
                if (_nbrDataArea == 0)
                {
                    // With no listed data area, a single area is taken from the end of the
                    // messages up to the model block.
                    _adrDataAreas[0] = (UInt32)(msgEnd - 28);
                }
                _dataAreas = new StrDataArea[_adrDataAreas.Length];
                for (Int32 i = 0; i < _adrDataAreas.Length; i++)
                {
                    Int32 start = (Int32)_adrDataAreas[i] + 28;
                    // E.g. addresses 0x400 and 0x480 make the first area the 0x80 bytes from 0x41C
                    // to 0x49C.
                    Int32 end = (i + 1 < _adrDataAreas.Length) ? (Int32)_adrDataAreas[i + 1] + 28 : modelStart;
                    if (start < msgEnd || start > end)
                    {
                        throw new FF7Exception(eErrorCodes.ILLEGAL_SIZE, "Wrong data area offset in the field file!");
                    }
                    _dataAreas[i].size = (UInt32)(end - start);
                    _dataAreas[i].data = new Byte[end - start];
                    Array.Copy(dec, start, _dataAreas[i].data, 0, end - start);
                }

                for (Int32 i = 0; i < nbModels; i++)
                {
                    Int32 rec = modelStart + 4 + i * 8;
                    StrModelInfos infos = new StrModelInfos();
                    infos.palette = dec[rec];
                    infos.num_bones = dec[rec + 1];
                    infos.num_parts = dec[rec + 2];
                    infos.num_anims = dec[rec + 3];
                    // Record bytes 4 and 6 are kept together; bytes 5 and 7 go to their own
                    // fields.
                    infos.unk = new Byte[] { dec[rec + 4], dec[rec + 6] };
                    infos.m_model_visible = dec[rec + 5];
                    infos.m_char_id = dec[rec + 7];
                    // A negative index means no entity takes this model, and the record is
                    // dropped.
                    Int32 entity = GetAssociatedEntity(i);
                    if (entity >= 0)
                    {
                        _entities[entity].ModelInfos = infos;
                    }
                }

                // Runs last since it reads the PSX addresses filled above.
                LoadTileMap(dec);
            }
            catch (FF7Exception)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Anything other than an FF7Exception, such as reading past the array end, becomes
                // ILLEGAL_SIZE carrying its message; FF7Exceptions pass unchanged.
                throw new FF7Exception(eErrorCodes.ILLEGAL_SIZE, "Not a field file or a truncated one! (" + ex.Message + ")");
            }

            WriteLineLog(String.Format("Loaded {0} entities and {1} messages.", _entities.Count, _dialogues.Length));
        }

        private static String ReadName(Byte[] pData, Int32 pOffset)
        {
            StringBuilder name = new StringBuilder();
            for (Int32 i = 0; i < 8 && pData[pOffset + i] != 0; i++)
            {
                name.Append((Char)pData[pOffset + i]);
            }
            return name.ToString();
        }
    }
}
