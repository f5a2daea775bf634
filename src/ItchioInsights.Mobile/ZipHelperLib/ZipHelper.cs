using System.IO;
using System.IO.Compression;
using System.Text;

namespace ZipHelperLib
{
    /// <summary>
    /// Turns the gzip body of the metrics download back into its UTF-8 JSON text.
    /// </summary>
    public static class ZipHelper
    {
        public static string Unzip(byte[] bytes)
        {
            using var input = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress);
            using var reader = new StreamReader(input, Encoding.UTF8);
            return reader.ReadToEnd();
        }
    }
}
