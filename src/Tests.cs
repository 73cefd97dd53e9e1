/*
 * Runs a fixed chain of self-checks: code extraction, success-text recognition, OCR whitespace
 * compaction, look-alike matching, and OCR of a rendered image. Each passing check appends a PASS
 * line to results, and the lines are written to self-test.txt in the application's base directory.
 * The first exception stops the chain, appends a FAIL line and sets exit code 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;

internal static class Tests
{
    public static void Run()
    {
        var results = new List<string>();
        try
        {
            // Of the six tokens, only two distinct codes may survive: the duplicate, the 5- and
            // 9-character bodies, and the lowercase prefix are all expected to be dropped.
            List<string> codes = Codes.Parse("NG-ByLc47RZ NG-ByLc47RZ NG-gMto7mLT NG-short NG-123456789 ng-12345678");
            if (codes.Count != 2) throw new Exception("Code validation/dedup failed");
            // Checking codes[1] confirms first-seen order and mixed case are kept; "xNG-12345678"
            // must yield nothing, so a code glued to a preceding character is not extracted.
            if (codes[1] != "NG-gMto7mLT" || Codes.Parse("xNG-12345678").Count != 0) throw new Exception("Code validation/dedup failed");
            results.Add("PASS extraction, strict length, case preservation, deduplication");

            var success = new ScreenText { Text = "Congratulations You got a new key" };
            if (!success.Has(new[] { "Congratulations" })
                || new ScreenText { Text = "Invalid code" }.Has(new[] { "Congratulations" }))
                throw new Exception("Success classifier failed");
            results.Add("PASS success recognition");

            if (Codes.Compact("NG- ByLc47RZ") != "NG-ByLc47RZ") throw new Exception("OCR normalization failed");
            if (Codes.Compact("NG - ByLc47RZ NG-gMto7mLT") != "NG-ByLc47RZ NG-gMto7mLT") throw new Exception("OCR normalization failed");
            results.Add("PASS OCR whitespace normalization");

            // The first two pairs differ only by a zero/o look-alike, either way round, and must match. A truly different
            // character or a doubled code must not.
            if (!Codes.ScreenMatches("NG-u2Jii05b", "NG-u2Jiio5b")
                || !Codes.ScreenMatches("NG-u2Jiio5b", "NG-u2Jii05b")
                || Codes.ScreenMatches("NG-u2Jiia5b", "NG-u2Jiio5b")
                || Codes.ScreenMatches("NG-ByLc47RZNG-ByLc47RZ", "NG-ByLc47RZ"))
                throw new Exception("OCR lookalike guard failed");
            results.Add("PASS OCR lookalikes; changed and concatenated codes rejected");

            var reader = new Reader();
            using (var bitmap = new Bitmap(900, 250))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (var font = new Font("Segoe UI", 28f))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawString("Congratulations\nNG-ByLc47RZ", font, Brushes.Black, 20f, 20f);
                }
                // GetAwaiter().GetResult() blocks until Read finishes and rethrows its exception
                // directly rather than wrapped in an AggregateException.
                ScreenText read = Task.Run(() => reader.Read(bitmap)).GetAwaiter().GetResult();
                // Compact is applied because OCR may split the code around the hyphen, as the
                // normalization checks above expect.
                if (!read.Has(new[] { "Congratulations" }) || !Codes.Compact(read.Text).Contains("NG-ByLc47RZ"))
                    throw new Exception("Windows OCR failed: " + read.Text);
                results.Add("PASS Windows OCR on synthetic image");
            }

            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "self-test.txt"), results);
        }
        catch (Exception e)
        {
            results.Add("FAIL " + e);
            // Writing the partial list records which checks passed before the failure.
            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "self-test.txt"), results);
            Environment.ExitCode = 1;
        }
    }
}
