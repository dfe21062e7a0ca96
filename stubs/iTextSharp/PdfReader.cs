// Stand-in for iTextSharp's iTextSharp.text.pdf.PdfReader, which no registry here serves:
// only the members that ExtractPdfText calls. The work is handed to the PdfPig package.
using System;
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        internal readonly PdfDocument Document;

        public PdfReader(string filename)
        {
            Document = PdfDocument.Open(filename);
        }

        public int NumberOfPages
        {
            get { return Document.NumberOfPages; }
        }

        public void Dispose()
        {
            Document.Dispose();
        }
    }
}
