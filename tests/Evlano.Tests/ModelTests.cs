/*
 * Builds a compressed .BSX holding two models and a compressed CLOUD.BCX skeleton byte by byte,
 * then checks that FF7FieldManager reads them and writes them back unchanged. Both go into a
 * MadeIso image beside a sample field whose CHAR scripts bind each entity to a model. The test
 * loads the whole field, verifies the decoded bones, parts, colours and frames in Check, saves,
 * and compares the extracted .BSX with the original bytes. It repeats the round trip for models
 * alone in the image, for a loose .BSX with no playable character, and for a loose .BSX whose
 * second model takes its skeleton from a CLOUD.BCX in the same folder.
 */
using System;
using System.IO;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    // FrmMain sends FF7UpdateManager's log to its own list: StartTests' form is disposed after
    // its test, so these tests run apart from it and send the log nowhere.
    public class ModelTests
    {
        public ModelTests()
        {
            // As in IsoTests, xUnit makes a new instance per test, so the log is silenced before
            // each one.
            FF7UpdateManager.WriteLogPrototype = delegate { };
        }

        /// <summary>
        /// A field's .BSX with two models, laid out as SaveInformationsBSX writes it: model 1 with
        /// one bone, one part (a coloured textured quad and a coloured triangle) and one
        /// animation; model pSecondId (0x100: CLOUD.BCX) with one animation of its own.
        /// </summary>
        private static byte[] MadeBsx(ushort pSecondId = 0x100)
        {
            // The offsets in the comments below are positions in the uncompressed stream; the byte
            // counts of the blocks add up to them and end at 320.
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // 320 is the whole uncompressed length: 312 bytes of model data plus the 8 trailing
            // bytes.
            w.Write(320u);                                  // size_file
            w.Write(132u);                                  // offset_section2
            // 8: part data
            w.Write(new byte[4]);
            // Four vertices, (10,0,0), (0,10,0), (0,0,10) and (5,5,5), each six bytes plus a zero
            // pad, so 32 bytes; Check reads the fourth z as 5.
            short[] xyz = { 10, 0, 0, 0, 10, 0, 0, 0, 10, 5, 5, 5 };
            for (int k = 0; k < 4; k++) { w.Write(xyz[3 * k]); w.Write(xyz[3 * k + 1]); w.Write(xyz[3 * k + 2]); w.Write((short)0); }
            // Four u,v pairs; the fourth is (32,32), checked as texcoords[3].v.
            w.Write(new byte[] { 0, 0, 32, 0, 0, 32, 32, 32 });                           // texcoords
            // One textured quad in 24 bytes and, next, one triangle in 16; Check asserts some of
            // their indices and colours.
            w.Write(new byte[] { 0, 1, 3, 2, 255, 0, 0, 0, 0, 255, 0, 1, 0, 0, 255, 2, 9, 9, 9, 3, 0, 1, 3, 2 }); // quad colour tex
            w.Write(new byte[] { 0, 1, 2, 0, 1, 2, 3, 0, 4, 5, 6, 1, 7, 8, 9, 2 });       // tri colour
            // The part data runs from offset 8 to 96, the 88 bytes Check expects in part.data.
            w.Write(new byte[] { 1, 2, 0, 0 });                                           // flags
            // 96: animation data
            w.Write(new byte[4]);
            // These and the next two writes hold the frame values Check reads. A rotation byte n
            // becomes 360 * n / 255 degrees, so 128 gives about 180.7 and 64 about 90.4.
            // Translations 20 and 7 come from the shorts.
            w.Write(new byte[] { 0x11, 0, 64, 0, 0, 0xFF, 0, 0 });
            w.Write((short)10); w.Write((short)20); w.Write((short)7); w.Write((short)0);
            w.Write(new byte[] { 0, 128, 0, 0 });
            // 120: model 0x100's own animation data
            w.Write(new byte[12]);
            // 132: section 2
            w.Write(0x80000000u + 132); w.Write(2u); w.Write(180u); w.Write(new byte[] { 1, 2, 3, 4 });
            // Model 1 has one bone, one part and one animation of its own; model pSecondId lists
            // no bones or parts and one animation.
            WriteEntry(w, 1, 96, 1, 1, 1);
            // For id 0x100, the bones, the part and three more animations come from CLOUD.BCX,
            // which gives the four animations Check counts.
            WriteEntry(w, pSecondId, 100, 0, 0, 1);
            // 244: model 1's bone, part and animation headers
            w.Write((short)40); w.Write((byte)0xFF); w.Write((byte)1);
            w.Write(new byte[] { 0, 0, 4, 4, 1, 0, 0, 0, 0, 0, 1, 0 });
            w.Write((ushort)0x0200); w.Write((ushort)44); w.Write((ushort)36); w.Write((ushort)84); w.Write((ushort)84); w.Write((ushort)0);
            // 0x80000000 + 8 points at the part data at file offset 8.
            w.Write(0x80000000u + 8); w.Write(0u);
            // Two frames and one channel, with data at 96, so Check can read frame 1.
            WriteAnim(w, 2, 1, 1, 1, 1, 12, 16, 20, 96);
            // 296: model 0x100's animation header
            WriteAnim(w, 1, 0, 0, 0, 0, 0, 0, 12, 120);
            // 312: the rest of the file
            w.Write(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 1, 2, 3, 4 });
            w.Flush();
            // Compressed with the project's Compress, as the image stores it.
            return MadeField.Compress(ms.ToArray());
        }

        private static void WriteEntry(BinaryWriter w, ushort pId, uint pSkeleton, byte pBones, byte pParts, byte pAnims)
        {
            // The second byte, 9, is what Check reads as ScreenSize.
            w.Write(pId); w.Write((byte)7); w.Write((byte)9); w.Write(pSkeleton);
            // 15, 11 and 11 zero bytes pad around the three counts; each entry is 48 bytes, so two
            // entries end at 244.
            w.Write(new byte[15]); w.Write(pBones); w.Write(new byte[11]); w.Write(pParts); w.Write(new byte[11]); w.Write(pAnims);
        }

        private static void WriteAnim(BinaryWriter w, ushort pFrames, byte pChannels, byte pFt, byte pSt, byte pFr, ushort pOft, ushort pOst, ushort pOfr, uint pData)
        {
            // Each header is 16 bytes; the last word is the data's offset plus 0x80000000, the
            // form every address here is written in.
            w.Write(pFrames); w.Write(pChannels); w.Write(pFt); w.Write(pSt); w.Write(pFr);
            w.Write(pOft); w.Write(pOst); w.Write(pOfr); w.Write(0x80000000u + pData);
        }

        /// <summary>A playable character's skeleton: one bone, one part, three animations.</summary>
        private static byte[] MadeBcx()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // 148 is the BCX's whole uncompressed length.
            w.Write(148u); w.Write(8u);
            w.Write(new byte[] { 0, 0, 1, 1, 3 }); w.Write(new byte[23]); w.Write(0x80000000u + 40);
            // The single bone is 50 long, the length Check and the loose-file test expect for
            // model 0x100.
            w.Write((short)50); w.Write((byte)0xFF); w.Write((byte)1);
            w.Write(new byte[] { 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
            w.Write((ushort)0); w.Write((ushort)12); w.Write((ushort)12); w.Write((ushort)12); w.Write((ushort)12); w.Write((ushort)0);
            // Part data at 124: four zero bytes, then one vertex (1,2,3), whose z Check reads as
            // 3.
            w.Write(0x80000000u + 124); w.Write(0u);
            // Three animations of one frame each, all sharing the data at 136.
            for (int i = 0; i < 3; i++) WriteAnim(w, 1, 1, 0, 0, 0, 0, 0, 12, 136);
            w.Write(new byte[4]); w.Write((short)1); w.Write((short)2); w.Write((short)3); w.Write((short)0);
            // The byte 30 becomes a rotation_z of 360 * 30 / 255, about 42.4 degrees, in the first
            // animation.
            w.Write(new byte[4]); w.Write(new byte[] { 0, 10, 20, 30, 0xFF, 0xFF, 0xFF, 0 });
            w.Flush();
            return MadeField.Compress(ms.ToArray());
        }

        [Fact]
        public void ModelsLoadFromImageAndSaveBackUnchanged()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                MadeField field = MadeField.Sample(manager.Resources);
                // The door's first script becomes CHAR 1, so it binds to the second model, id
                // 0x100, while cloud's CHAR 0 keeps model 1.
                field.Scripts[1][0] = new byte[] { 0xA1, 0x01, 0x00 };
                // A second model-info record, one for each model in the .BSX.
                field.ModelInfos.Add(new byte[] { 1, 0, 0, 4, 0, 1, 0, 1 });
                byte[] bsx = MadeBsx();
                // Each file gets its own 16-sector slot from sector 52000 on, in this order.
                string iso = MadeIso.Make(Path.Combine(dir, "game.bin"), "TEST.DAT", field.Build(), "TEST.BSX", bsx, "CLOUD.BCX", MadeBcx());

                manager.LoadFromISO(iso, "TEST", false);
                Check(manager);

                manager.SaveInISO(iso);
                string file = Path.Combine(dir, "out.bsx");
                manager.ExtractFromISO(iso, "TEST.BSX", file);
                // Nothing was edited, so the .BSX must come back byte for byte.
                Assert.Equal(bsx, File.ReadAllBytes(file));

                FF7FieldManager again = new FF7FieldManager(@"data\AsciiTable.xml");
                again.LoadFromISO(iso, "TEST", false);
                Check(again);

                // Models loaded alone (no .DAT, so no entity) are all saved back.
                again.LoadFromISO_ModelsOnly(iso, "TEST", false);
                // Saving models alone rewrites the same bytes; a changed ScreenSize then survives
                // a save and a reload.
                again.SaveInISO_ModelsOnly(iso);
                manager.ExtractFromISO(iso, "TEST.BSX", file);
                Assert.Equal(bsx, File.ReadAllBytes(file));
                again.Models[0].ScreenSize = 12;
                again.SaveInISO_ModelsOnly(iso);
                again.LoadFromISO_ModelsOnly(iso, "TEST", false);
                Assert.Equal(12, again.Models[0].ScreenSize);

                // A loose .BSX with no playable character.
                byte[] loose = MadeBsx(2);
                File.WriteAllBytes(file, loose);
                again.LoadModelsFromFile(file, false);
                again.SaveModelsInFile();
                Assert.Equal(loose, File.ReadAllBytes(file));

                // A loose .BSX with a playable character: its skeleton is in the CLOUD.BCX beside it.
                File.WriteAllBytes(Path.Combine(dir, "CLOUD.BCX"), MadeBcx());
                file = Path.Combine(dir, "TEST.BSX");
                File.WriteAllBytes(file, bsx);
                again.LoadModelsFromFile(file, false);
                // The second model takes its one bone, of length 50, from the loose CLOUD.BCX;
                // three BCX animations plus its own make four.
                Assert.Equal(50, Assert.Single(again.Models[1].Bones).length);
                Assert.Equal(4, again.Models[1].Animations.Count);
                again.SaveModelsInFile();
                // The saved file equals the original, so nothing read from the .BCX ends up in the
                // .BSX.
                Assert.Equal(bsx, File.ReadAllBytes(file));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        private static void Check(FF7FieldManager pManager)
        {
            // Two models, reached through the entities their CHAR scripts point at.
            Assert.Equal(2, pManager.Models.Count);
            FF7FieldModel model = pManager.Entities[0].Model;
            Assert.Equal(1, model.Id);
            Assert.Equal(9, model.ScreenSize);
            Assert.Equal(40, model.Bones[0].length);
            Assert.Equal(1, model.Bones[0].has_mesh);
            StrModelPart part = Assert.Single(model.Parts);
            Assert.Equal(4, part.vertices.Count);
            Assert.Equal(5, part.vertices[3].z);
            Assert.Equal(32, part.texcoords[3].v);
            StrColorTex[] quad = Assert.Single(part.quad_color_tex);
            Assert.Equal(2, quad[2].v);
            Assert.Equal(255, quad[1].c.g);
            Assert.Equal(3, quad[2].n);
            Assert.Equal(3, quad[3].t);
            StrColor[] tri = Assert.Single(part.tri_color);
            Assert.Equal(2, tri[2].v);
            Assert.Equal(8, tri[2].c.g);
            // 88 bytes: the part data from offset 8 to 96.
            Assert.Equal(88, part.data.Length);
            StrModelAnimation anim = Assert.Single(model.Animations);
            StrModelFrame frame = anim._channels[0]._frames[1];
            // The angles are 360 * n / 255 of the stored bytes 128 and 64.
            Assert.Equal(360f * 128 / 255f, frame.rotation_x);
            Assert.Equal(360f * 64 / 255f, frame.rotation_y);
            Assert.Equal(20, frame.translation_x);
            Assert.Equal(7, frame.translation_z);

            FF7FieldModel cloud = pManager.Entities[1].Model;
            Assert.Equal(0x100, cloud.Id);
            Assert.Equal(50, Assert.Single(cloud.Bones).length);
            Assert.Equal(3, Assert.Single(cloud.Parts).vertices[0].z);
            // Three animations come from CLOUD.BCX and one from the .BSX.
            Assert.Equal(4, cloud.Animations.Count);
            Assert.Equal(360f * 30 / 255f, cloud.Animations[0]._channels[0]._frames[0].rotation_z);
        }
    }
}
