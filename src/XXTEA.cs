/*
 * Packs bytes into little-endian 32-bit words, mixes the word array in rounds under a 16-byte key,
 * and unpacks the words back to bytes.
 */
using System;

namespace XsJiaSu
{
    /// <summary>
    /// XXTEA block cipher (Corrected Block TEA). The key is the first 16 bytes of the given key
    /// (zero-padded when shorter). Encrypt appends the plain length as a last 32-bit word before
    /// enciphering; Decrypt checks and strips it (null when the data or the length is wrong).
    /// </summary>
    public static class XXTEA
    {
        private const uint Delta = 0x9E3779B9;

        public static byte[] Encrypt(byte[] data, byte[] key)
        {
            // Empty input comes back as the same array instance, not as a new one.
            if (data.Length == 0) return data;
            return ToBytes(Encrypt(ToWords(data, true), ToWords(FixKey(key), false)), false);
        }

        public static byte[] Decrypt(byte[] data, byte[] key)
        {
            if (data.Length == 0) return data;
            // Encrypt's output is always whole words and at least two of them (one data word plus
            // the length word), so any other shape cannot be its ciphertext.
            if (data.Length % 4 != 0 || data.Length < 8) return null;
            return ToBytes(Decrypt(ToWords(data, false), ToWords(FixKey(key), false)), true);
        }

        private static uint Mx(uint sum, uint y, uint z, int p, uint e, uint[] k)
        {
            return (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (k[(p & 3) ^ e] ^ z));
        }

        private static uint[] Encrypt(uint[] v, uint[] k)
        {
            int n = v.Length - 1;
            // A single word is left unchanged; Encrypt's own input never has just one word,
            // because the length word is always added.
            if (n < 1) return v;
            uint z = v[n], y, sum = 0, e;
            // The number of rounds falls as the block grows: 2 words give 6 + 52/2 = 32 rounds,
            // and 14 words give 6 + 52/14 = 9.
            int p, q = 6 + 52 / (n + 1);
            while (q-- > 0)
            {
                sum += Delta;
                e = (sum >> 2) & 3;
                for (p = 0; p < n; p++)
                {
                    y = v[p + 1];
                    z = v[p] += Mx(sum, y, z, p, e, k);
                }
                y = v[0];
                z = v[n] += Mx(sum, y, z, p, e, k);
            }
            return v;
        }

        private static uint[] Decrypt(uint[] v, uint[] k)
        {
            int n = v.Length - 1;
            if (n < 1) return v;
            uint z, y = v[0], e;
            int p, q = 6 + 52 / (n + 1);
            // Starts from the sum that Encrypt ends with (q additions, wrapping modulo 2^32) and
            // counts back down to zero, undoing the rounds in reverse order.
            uint sum = (uint)(q * Delta);
            while (sum != 0)
            {
                e = (sum >> 2) & 3;
                for (p = n; p > 0; p--)
                {
                    z = v[p - 1];
                    y = v[p] -= Mx(sum, y, z, p, e, k);
                }
                z = v[n];
                y = v[0] -= Mx(sum, y, z, p, e, k);
                sum -= Delta;
            }
            return v;
        }

        private static byte[] FixKey(byte[] key)
        {
            var k = new byte[16];
            Array.Copy(key, k, Math.Min(16, key.Length));
            return k;
        }

        private static uint[] ToWords(byte[] data, bool withLength)
        {
            int n = (data.Length + 3) / 4;
            var v = new uint[withLength ? n + 1 : n];
            // Bytes are packed little-endian: byte i goes into word i/4 at bit 8·(i%4), so the
            // bytes 01 02 give the word 0x0201.
            for (int i = 0; i < data.Length; i++) v[i >> 2] |= (uint)data[i] << ((i & 3) << 3);
            if (withLength) v[n] = (uint)data.Length;
            return v;
        }

        private static byte[] ToBytes(uint[] v, bool withLength)
        {
            long n = (long)v.Length << 2;
            if (withLength)
            {
                long m = v[v.Length - 1];
                // The stored length must leave 0 to 3 spare bytes before the length word. For
                // example, 5 plain bytes become 3 words (12 bytes), and 5 lies within 12−7 to
                // 12−4.
                if (m > n - 4 || m < n - 7) return null;
                n = m;
            }
            var b = new byte[n];
            for (int i = 0; i < n; i++) b[i] = (byte)(v[i >> 2] >> ((i & 3) << 3));
            return b;
        }
    }
}
