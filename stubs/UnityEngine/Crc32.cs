// CRC-32 (the zlib/PNG polynomial), for the stand-in's own use: PNG chunks and Animator.StringToHash.
namespace UnityEngine
{
    static class Crc32
    {
        internal static uint Compute(byte[] data, int start, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }
    }
}
