// Stand-in for Microsoft Word's interop: opens a document as its text lines and saves it as PDF or text.
using System.Collections.Generic;
using System.IO;
using CrystalDecisions.Shared;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatText = 2, wdFormatPDF = 17 }

    public class Application
    {
        public Documents Documents { get; } = new Documents();
        public bool Visible { get; set; }
        public void Quit() { }
    }

    public class Documents
    {
        /// <summary>
        /// Reads the file as plain text lines, unlike Word, which parses the document's own format.
        /// </summary>
        public Document Open(object FileName) => new Document(File.ReadAllLines((string)FileName));
    }

    public class Document
    {
        private readonly IList<string> lines;

        internal Document(IList<string> lines) { this.lines = lines; }

        public void SaveAs2(object FileName, object FileFormat)
        {
            if ((WdSaveFormat)FileFormat == WdSaveFormat.wdFormatPDF)
                PdfText.Write((string)FileName, lines);
            else
                File.WriteAllLines((string)FileName, lines);
        }

        public void Close() { }
    }
}
