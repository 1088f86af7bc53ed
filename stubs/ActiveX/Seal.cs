// Stand-in seal shared by the viewer stand-ins and the ZZXApp stand-in: a seal is a signature
// dictionary (/Type /Sig) appended to the PDF as an incremental update. No signature is computed.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

internal static class Seal
{
    private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

    /// <summary>The number of signature dictionaries in the PDF.</summary>
    internal static int Count(byte[] pdf)
    {
        return Regex.Matches(Latin1.GetString(pdf), @"/Type\s*/Sig\b").Count;
    }

    /// <summary>The PDF with one seal carrying <paramref name="text"/> added after its last trailer.</summary>
    internal static byte[] Add(byte[] pdf, string text)
    {
        string s = Latin1.GetString(pdf);
        int number = int.Parse(Last(s, @"/Size\s+(\d+)"));
        string name = "FEFF" + BitConverter.ToString(Encoding.BigEndianUnicode.GetBytes(text ?? "")).Replace("-", "");
        string seal = "\n" + number + " 0 obj\n<< /Type /Sig /Filter /Adobe.PPKLite /Name <" + name + "> /M (D:"
            + DateTime.Now.ToString("yyyyMMddHHmmss") + ") >>\nendobj\n";
        string update = seal + "xref\n" + number + " 1\n" + (pdf.Length + 1).ToString("D10") + " 00000 n \ntrailer\n<< /Size "
            + (number + 1) + " /Root " + Last(s, @"/Root\s+(\d+\s+\d+\s+R)") + " /Prev " + Last(s, @"startxref\s+(\d+)")
            + " >>\nstartxref\n" + (pdf.Length + seal.Length) + "\n%%EOF\n";
        return pdf.Concat(Latin1.GetBytes(update)).ToArray();
    }

    private static string Last(string pdf, string pattern)
    {
        MatchCollection found = Regex.Matches(pdf, pattern);
        if (found.Count == 0)
        {
            throw new InvalidDataException("Not a PDF with a cross-reference trailer.");
        }
        return found[found.Count - 1].Groups[1].Value;
    }
}
