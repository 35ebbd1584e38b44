/*
 * Computes the standard reflected CRC-32 with polynomial 0xEDB88320. The constructor fills a
 * 256-entry lookup table once, and each checksum call then walks the input one byte at a time
 * through that table.
 */
using System;
using System.Text;

namespace soldier
{
    public class Crc32
    {
        uint[] table;

        public uint ComputeChecksum( byte[] bytes )
        {
            // The register starts at all ones and is complemented at the end. An empty array skips
            // the loop and yields ~0xFFFFFFFF, which is 0.
            uint current = 0xFFFFFFFF;
            for( int i = 0; i < bytes.Length; i++ )
            {
                byte index = (byte)((current & 0xFF) ^ bytes[i]);
                current = (current >> 8) ^ table[index];
            }

            return ~current;
        }

        public byte[] ComputeChecksumBytes( byte[] bytes )
        {
            // The byte order follows the machine's endianness.
            return BitConverter.GetBytes( ComputeChecksum( bytes ) );
        }

        public Crc32()
        {
            uint poly = 0xEDB88320u;
            table = new uint[256];
            uint temp = 0;
            for( uint i = 0; i < table.Length; ++i )
            {
                temp = i;
                for( int j = 8; j > 0; --j )
                {
                    if( (temp & 1) == 1 )
                    {
                        temp = (uint)((temp >> 1) ^ poly);
                    }
                    else
                    {
                        temp >>= 1;
                    }
                }
                table[i] = temp;
            }
        }
    }
}
