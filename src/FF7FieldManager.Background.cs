using System;
using System.Collections.Generic;

namespace soldier
{
    public partial class FF7FieldManager
    {
        /// <summary>
        /// Fills MakeImage's inputs from the background tile map, the third PSX section of the
        /// decompressed field file. The section starts with the offsets of its parts 2 to 5; part 1
        /// (at 0x10) lists the groups of first-layer tiles up to a 0x7FFF type, part 2 holds the
        /// first-layer tiles, part 3 one page word per group, part 4 the sprite-layer tiles and
        /// part 5 a page word and a parameter word per sprite tile.
        /// </summary>
        private void LoadTileMap(Byte[] pDec)
        {
            tiles = new List<StrLayer1Tile>[] { new List<StrLayer1Tile>(), new List<StrLayer1Tile>() };
            tiles2 = new List<StrLayer2Tile>[] { new List<StrLayer2Tile>(), new List<StrLayer2Tile>() };
            nbTiles = new List<uint>();
            largeurMin = largeurMax = hauteurMin = hauteurMax = 0;
            firstTexID1 = firstTexID2 = 0;

            Int32 start = (Int32)(_adressPSX[2] - _adressPSX[0]) + 28;
            // A field without a tile map has an empty third section.
            if (_adressPSX[3] <= _adressPSX[2])
            {
                return;
            }
            Int32 part2 = start + (Int32)BitConverter.ToUInt32(pDec, start);
            Int32 part3 = start + (Int32)BitConverter.ToUInt32(pDec, start + 4);
            Int32 part4 = start + (Int32)BitConverter.ToUInt32(pDec, start + 8);
            Int32 part5 = start + (Int32)BitConverter.ToUInt32(pDec, start + 12);

            // nbTiles[j] is where group j ends, that is where group j + 1 starts.
            for (Int32 pos = start + 0x10; BitConverter.ToUInt16(pDec, pos) != 0x7FFF; pos += 6)
            {
                nbTiles.Add((UInt32)(BitConverter.ToUInt16(pDec, pos + 2) + BitConverter.ToUInt16(pDec, pos + 4)));
                tiles2[0].Add(ReadTilePage(BitConverter.ToUInt16(pDec, part3 + tiles2[0].Count * 2)));
            }
            for (Int32 pos = part2; pos + 8 <= part3; pos += 8)
            {
                tiles[0].Add(ReadTile(pDec, pos));
            }
            for (Int32 pos = part4; pos + 8 <= part5; pos += 8)
            {
                tiles2[1].Add(ReadTilePage(BitConverter.ToUInt16(pDec, part5 + tiles[1].Count * 4)));
                tiles[1].Add(ReadTile(pDec, pos));
            }

            // The first page of each MIM section (page_y 0: image, 1: effect) is the lowest page used.
            firstTexID1 = firstTexID2 = UInt16.MaxValue;
            foreach (List<StrLayer2Tile> layer in tiles2)
            {
                foreach (StrLayer2Tile page in layer)
                {
                    if (page.page_y == 0) firstTexID1 = Math.Min(firstTexID1, page.page_x);
                    else firstTexID2 = Math.Min(firstTexID2, page.page_x);
                }
            }
            if (firstTexID1 == UInt16.MaxValue) firstTexID1 = 0;
            if (firstTexID2 == UInt16.MaxValue) firstTexID2 = 0;

            // The extents are the farthest destinations on each side of the origin.
            foreach (List<StrLayer1Tile> layer in tiles)
            {
                foreach (StrLayer1Tile t in layer)
                {
                    largeurMin = (UInt16)Math.Max(largeurMin, -t.cibleX);
                    largeurMax = (UInt16)Math.Max(largeurMax, t.cibleX);
                    hauteurMin = (UInt16)Math.Max(hauteurMin, -t.cibleY);
                    hauteurMax = (UInt16)Math.Max(hauteurMax, t.cibleY);
                }
            }
        }

        private static StrLayer1Tile ReadTile(Byte[] pDec, Int32 pPos)
        {
            StrLayer1Tile t = new StrLayer1Tile();
            t.cibleX = BitConverter.ToInt16(pDec, pPos);
            t.cibleY = BitConverter.ToInt16(pDec, pPos + 2);
            t.srcX = pDec[pPos + 4];
            t.srcY = pDec[pPos + 5];
            // The palette (CLUT) number is in bits 6 to 9.
            t.palID = (UInt16)((BitConverter.ToUInt16(pDec, pPos + 6) >> 6) & 0xF);
            return t;
        }

        /// <summary>Page word: page x in bits 0-3, page y in bit 4, colour depth in bits 7-8.</summary>
        private static StrLayer2Tile ReadTilePage(UInt16 pWord)
        {
            StrLayer2Tile t = new StrLayer2Tile();
            t.page_x = (Byte)(pWord & 0xF);
            t.page_y = (Byte)((pWord >> 4) & 1);
            t.deph = (Byte)((pWord >> 7) & 3);
            return t;
        }
    }
}
