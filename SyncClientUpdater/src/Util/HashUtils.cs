/*
 * Computes SHA-256 digests of strings, byte arrays, files and streams and returns them as
 * uppercase hexadecimal.
 */
using System.Security.Cryptography;

namespace SyncClientUpdater.Util;

internal static class HashUtils
{
    public static string GetSHA256HexString(this string s)
    {
        // The string is encoded as UTF-8 before hashing, so the result depends on that encoding.
        return GetSHA256HexString(System.Text.Encoding.UTF8.GetBytes(s));
    }

    public static string GetSHA256HexString(byte[] buffer)
    {
        // A SHA-256 digest is 32 bytes, which gives 64 hex characters.
        return Convert.ToHexString(SHA256.HashData(buffer));
    }

    public static string HashWithSha256(FileInfo file)
    {
        // The file is opened read-only while still allowing other readers. It is read through a
        // 4,194,304-byte buffer, which is 1024 × 1024 × 4.
        using var stream =
            new BufferedStream(file.Open(FileMode.Open, FileAccess.Read, FileShare.Read),
                bufferSize: 1024 * 1024 * 4);
        return HashWithSha256(stream);
    }

    public static string HashWithSha256(Stream stream)
    {
        using SHA256 sha256Hash = SHA256.Create();
        // The hash covers the stream from its current position to its end.
        return Convert.ToHexString(sha256Hash.ComputeHash(stream));
    }
}
