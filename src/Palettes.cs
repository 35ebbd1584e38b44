/*
 * Turns a 256-entry table of 16-bit colours into 32-bit ARGB values plus a per-entry flag. Each
 * entry holds red, green and blue in 5-bit fields, with the top bit as the flag. StrPalette scales
 * each field to 0–255 and packs the result through StrRGB.getRGB, with alpha fixed at 255.
 */
using System;
using System.Collections.Generic;

namespace soldier
{
    internal struct StrRGB
    {
        public byte r;
        public byte g;
        public byte b;

        public static UInt32 getRGB(int r, int g, int b)
        {
            // Packs the result as 0xAARRGGBB with alpha 255, masking each channel to 8 bits; r
            // 255, g 0, b 0 gives 0xFFFF0000.
            return (UInt32)(255 << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | b & 0xFF);
        }
    }

    internal struct StrPalette
    {
        public bool transparency;
        public List<UInt32> colors;
        public List<bool> masks;

        public StrPalette(byte[] pPalette)
        {
            this.transparency = false;
            this.colors = new List<UInt32>();
            this.masks = new List<bool>();

            UInt16 PSXlong;
            
            //Transparency
            PSXlong = System.BitConverter.ToUInt16(pPalette, 0);
            // Each 5-bit field is scaled by 255/31 with integer division, so 31 maps to 255, 16 to
            // 131 and 0 to 0. Entry 0 is used as read, even when it is zero.
            this.colors.Add(StrRGB.getRGB((PSXlong & 0x1F) * 255 / 31,
                                            ((PSXlong >> 5) & 0x1F) * 255 / 31,
                                            ((PSXlong >> 10) & 0x1F) * 255 / 31));
            this.masks.Add((PSXlong >> 15) == 0 ? false : true);

            // Reads 255 more entries two bytes apart, so pPalette needs at least 512 bytes or
            // BitConverter throws.
            for (ushort i = 1; i < 256; i++)
            {
                PSXlong = System.BitConverter.ToUInt16(pPalette, i * 2);
                // An entry of zero takes entry 0's colour and flag instead.
                if (PSXlong == 0)
                    PSXlong = System.BitConverter.ToUInt16(pPalette, 0);

                this.colors.Add(StrRGB.getRGB((PSXlong & 0x1F) * 255 / 31,
                                                ((PSXlong >> 5) & 0x1F) * 255 / 31,
                                                ((PSXlong >> 10) & 0x1F) * 255 / 31));
                this.masks.Add((PSXlong >> 15) == 0 ? false : true);
            }
        }

        public StrPalette(byte[] pPalette, byte pTransparency)
        {
            // Decoding is the same as in the other constructor; only the transparency field
            // differs, and it is set when pTransparency is nonzero.
            this.transparency = pTransparency == 0 ? false : true;
            this.colors = new List<UInt32>();
            this.masks = new List<bool>();

            UInt16 PSXlong;

            //Transparency
            PSXlong = System.BitConverter.ToUInt16(pPalette, 0);
            this.colors.Add(StrRGB.getRGB((PSXlong & 0x1F) * 255 / 31, 
                                            ((PSXlong >> 5) & 0x1F) * 255 / 31, 
                                            ((PSXlong >> 10) & 0x1F) * 255 / 31));
            this.masks.Add((PSXlong >> 15) == 0 ? false : true);

            for (ushort i = 1; i < 256; i++)
            {
                PSXlong = System.BitConverter.ToUInt16(pPalette, i * 2);
                if (PSXlong == 0)
                    PSXlong = System.BitConverter.ToUInt16(pPalette, 0);

                this.colors.Add(StrRGB.getRGB((PSXlong & 0x1F) * 255 / 31,
                                                ((PSXlong >> 5) & 0x1F) * 255 / 31,
                                                ((PSXlong >> 10) & 0x1F) * 255 / 31));
                this.masks.Add((PSXlong >> 15) == 0 ? false : true);
            }
        }
    }
}
