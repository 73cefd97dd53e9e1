/*
 * Finds NG- codes in text such as OCR output, normalises spacing around hyphens and compares codes
 * read from a screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

internal static class Codes
{
    public static List<string> Parse(string text)
    {
        // Exactly eight letters or digits with none touching either side, so NG-ABCD12345 gives
        // nothing; repeated codes are dropped.
        return Regex.Matches(text, "(?<![A-Za-z0-9])NG-[A-Za-z0-9]{8}(?![A-Za-z0-9])")
            .Cast<Match>().Select(match => match.Value).Distinct().ToList();
    }

    public static string Compact(string text)
    {
        return Regex.Replace(text, @"\s*-\s*", "-");
    }

    public static bool ScreenMatches(string screen, string code)
    {
        // Zero and lowercase o count as equal; capital O does not.
        return screen.Replace('0', 'o') == code.Replace('0', 'o');
    }
}
