/*
 * Runs OCR on a GDI+ bitmap: saves it as PNG in memory, decodes that into a SoftwareBitmap and
 * returns the recognised text in a ScreenText.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using Windows.Graphics.Imaging;
using Windows.Media.Ocr;

internal class Reader
{
    public async Task<ScreenText> Read(Bitmap bitmap)
    {
        OcrEngine engine = OcrEngine.TryCreateFromUserProfileLanguages();
        using (var stream = new MemoryStream())
        {
            bitmap.Save(stream, ImageFormat.Png);
            // Rewind after saving so the decoder reads the PNG from its start.
            stream.Position = 0;
            BitmapDecoder decoder = await BitmapDecoder.CreateAsync(stream.AsRandomAccessStream());
            SoftwareBitmap softwareBitmap = await decoder.GetSoftwareBitmapAsync();
            OcrResult result = await engine.RecognizeAsync(softwareBitmap);
            return new ScreenText { Text = result.Text };
        }
    }
}
