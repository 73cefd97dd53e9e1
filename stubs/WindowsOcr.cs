// Stand-in for Windows OCR, which exists only on Windows: it hands the image to the tesseract command.
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Windows.Media.Ocr
{
    internal class OcrEngine
    {
        public static OcrEngine TryCreateFromUserProfileLanguages()
        {
            // Always returns an engine here, unlike Windows, which gives null when no user profile
            // language is supported.
            return new OcrEngine();
        }

        public Task<OcrResult> RecognizeAsync(Graphics.Imaging.SoftwareBitmap bitmap)
        {
            return Task.Run(() =>
            {
                var start = new ProcessStartInfo("tesseract", "stdin stdout")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true
                };
                using (Process tesseract = Process.Start(start))
                {
                    tesseract.StandardInput.BaseStream.Write(bitmap.Image, 0, bitmap.Image.Length);
                    tesseract.StandardInput.Close();
                    string text = tesseract.StandardOutput.ReadToEnd();
                    tesseract.WaitForExit();
                    return new OcrResult { Text = text.Trim() };
                }
            });
        }
    }

    internal class OcrResult
    {
        public string Text { get; set; }
    }
}

namespace Windows.Graphics.Imaging
{
    internal class BitmapDecoder
    {
        private byte[] image;

        public static Task<BitmapDecoder> CreateAsync(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            // Keeps the raw PNG bytes without decoding them, unlike the Windows decoder, which
            // decodes them into pixels.
            return Task.FromResult(new BitmapDecoder { image = copy.ToArray() });
        }

        public Task<SoftwareBitmap> GetSoftwareBitmapAsync()
        {
            return Task.FromResult(new SoftwareBitmap { Image = image });
        }
    }

    internal class SoftwareBitmap
    {
        public byte[] Image { get; set; }
    }
}

namespace System.IO
{
    internal static class WindowsRuntimeStreamExtensions
    {
        public static Stream AsRandomAccessStream(this Stream stream)
        {
            return stream;
        }
    }
}
