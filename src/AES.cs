using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-256 of text with a key and IV derived from a password and a salt (PBKDF2); the cipher text
/// is Base64.
/// </summary>
public static class AES
{
    public static string Encrypt(string text, string password, string salt)
    {
        using (var aes = Create(password, salt))
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(aes.EncryptCbc(plain, aes.IV));
        }
    }

    /// <summary>
    /// The empty string, a key that was never saved, decrypts to the empty string.
    /// </summary>
    public static string Decrypt(string text, string password, string salt)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        using (var aes = Create(password, salt))
        {
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), aes.IV));
        }
    }

    private static Aes Create(string password, string salt)
    {
        byte[] bytes = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes(salt),
            1000, HashAlgorithmName.SHA256, 48);
        var aes = Aes.Create();
        aes.Key = bytes[..32];
        aes.IV = bytes[32..];
        return aes;
    }
}
