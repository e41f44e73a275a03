/*
 * Helpers for server messages: decodes Protobuf bytes into a new message and hashes text to hex
 * MD5.
 */
using System.Security.Cryptography;
using System.Text;
using Google.Protobuf;

public static class NetUtilsEx
{
    public static T Deserialize<T>(byte[] data) where T : IMessage<T>, new()
    {
        T msg = new T();
        msg.MergeFrom(data);
        return msg;
    }

    // Lower-case hex MD5 of the UTF-8 text.
    public static string Md5Sum(string str)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(str));
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash)
        {
            // x2 writes each byte as two lower-case digits, so 16 bytes give 32 characters.
            sb.Append(b.ToString("x2"));
        }

        return sb.ToString();
    }
}
