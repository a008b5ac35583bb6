using System;
using System.Text;

/// <summary>
/// A reversible text encoding for values kept in memory: the UTF-8 bytes XORed with a key, then
/// Base64.
/// </summary>
public static class B64X
{
    private static readonly byte[] Key = Encoding.UTF8.GetBytes("B64X");

    public static string Encode(string value)
    {
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(value)));
    }

    public static string Decode(string value)
    {
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(value)));
    }

    private static byte[] Xor(byte[] bytes)
    {
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= Key[i % Key.Length];
        }
        return bytes;
    }
}
