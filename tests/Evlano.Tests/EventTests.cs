/*
 * Round-trips field scripts through FF7FieldManager and checks that bytes and jumps come back
 * unchanged. EveryEvent builds one script holding every opcode that CreateEvent gives a class of
 * its own, with operands drawn from Pattern, followed by the hand-written Listed events. LoadSave
 * writes a MadeField into a fresh folder, loads it, renders each event with ToString, writes the
 * messages back, saves, and returns the saved bytes decompressed for comparison. Jumps reduces a
 * script to index pairs that ignore WSIZW, so flow can be compared even when a save changes how
 * many of those events there are. Each test deletes its folder in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using soldier;
using soldier.Events;
using Xunit;

namespace Evlano.Tests
{
    public class EventTests
    {
        // Operand bytes for the events without jumps: each is a known bank, as a byte or as two nibbles.
        static readonly byte[] Pattern = { 0x05, 0x03, 0x0D, 0x01, 0x0F, 0x06, 0x02, 0x0E, 0x04, 0x07, 0x0B };

        // Events with a jump (each over the NOP after it, JMPB/JMPBL back onto the NOP before
        // them), events with a lone bank in a high nibble or padding, SPECIAL and KAWAI sub-codes,
        // and opcodes without a class of their own.
        static readonly string[] Listed =
        {
            "14 10 05 07 00 02", "5F", "15 21 05 06 01 03 00", "5F", "16 30 04 00 FE FF 03 02", "5F",
            "17 43 04 00 05 00 04 03 00", "5F", "18 50 04 00 08 00 02 02", "5F", "19 60 01 00 07 00 09 03 00", "5F",
            "30 20 08 02", "5F", "31 00 40 02", "5F", "32 00 10 02", "5F", "CB 01 02", "5F", "CC 02 02", "5F",
            "10 02", "5F", "11 03 00", "5F", "12 01", "5F", "13 01 00",
            "37 00 01 01 00 04 00 03", "0A 05 30 0D 01 0F", "0B 03 D0 01 0F 06", "39 01 0F 00 00 00", "3A 00 06 02 0E 04", "66 0F 60 02 0E 04 07 0B 05", "9C 01 F0 06 02 0E",
            "0F F5 12", "0F F8 00 34", "0F F9", "0F FA", "0F FB 12", "0F FC 12", "0F FF",
            "28 04 01 12", "3C", "3D", "5D 12 34 56 71 23 45 67 1B 12", "28 05 06 12 34", "0F F6 12 34 56", "5E 12 34 56 71 23 45 67", "D0 12 34 56 71 23 45 67 1B 12 34 56 71", "00",
        };

        /// <summary>
        /// Splits on single spaces only, so "14 10" gives { 0x14, 0x10 }. A doubled space would
        /// leave an empty piece, which Convert.ToByte rejects.
        /// </summary>
        static byte[] Hex(string pHex)
        {
            return pHex.Split(' ').Select(s => Convert.ToByte(s, 16)).ToArray();
        }

        /// <summary>
        /// For each of the 256 opcodes, the opcode is written and then Size - 1 operand bytes are
        /// taken cyclically from Pattern, offset by the opcode. For example, opcode 0x20 with Size
        /// 3 gets Pattern[33 % 11] = 0x05 and then Pattern[34 % 11] = 0x03.
        /// </summary>
        static byte[] EveryEvent(FF7FieldManager pManager)
        {
            List<byte> script = new List<byte>();
            // Keyed by the first byte only, so "0F F5 12" keeps every opcode 0x0F out of the
            // generated part. The Listed entries then supply those opcodes themselves.
            HashSet<byte> listed = new HashSet<byte>(Listed.Select(h => Hex(h)[0]));
            for (int op = 0; op < 256; op++)
            {
                FF7EventObject evt = pManager.CreateEvent((eventOpCodes)op);
                // The comparison is on the exact type, so any subclass is kept, while the plain
                // base object marks an opcode with no class of its own.
                if (evt.GetType() == typeof(FF7EventObject) || listed.Contains((byte)op))
                    continue;
                script.Add((byte)op);
                for (int i = 1; i < evt.Size; i++)
                    script.Add(Pattern[(op + i) % Pattern.Length]);
            }
            // Listed entries are appended verbatim and in order, so each jump keeps its
            // neighbouring 5F where its offset expects it.
            foreach (string evt in Listed)
                script.AddRange(Hex(evt));
            return script.ToArray();
        }

        /// <summary>Loads pField as FrmMain does, saves it with its messages, returns the saved bytes decompressed.</summary>
        static byte[] LoadSave(FF7FieldManager pManager, MadeField pField, bool pDecodeFlow, bool pResize, Action pCheck = null)
        {
            string dir = MadeField.NewFolder();
            try
            {
                string file = pField.Write(Path.Combine(dir, "TEST.DAT"));
                pManager.LoadScriptFromFile(file, pDecodeFlow);
                List<string> messages = pManager.GetMessages(false);
                List<string> failed = new List<string>();
                // Every event of every script of every entity is rendered, and failures are
                // collected so that a single assertion reports all of them instead of only the
                // first.
                foreach (FF7EventObject evt in pManager.Entities.SelectMany(e => e.Scripts).SelectMany(s => s))
                {
                    try { evt.ToString(); }
                    catch (Exception ex) { failed.Add(evt.OpCode + ": " + ex.Message); }
                }
                Assert.Empty(failed);
                // The check runs after loading and before SetMessages and the save, so it sees the
                // events exactly as they were read.
                pCheck?.Invoke();
                // pResize is passed for both resize flags. The byte-for-byte theory passes false
                // so that no window sizes change.
                pManager.SetMessages(messages, pResize, pResize);
                string saved = Path.Combine(dir, "SAVED.DAT");
                pManager.SaveScriptInFile(saved);
                // Returned decompressed, so callers compare field content rather than compressed
                // output.
                return FF7FieldManager.Decompress(File.ReadAllBytes(saved)).ToArray();
            }
            finally
            {
                // Runs even when an assertion above fails, so no test folder is left behind.
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EveryEventIsSavedAsItWasRead(bool pDecodeFlow)
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            byte[] script = EveryEvent(manager);
            MadeField field = new MadeField().AddEntity("all", script);
            for (int i = 0; i < 0x20; i++)
                field.Messages.Add(manager.Resources.EncodeString("Hi.{END}"));
            byte[] before = field.Decompressed();
            byte[] after = LoadSave(manager, field, pDecodeFlow, false, delegate
            {
                // Calls and returns name the script they go to; a shown number's high word counts 65536.
                foreach (FF7EventObject evt in manager.Entities[0].Scripts.SelectMany(s => s))
                {
                    if (evt is EVT_PREQ call) Assert.Contains("[" + call.ScriptId + "] at", evt.ToString());
                    if (evt is EVT_RETTO ret) Assert.Equal("Exit to script " + ret.ScriptId + " at priority " + ret.Priority, evt.ToString());
                    if (evt is EVT_WNUMB) Assert.Contains("Value=65540,", evt.ToString());
                }
            });
            // The theory runs with and without flow decoding, so equal bytes mean that reading and
            // rewriting the jumps loses nothing either way.
            Assert.Equal(before, after);
        }

        /// <summary>Each jump as "its index -> its target's index (or end)", WSIZW left out.</summary>
        static List<string> Jumps(FF7EventList pScript)
        {
            // Indices are counted in this list without WSIZW, so window resizes inserted by a save
            // shift nothing.
            List<FF7EventObject> kept = pScript.Where(e => e.OpCode != eventOpCodes.EVT_WSIZW).ToList();
            return kept.OfType<FF7EventObjectFlow>().Select(j =>
            {
                // When JumpToEnd is set, the ternary below never reads t, so a target missing from
                // the list is not used.
                int t = pScript.IndexOf(j.Jump);
                while (t >= 0 && pScript[t].OpCode == eventOpCodes.EVT_WSIZW) t++;
                return kept.IndexOf(j) + "->" + (j.JumpToEnd ? "end" : kept.IndexOf(pScript[t]).ToString());
            }).ToList();
        }

        [Fact]
        public void FlowSurvivesWindowResizing()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            List<byte> script = new List<byte>();
            script.AddRange(Hex("14 10 06 00 00 FB 50 00 0A 00 14 00 C8 00 39 00 40 00 00"));  // if (to the end), window, message
            script.AddRange(Hex("14 10 07 03 03 04 5F 12 07"));                                  // while
            script.AddRange(Hex("14 10 05 03 00 04 5F 10 07 14 10 05 04 00 01"));                // if, empty else-if
            script.AddRange(Hex("14 10 05 01 00 06 40 00 01 10 CB 14 10 05 02 00 06 40 00 02 10 C0")); // if, else-if, else (to the end)
            script.AddRange(Enumerable.Repeat((byte)0x5F, 185));                                   // else body
            script.AddRange(Hex("5F 24 01 00 12 04"));                                            // endless loop
            MadeField field = new MadeField().AddEntity("flow", script.ToArray());
            foreach (string msg in new[] { "Hi.", "A much longer line of text\nand a second one", "Three\nlines\nhere" })
                field.Messages.Add(manager.Resources.EncodeString(msg + "{END}"));
            string dir = MadeField.NewFolder();
            try
            {
                // The first load has no flow decoding and only records the jumps as written.
                manager.LoadScriptFromFile(field.Write(Path.Combine(dir, "TEST.DAT")), false);
                List<string> before = Jumps(manager.Entities[0].Scripts[0]);
                // The second pass decodes flow and resizes windows. The check asserts the order of
                // flow kinds, ignoring plain events and bare jumps.
                byte[] saved = LoadSave(manager, field, true, true, () => Assert.Equal(
                    new[] { eventFlowTypes.IF, eventFlowTypes.WHILE, eventFlowTypes.IF, eventFlowTypes.ELSE_IF, eventFlowTypes.IF, eventFlowTypes.ELSE_IF, eventFlowTypes.ELSE, eventFlowTypes.INFINITE_LOOP },
                    manager.Entities[0].Scripts[0].Select(e => e.EventType).Where(t => t != eventFlowTypes.BASE && t != eventFlowTypes.JMP).ToArray()));
                // The saved bytes are recompressed so that the same loader can read them back.
                File.WriteAllBytes(Path.Combine(dir, "SAVED.DAT"), MadeField.Compress(saved));
                manager.LoadScriptFromFile(Path.Combine(dir, "SAVED.DAT"), false);
                FF7EventList after = manager.Entities[0].Scripts[0];
                // After resizing, the first IF is read back as EVT_IFUBL and exactly two WSIZW
                // events appear, yet the jumps must match the list taken before.
                Assert.Equal(eventOpCodes.EVT_IFUBL, after[0].OpCode);
                Assert.Equal(2, after.Count(e => e.OpCode == eventOpCodes.EVT_WSIZW));
                Assert.Equal(before, Jumps(after));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EditingAndTruncatedScripts()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                // IFUB to the end of the script over a SHAKE (no class of its own) and a RET.
                manager.LoadScriptFromFile(new MadeField().AddEntity("a", Hex("14 10 05 01 00 0A 5E 12 34 56 71 23 45 67 00")).Write(Path.Combine(dir, "A.DAT")), true);
                // Here [0] is the IF, [1] the SHAKE and [2] the RET.
                FF7EventList script = manager.Entities[0].Scripts[0];
                // The IF given a real target no longer jumps to the end.
                ((FF7EventObjectFlow)script[0]).Jump = script[2];
                manager.SaveScriptInFile(Path.Combine(dir, "A2.DAT"));
                manager.LoadScriptFromFile(Path.Combine(dir, "A2.DAT"), true);
                script = manager.Entities[0].Scripts[0];
                // After the save and reload, the new target resolves to the reloaded event at
                // index 2.
                Assert.Same(script[2], ((FF7EventObjectFlow)script[0]).Jump);
                FF7EventObject copy = manager.CopyEvent(script[1]);
                Assert.Equal(eventOpCodes.EVT_SHAKE, copy.OpCode);
                // The SHAKE was written as "5E 12 34 56 71 23 45 67", so its copy keeps all 8
                // bytes.
                Assert.Equal(8, copy.Size);
                script.Remove(script[0], true, true);
                Assert.Equal(2, script.Count);

                // Removing an IF leaves its else a plain jump.
                manager.LoadScriptFromFile(new MadeField().AddEntity("c", Hex("14 10 05 01 00 04 5F 10 02 5F 00")).Write(Path.Combine(dir, "C.DAT")), true);
                // Here the events are [0] IF, [1] NOP, [2] the 10 02 else, [3] NOP and [4] RET.
                script = manager.Entities[0].Scripts[0];
                Assert.Equal(eventFlowTypes.ELSE, script[2].EventType);
                script.Remove(script[0], true, true);
                Assert.Equal(eventFlowTypes.JMP, script[1].EventType);

                // A jump replaced by one to elsewhere leaves its old target free to be removed.
                EVT_JMPF other = new EVT_JMPF();
                // After the IF was removed, the events are NOP, the jump, NOP and RET. The
                // replacement points at the NOP at index 2, and the old jump's target at index 3
                // is then removed.
                other.Jump = script[2];
                script[1] = other;
                script.Remove(script[3], true, true);
                Assert.Same(script[2], other.Jump);

                // A WAIT cut after its first operand byte.
                string cut = new MadeField().AddEntity("b", Hex("5F 24 01")).Write(Path.Combine(dir, "B.DAT"));
                // A truncated operand must surface as FF7Exception, not as any other exception
                // type.
                Assert.Throws<FF7Exception>(() => manager.LoadScriptFromFile(cut, false));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
