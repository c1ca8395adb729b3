using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

//The program keeps its state in static fields, so the tests run one at a time...
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDF2TextConverter.Tests
{
    //Files that the tests convert, made anew in a folder of each test's own...
    public static class TestFiles
    {
        public static string NewFolder()
        {
            string Folder = Path.Combine(Path.GetTempPath(), "pdf2text-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            return Folder;
        }

        //Writes a PDF whose pages show the given lines of text...
        public static string Pdf(string FileName, params string[] Pages)
        {
            List<string> Objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", "", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            List<string> Kids = new List<string>();
            foreach (string Text in Pages)
            {
                string Content = "BT /F1 24 Tf 72 700 Td (" + Text + ") Tj ET";
                Objects.Add("<< /Length " + Content.Length + " >>\nstream\n" + Content + "\nendstream");
                Objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents " + Objects.Count + " 0 R /Resources << /Font << /F1 3 0 R >> >> >>");
                Kids.Add(Objects.Count + " 0 R");
            }
            Objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", Kids) + "] /Count " + Kids.Count + " >>";

            StringBuilder Pdf = new StringBuilder("%PDF-1.4\n");
            StringBuilder Xref = new StringBuilder("xref\n0 " + (Objects.Count + 1) + "\n0000000000 65535 f \n");
            for (int i = 0; i < Objects.Count; i++)
            {
                Xref.Append(Pdf.Length.ToString("D10") + " 00000 n \n");
                Pdf.Append((i + 1) + " 0 obj\n" + Objects[i] + "\nendobj\n");
            }
            int XrefOffset = Pdf.Length;
            Pdf.Append(Xref).Append("trailer\n<< /Size " + (Objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + XrefOffset + "\n%%EOF\n");
            File.WriteAllText(FileName, Pdf.ToString(), Encoding.ASCII);
            return FileName;
        }

        //Writes a PDF that opens only with the user password (qpdf)...
        public static string EncryptedPdf(string FileName, string Password, string Text)
        {
            string Plain = Pdf(FileName + ".plain", Text);
            Process Qpdf = Process.Start(new ProcessStartInfo("qpdf", "--encrypt " + Password + " owner 256 -- \"" + Plain + "\" \"" + FileName + "\"") { UseShellExecute = false });
            Qpdf.WaitForExit();
            File.Delete(Plain);
            return FileName;
        }

        //Runs the command line as Main does and returns what it printed...
        public static string CommandLine(params string[] Args)
        {
            LogFileHandler.Errors.Clear();
            LogFileHandler.Result.Clear();
            TextWriter Out = Console.Out;
            StringWriter Printed = new StringWriter();
            Console.SetOut(Printed);
            try
            {
                ConsoleMethods.CommandLineParser(Args);
            }
            finally
            {
                Console.SetOut(Out);
            }
            return Printed.ToString();
        }
    }
}
