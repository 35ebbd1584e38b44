using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace Evlano.Tests
{
    /// <summary>
    /// A sparse disc image of raw 2352-byte sectors as FF7UpdateManager reads it: directory
    /// records at START_FAT, the files from sector 52000 on, FIELD.BIN at sector 51800 (8-byte
    /// header, then gzip data whose index at 0x39D88 lists every file) and the second table at
    /// 0x4F694. The image ends at END_FAT.
    /// </summary>
    internal static class MadeIso
    {
        public const int SectorSize = 2352;
        public const long StartFat = 121598400;
        public const long EndFat = 129291792;
        public const uint FieldBinSector = 51800;
        public const int IndexOffset = 0x39D88;
        public const uint FirstSector = 52000;

        /// <summary>Writes the image; the files are given as name, bytes, name, bytes...</summary>
        public static string Make(string pPath, params object[] pFiles)
        {
            int count = pFiles.Length / 2;
            byte[] index = new byte[IndexOffset + count * 8 + 8];
            using (FileStream fs = new FileStream(pPath, FileMode.Create))
            {
                fs.SetLength(EndFat);
                for (int k = 0; k < count; k++)
                {
                    byte[] data = (byte[])pFiles[2 * k + 1];
                    uint sector = FirstSector + (uint)k * 16;
                    WriteRecord(fs, k + 1, (string)pFiles[2 * k], sector, (uint)data.Length);
                    MadeDisc.WriteData(fs, sector, data);
                    Array.Copy(BitConverter.GetBytes(sector), 0, index, IndexOffset + k * 8, 4);
                    Array.Copy(BitConverter.GetBytes(data.Length), 0, index, IndexOffset + k * 8 + 4, 4);
                }

                MemoryStream bin = new MemoryStream();
                bin.Write(BitConverter.GetBytes(index.Length), 0, 4);
                bin.Write(new byte[4], 0, 4);
                using (GZipStream gz = new GZipStream(bin, CompressionMode.Compress, true))
                    gz.Write(index, 0, index.Length);
                byte[] fieldBin = bin.ToArray();
                WriteRecord(fs, 0, "FIELD.BIN", FieldBinSector, (uint)fieldBin.Length);
                MadeDisc.WriteData(fs, FieldBinSector, fieldBin);

                fs.Seek(0x4F694, SeekOrigin.Begin);
                fs.Write(BitConverter.GetBytes(FieldBinSector), 0, 4);
                fs.Write(BitConverter.GetBytes(fieldBin.Length), 0, 4);
            }
            return pPath;
        }

        private static void WriteRecord(FileStream pFs, int pSlot, string pName, uint pSector, uint pSize)
        {
            byte[] rec = new byte[64];
            rec[0] = (byte)(33 + pName.Length + 2);
            Array.Copy(BitConverter.GetBytes(pSector), 0, rec, 2, 4);
            Array.Copy(BitConverter.GetBytes(pSize), 0, rec, 10, 4);
            rec[24] = 0x24;
            rec[25] = 0x01;
            rec[32] = (byte)(pName.Length + 2);
            for (int i = 0; i < pName.Length; i++) rec[33 + i] = (byte)pName[i];
            rec[33 + pName.Length] = (byte)';';
            rec[34 + pName.Length] = (byte)'1';
            pFs.Seek(StartFat + 24 + pSlot * 64, SeekOrigin.Begin);
            pFs.Write(rec, 0, rec.Length);
        }

        /// <summary>Sector and size in the directory record of the file.</summary>
        public static uint[] Record(string pIso, string pName)
        {
            byte[] area = new byte[2048];
            using (FileStream fs = new FileStream(pIso, FileMode.Open, FileAccess.Read))
            {
                fs.Seek(StartFat + 24, SeekOrigin.Begin);
                fs.Read(area, 0, area.Length);
            }
            for (int rec = 0; rec < area.Length; rec += 64)
            {
                string name = "";
                for (int i = 0; i < area[rec + 32] - 2 && rec + 33 + i < area.Length; i++) name += (char)area[rec + 33 + i];
                if (name == pName)
                    return new[] { BitConverter.ToUInt32(area, rec + 2), BitConverter.ToUInt32(area, rec + 10) };
            }
            throw new InvalidOperationException(pName + " has no record");
        }

        /// <summary>FIELD.BIN's index entry k (sector, size), read as the directory record gives it.</summary>
        public static uint[] IndexEntry(string pIso, int pK)
        {
            uint[] rec = Record(pIso, "FIELD.BIN");
            byte[] bin = MadeDisc.Read(pIso, rec[0], (int)rec[1]);
            byte[] index = new byte[BitConverter.ToInt32(bin, 0)];
            using (GZipStream gz = new GZipStream(new MemoryStream(bin, 8, bin.Length - 8), CompressionMode.Decompress))
            {
                int got = 0, n;
                while (got < index.Length && (n = gz.Read(index, got, index.Length - got)) > 0) got += n;
            }
            // gzip ends with the length of its data: the recorded size must reach it
            Assert.Equal(index.Length, BitConverter.ToInt32(bin, bin.Length - 4));
            return new[] { BitConverter.ToUInt32(index, IndexOffset + pK * 8), BitConverter.ToUInt32(index, IndexOffset + pK * 8 + 4) };
        }
    }
}
