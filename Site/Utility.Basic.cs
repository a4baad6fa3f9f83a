using System;
using System.Text;

public static partial class Utility
{
    /// <summary>
    /// A user key or product key for a page's query string: its UTF-8 bytes, each XORed with the
    /// key's bytes in turn, as hex. BasicDecrypt undoes it with the same key (UserKeyEncryptBasicKey).
    /// </summary>
    public static string BasicEncrypt(string text, string key)
    {
        byte[] bytes = Xor(Encoding.UTF8.GetBytes(text), key);
        return BitConverter.ToString(bytes).Replace("-", "");
    }

    public static string BasicDecrypt(string text, string key)
    {
        byte[] bytes = new byte[text.Length / 2];
        for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
        return Encoding.UTF8.GetString(Xor(bytes, key));
    }

    static byte[] Xor(byte[] bytes, string key)
    {
        byte[] k = Encoding.UTF8.GetBytes(key ?? "");
        for (int i = 0; k.Length > 0 && i < bytes.Length; i++) bytes[i] ^= k[i % k.Length];
        return bytes;
    }
}
