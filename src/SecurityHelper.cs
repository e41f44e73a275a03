using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Reversible string encryption for save data: AES with a key made from the given password,
/// written as Base64.
/// </summary>
public static class SecurityHelper
{
    private static Aes Create(string key)
    {
        var aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
        aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(key));
        return aes;
    }

    public static string SEncryptString(string plain, string key)
    {
        using var aes = Create(key);
        var bytes = Encoding.UTF8.GetBytes(plain);
        return Convert.ToBase64String(aes.EncryptCbc(bytes, aes.IV));
    }

    public static string SDecryptString(string cipher, string key)
    {
        using var aes = Create(key);
        return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipher), aes.IV));
    }
}
