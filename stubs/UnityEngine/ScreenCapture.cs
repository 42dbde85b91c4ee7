// Stand-in for UnityEngine.ScreenCapture: nothing is drawn, so a screenshot is a blank (black) PNG of the
// screen's size, written to the given path.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        /// <summary>
        /// Writes the file at once, while Unity saves the screenshot only after the frame has
        /// rendered; here the image is always black.
        /// </summary>
        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, BlankPng(Screen.width, Screen.height)); }

        static byte[] BlankPng(int width, int height)
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            PutInt(header, 0, width);
            PutInt(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            byte[] typed = new byte[4 + data.Length];
            System.Array.Copy(head, 4, typed, 0, 4);
            System.Array.Copy(data, 0, typed, 4, data.Length);
            byte[] tail = new byte[4];
            PutInt(tail, 0, (int)Crc32.Compute(typed, 0, typed.Length));
            s.Write(tail, 0, 4);
        }
    }
}
