// Stand-in for the mobile-CA signing app (ZZXApp.exe) that ucQRCodeSignature starts beside the program.
// It does not talk to a phone or a signing service: it reads the awaiting file named in the XML
// settings, adds one seal and writes the result to the save path and name given, then exits.
using System;
using System.IO;
using System.Xml;

internal static class Program
{
    private static int Main(string[] args)
    {
        try
        {
            XmlDocument settings = new XmlDocument();
            settings.Load(args[0]);
            XmlElement file = (XmlElement)settings.SelectSingleNode("/signfile");
            byte[] sealedPdf = Seal.Add(File.ReadAllBytes(file.GetAttribute("awaitingSignatureFilePath")), "");
            File.WriteAllBytes(Path.Combine(file.GetAttribute("signatureFileSavePath"), file.GetAttribute("signatureFileName")), sealedPdf);
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("ZZXApp: " + ex.Message);
            return 1;
        }
    }
}
