// Stand-in for iTextSharp's iTextSharp.text.pdf.parser.PdfTextExtractor, which no registry
// here serves: only GetTextFromPage, handed to PdfPig's ContentOrderTextExtractor, which keeps
// the page's lines.
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        public static string GetTextFromPage(PdfReader reader, int pageNumber)
        {
            return ContentOrderTextExtractor.GetText(reader.Document.GetPage(pageNumber));
        }
    }
}
