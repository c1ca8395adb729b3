// Stand-in for the PDFMosaic library (not served by any package registry here):
// only the members that the program calls. The PDF reading is handed on to PdfPig.
using System.Collections.Generic;
using System.IO;
using PDFMosaic.Exceptions;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using UglyToad.PdfPig.Exceptions;

namespace PDFMosaic
{
    public class PDFDocument
    {
        public List<PDFPage> Pages = new List<PDFPage>();

        public PDFDocument(string file) : this(file, "")
        {
        }

        //Reads the text of every page; a missing or wrong password throws PDFWrongPasswordException...
        public PDFDocument(string file, string password)
        {
            try
            {
                using (PdfDocument Document = PdfDocument.Open(file, new ParsingOptions { Password = password }))
                {
                    foreach (Page Page in Document.GetPages())
                    {
                        Pages.Add(new PDFPage(ContentOrderTextExtractor.GetText(Page)));
                    }
                }
            }
            catch (PdfDocumentEncryptedException Exception)
            {
                throw new PDFWrongPasswordException(Exception.Message);
            }
        }

        //Writes the text of all pages into one text file...
        public void SaveAsText(string file)
        {
            using (StreamWriter sw = new StreamWriter(file))
            {
                foreach (PDFPage Page in Pages)
                {
                    sw.WriteLine(Page.GetText());
                }
            }
        }
    }

    public class PDFPage
    {
        private string Text;

        public PDFPage(string text)
        {
            Text = text;
        }

        public string GetText()
        {
            return Text;
        }
    }
}

namespace PDFMosaic.Exceptions
{
    public class PDFWrongPasswordException : System.Exception
    {
        public PDFWrongPasswordException(string message) : base(message)
        {
        }
    }
}
