/*
 * Holds OCR text and checks, case-sensitively, whether any given phrase appears in it.
 */
using System.Linq;

internal class ScreenText
{
    public string Text { get; set; }

    public bool Has(string[] phrases)
    {
        return phrases.Any(Text.Contains);
    }
}
