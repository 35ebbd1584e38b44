using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;

namespace Evlano.Tests
{
    /// <summary>
    /// A sparse raw disc image (2352-byte sectors, data at +24) with one directory sector at byte
    /// 0x160000 holding records for the given files and YAMADA.BIN, and YAMADA.BIN's index of
    /// (sector, size) entries for them, as FF7UpdateManager reads them.
    /// </summary>
    internal static class MadeDisc
    {
        public const int SectorSize = 2352;
        public const int DirSector = 613;        // 0x160000 lies in its header
        public const uint YamadaSector = 620;

        public static void Write(string pPath, string[] pNames, byte[][] pFiles)
        {
            using (FileStream fs = new FileStream(pPath, FileMode.Create))
            {
                uint sector = YamadaSector + 1;
                byte[] yamada = new byte[8 * pNames.Length];
                MemoryStream dir = new MemoryStream();
                WriteRecord(dir, "\0", 0, 0);
                WriteRecord(dir, "\u0001", 0, 0);
                for (int i = 0; i < pNames.Length; i++)
                {
                    WriteRecord(dir, pNames[i] + ";1", sector, pFiles[i].Length);
                    BitConverter.GetBytes(sector).CopyTo(yamada, i * 8);
                    BitConverter.GetBytes(pFiles[i].Length).CopyTo(yamada, i * 8 + 4);
                    WriteData(fs, sector, pFiles[i]);
                    sector += 4;
                }
                WriteRecord(dir, "YAMADA.BIN;1", YamadaSector, yamada.Length);
                WriteData(fs, DirSector, dir.ToArray());
                WriteData(fs, YamadaSector, yamada);
                fs.SetLength((sector + 2) * SectorSize);
            }
        }

        private static void WriteRecord(MemoryStream pDir, string pName, uint pSector, int pSize)
        {
            byte[] rec = new byte[(33 + pName.Length + 1) / 2 * 2 + 14];
            rec[0] = (byte)rec.Length;
            BitConverter.GetBytes(pSector).CopyTo(rec, 2);
            BitConverter.GetBytes(pSize).CopyTo(rec, 10);
            rec[24] = 0x24;                     // the two bytes FindFile checks (END_FILE)
            rec[25] = 0x01;
            rec[32] = (byte)pName.Length;
            Encoding.ASCII.GetBytes(pName).CopyTo(rec, 33);
            pDir.Write(rec, 0, rec.Length);
        }

        /// <summary>Writes the data bytes of the sectors from pSector on.</summary>
        public static void WriteData(FileStream pFs, uint pSector, byte[] pData)
        {
            for (int i = 0; i < pData.Length; i += 2048)
            {
                pFs.Seek((pSector + i / 2048) * (long)SectorSize + 24, SeekOrigin.Begin);
                pFs.Write(pData, i, Math.Min(2048, pData.Length - i));
            }
        }

        /// <summary>
        /// A kernel.bin/window.bin: per section a 6-byte header (gzip size, size, number), its
        /// gzip data; two zero bytes at the end.
        /// </summary>
        public static byte[] GzipSections(byte[][] pSections, int[] pNumbers)
        {
            MemoryStream ms = new MemoryStream();
            for (int i = 0; i < pSections.Length; i++)
            {
                MemoryStream gz = new MemoryStream();
                using (GZipOutputStream output = new GZipOutputStream(gz))
                    output.Write(pSections[i], 0, pSections[i].Length);
                byte[] packed = gz.ToArray();
                ms.Write(BitConverter.GetBytes((ushort)packed.Length), 0, 2);
                ms.Write(BitConverter.GetBytes((ushort)pSections[i].Length), 0, 2);
                ms.Write(BitConverter.GetBytes((ushort)pNumbers[i]), 0, 2);
                ms.Write(packed, 0, packed.Length);
            }
            ms.WriteByte(0);
            ms.WriteByte(0);
            return ms.ToArray();
        }

        /// <summary>Sector and size in the directory record of a file.</summary>
        public static uint[] Record(string pPath, string pName)
        {
            byte[] dir = Read(pPath, DirSector, 2048);
            int name = Encoding.ASCII.GetString(dir).IndexOf(pName + ";");
            return new uint[] { BitConverter.ToUInt32(dir, name - 31), BitConverter.ToUInt32(dir, name - 23) };
        }

        /// <summary>The (sector, size) entry of YAMADA.BIN at a given index.</summary>
        public static uint[] YamadaEntry(string pPath, int pIndex)
        {
            byte[] yamada = Read(pPath, YamadaSector, 64);
            return new uint[] { BitConverter.ToUInt32(yamada, pIndex * 8), BitConverter.ToUInt32(yamada, pIndex * 8 + 4) };
        }

        /// <summary>The data bytes of the sectors.</summary>
        public static byte[] Read(string pPath, uint pSector, int pSize)
        {
            byte[] data = new byte[pSize];
            using (FileStream fs = new FileStream(pPath, FileMode.Open, FileAccess.Read))
            {
                for (int i = 0; i < pSize; i += 2048)
                {
                    fs.Seek((pSector + i / 2048) * (long)SectorSize + 24, SeekOrigin.Begin);
                    fs.Read(data, i, Math.Min(2048, pSize - i));
                }
            }
            return data;
        }
    }
}
