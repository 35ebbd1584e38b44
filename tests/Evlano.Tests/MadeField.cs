using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using soldier;
using Xunit;

// Every event the library decodes is numbered and listed in static fields (FF7EventObject), so
// two fields loaded at once from two test classes corrupt each other: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evlano.Tests
{
    /// <summary>
    /// Builds small field files for the tests, laid out as FF7FieldManager writes them and
    /// compressed by the project's own Compress.
    /// </summary>
    internal class MadeField
    {
        public const uint PsxBase = 0x80074EA4;

        public List<string> EntityNames = new List<string>();
        public List<byte[][]> Scripts = new List<byte[][]>();     // per entity, 32 slots (null or empty = none)
        public List<string> Messages = new List<string>();        // encoded, one char per byte, with the end byte
        public byte[] DataArea = { 1, 2, 3, 4, 5, 6, 7, 8 };
        public List<byte[]> Sections = new List<byte[]>();        // PSX sections 1 to 6, after the data area
        public List<byte[]> ModelInfos = new List<byte[]>();      // 8-byte records

        public MadeField AddEntity(string pName, params byte[][] pScripts)
        {
            byte[][] slots = new byte[32][];
            for (int i = 0; i < pScripts.Length; i++) slots[i] = pScripts[i];
            EntityNames.Add(pName);
            Scripts.Add(slots);
            return this;
        }

        /// <summary>
        /// Two entities whose scripts show a window and a message; three messages with a colour
        /// code and a character name; a data area and a model-info record.
        /// </summary>
        public static MadeField Sample(FF7ResourceManager pRes)
        {
            MadeField field = new MadeField();
            // WINDOW 0 at (10,20) size 200x57, MESSAGE 0 in window 0, RET
            byte[] talk1 = { 0x50, 0x00, 0x0A, 0x00, 0x14, 0x00, 0xC8, 0x00, 0x39, 0x00, 0x40, 0x00, 0x00, 0x00 };
            byte[] talk2 = { 0x50, 0x01, 0x0A, 0x00, 0x14, 0x00, 0xC8, 0x00, 0x39, 0x00, 0x40, 0x01, 0x01, 0x00 };
            // CHAR 0 (model 0), RET
            byte[] init = { 0xA1, 0x00, 0x00 };
            field.AddEntity("cloud", init, talk1);
            field.AddEntity("door", new byte[] { 0x00 }, talk2, new byte[] { 0x40, 0x00, 0x02, 0x00 });
            field.Messages.Add(pRes.EncodeString("Hello there!{END}"));
            field.Messages.Add(pRes.EncodeString("{RED}Danger{WHITE}, {CLOUD}!\nRun{END}"));
            field.Messages.Add(pRes.EncodeString("Bye.{END}"));
            field.ModelInfos.Add(new byte[] { 1, 2, 3, 4, 5, 1, 6, 1 });
            return field;
        }

        /// <summary>The decompressed file.</summary>
        public byte[] Decompressed()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(new byte[28]);                         // PSX addresses, written at the end
            w.Write((byte)0);                              // unknown names
            w.Write((byte)0);
            w.Write((byte)EntityNames.Count);
            w.Write((byte)ModelInfos.Count);
            w.Write((ushort)0);                            // message table, written below
            w.Write((byte)1);                              // one data area
            w.Write(new byte[9]);
            foreach (string name in EntityNames)
            {
                byte[] raw = new byte[8];
                for (int i = 0; i < name.Length; i++) raw[i] = (byte)name[i];
                w.Write(raw);
            }
            long dataAreaOffsetPos = ms.Position;
            w.Write((uint)0);
            long tablePos = ms.Position;
            w.Write(new byte[EntityNames.Count * 64]);

            ushort current = (ushort)(ms.Position - 28);
            ushort last = current;
            List<ushort> offsets = new List<ushort>();
            foreach (byte[][] slots in Scripts)
            {
                foreach (byte[] script in slots)
                {
                    if (script != null && script.Length > 0)
                    {
                        last = (ushort)(ms.Position - 28);
                        w.Write(script);
                    }
                    offsets.Add(last);
                }
            }
            ushort adrTable = (ushort)(ms.Position - 28);
            w.Write((ushort)Messages.Count);
            ushort msgOffset = (ushort)(2 + Messages.Count * 2);
            foreach (string msg in Messages)
            {
                w.Write(msgOffset);
                msgOffset += (ushort)msg.Length;
            }
            foreach (string msg in Messages)
                foreach (char c in msg) w.Write((byte)c);
            while (ms.Position % 4 != 0) w.Write((byte)0);

            uint dataArea = (uint)(ms.Position - 28);
            w.Write(DataArea);
            uint[] psx = new uint[7];
            psx[0] = PsxBase;
            for (int i = 1; i < 7; i++)
            {
                while (ms.Position % 4 != 0) w.Write((byte)0);
                psx[i] = PsxBase + (uint)(ms.Position - 28);
                if (i - 1 < Sections.Count) w.Write(Sections[i - 1]);
            }
            w.Write((ushort)(4 + ModelInfos.Count * 8));
            w.Write((ushort)ModelInfos.Count);
            foreach (byte[] rec in ModelInfos) w.Write(rec);

            ms.Position = 0;
            foreach (uint a in psx) w.Write(a);
            ms.Position = 32;
            w.Write(adrTable);
            ms.Position = dataAreaOffsetPos;
            w.Write(dataArea);
            ms.Position = tablePos;
            foreach (ushort o in offsets) w.Write(o);
            w.Flush();
            return ms.ToArray();
        }

        /// <summary>The field file as the game has it, compressed.</summary>
        public byte[] Build()
        {
            return Compress(Decompressed());
        }

        public static byte[] Compress(byte[] pData)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(pData, 0, pData.Length);
            ms.Capacity = (int)ms.Length;
            return FF7FieldManager.Compress(ms);
        }

        public string Write(string pPath)
        {
            File.WriteAllBytes(pPath, Build());
            return pPath;
        }

        /// <summary>
        /// Runs pTest with the settings file put back afterwards: every FrmMain saves it, and
        /// under Mono a second FrmMain in one process saves it without its settings.
        /// </summary>
        public static void KeepingSettings(Action pTest)
        {
            string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            byte[] saved = File.ReadAllBytes(config);
            try { pTest(); }
            finally
            {
                File.WriteAllBytes(config, saved);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        /// <summary>A fresh folder under the temp folder, removed by the caller.</summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "evlano-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
