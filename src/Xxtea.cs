/*
 * Encrypt turns the UTF-8 bytes into little-endian words plus a trailing word holding the byte
 * count, runs the XXTEA rounds in place with Key, and writes every word out as Base64. Decrypt
 * undoes each step: Base64 to words with no count added, the inverse rounds, then bytes cut to the
 * count in the last word, which drops the zero padding of a partly filled word.
 */
using System;
using System.Text;

/// <summary>
/// XXTEA (Corrected Block TEA) over UTF-8 text with the program's own key, written as Base64, so the
/// save keys and values are not plain text. Decrypt(Encrypt(s)) == s.
/// </summary>
public static class Xxtea
{
    private const uint Delta = 0x9E3779B9;
    /// <summary>
    /// Mx indexes Key with (p &amp; 3) ^ e, which is always 0 to 3, so the key must be 16 bytes to
    /// give four words.
    /// </summary>
    private static readonly uint[] Key = ToUInts(Encoding.UTF8.GetBytes("FrontierWarSave!"), false);

    public static string Encrypt(string s)
    {
        byte[] data = Encoding.UTF8.GetBytes(s);
        if (data.Length == 0)
        {
            return s;
        }
        return Convert.ToBase64String(ToBytes(Encrypt(ToUInts(data, true)), false));
    }

    public static string Decrypt(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return s;
        }
        return Encoding.UTF8.GetString(ToBytes(Decrypt(ToUInts(Convert.FromBase64String(s), false)), true));
    }

    private static uint Mx(uint sum, uint y, uint z, int p, uint e)
    {
        return (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (Key[(p & 3) ^ e] ^ z));
    }

    private static uint[] Encrypt(uint[] v)
    {
        int n = v.Length - 1;
        uint z = v[n], y, sum = 0;
        // Rounds shrink as the data grows: "abc" gives one data word plus the count word, so n = 1
        // and 6 + 52 / 2 = 32 rounds; there are never fewer than 6.
        for (int q = 6 + 52 / (n + 1); q > 0; q--)
        {
            sum += Delta;
            uint e = (sum >> 2) & 3;
            int p;
            for (p = 0; p < n; p++)
            {
                y = v[p + 1];
                z = v[p] += Mx(sum, y, z, p, e);
            }
            y = v[0];
            z = v[n] += Mx(sum, y, z, p, e);
        }
        return v;
    }

    private static uint[] Decrypt(uint[] v)
    {
        int n = v.Length - 1;
        uint z, y = v[0];
        // Delta is odd, so the wrapping sum first reaches zero only after as many subtractions as
        // Encrypt made rounds.
        uint sum = unchecked((uint)(6 + 52 / (n + 1)) * Delta);
        while (sum != 0)
        {
            uint e = (sum >> 2) & 3;
            int p;
            for (p = n; p > 0; p--)
            {
                z = v[p - 1];
                y = v[p] -= Mx(sum, y, z, p, e);
            }
            z = v[n];
            y = v[0] -= Mx(sum, y, z, p, e);
            sum -= Delta;
        }
        return v;
    }

    /// <summary>
    /// Packs bytes into little-endian words; with the length, a last word holds the byte count.
    /// </summary>
    private static uint[] ToUInts(byte[] data, bool withLength)
    {
        int n = (data.Length + 3) / 4;
        uint[] result = new uint[withLength ? n + 1 : n];
        for (int i = 0; i < data.Length; i++)
        {
            result[i >> 2] |= (uint)data[i] << ((i & 3) << 3);
        }
        if (withLength)
        {
            result[n] = (uint)data.Length;
        }
        return result;
    }

    private static byte[] ToBytes(uint[] data, bool withLength)
    {
        // Input that did not come from Encrypt can hold a count larger than its words, and the
        // loop then throws.
        int length = withLength ? (int)data[data.Length - 1] : data.Length << 2;
        byte[] result = new byte[length];
        for (int i = 0; i < length; i++)
        {
            result[i] = (byte)(data[i >> 2] >> ((i & 3) << 3));
        }
        return result;
    }
}
