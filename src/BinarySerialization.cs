using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// Compresses text for sending to the server.
/// </summary>
public static class BinarySerialization
{
    /// <summary>
    /// The GZip of the text's UTF-8 bytes.
    /// </summary>
    public static byte[] Zip(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        using (MemoryStream output = new MemoryStream())
        {
            using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
            {
                gzip.Write(bytes, 0, bytes.Length);
            }
            return output.ToArray();
        }
    }
}
