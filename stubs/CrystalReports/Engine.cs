// Stand-in for Crystal Reports' CrystalDecisions.CrystalReports.Engine: a report is its data tables;
// export writes them as text lines (a minimal PDF for PDF), print sends the lines to the printer.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using PaperSize = CrystalDecisions.Shared.PaperSize;
using System.IO;
using System.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Table
    {
        public string Name { get; internal set; }
    }

    public class Tables
    {
        internal readonly List<Table> items = new List<Table>();
        public Table this[string name] => items.First(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        public int Count => items.Count;
    }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; } = new PrinterSettings().PrinterName;
        public PaperSize PaperSize { get; set; }
        public PaperOrientation PaperOrientation { get; set; }
    }

    public class ReportDocument
    {
        public Database Database { get; } = new Database();
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public PrintOptions PrintOptions { get; } = new PrintOptions();
        public DataSet DataSource { get; private set; } = new DataSet();

        public void SetDataSource(DataSet data) { DataSource = data; }

        /// <summary>The report's data as text: per table its name, a header line and the rows, tab-separated.</summary>
        public IEnumerable<string> GetLines()
        {
            foreach (DataTable t in DataSource.Tables)
            {
                yield return t.TableName;
                yield return string.Join("\t", t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                foreach (DataRow r in t.Rows)
                    yield return string.Join("\t", r.ItemArray.Select(v => Convert.ToString(v)));
            }
        }

        public void Export()
        {
            // Only disk files are handled here, whereas Crystal Reports can also export to other
            // destinations such as mail or Exchange folders.
            if (ExportOptions.ExportDestinationType != ExportDestinationType.DiskFile)
                throw new InvalidOperationException("Only disk file export is supported.");
            ExportToDisk(ExportOptions.ExportFormatType, ((DiskFileDestinationOptions)ExportOptions.DestinationOptions).DiskFileName);
        }

        public void ExportToDisk(ExportFormatType format, string fileName)
        {
            // Crystal Reports renders the designed report layout in each format; here PDF gets the
            // raw table lines, and every other format gets a plain text file of them.
            if (format == ExportFormatType.PortableDocFormat)
                PdfText.Write(fileName, GetLines());
            else
                File.WriteAllLines(fileName, GetLines());
        }

        /// <summary>
        /// The collated, startPage and endPage arguments are ignored here, and PaperSize is never
        /// applied, whereas Crystal Reports prints only the requested page range.
        /// </summary>
        public void PrintToPrinter(int copies, bool collated, int startPage, int endPage)
        {
            var lines = new Queue<string>(GetLines());
            using (var doc = new PrintDocument())
            {
                doc.PrinterSettings.PrinterName = PrintOptions.PrinterName;
                doc.PrinterSettings.Copies = (short)Math.Max(1, copies);
                doc.DefaultPageSettings.Landscape = PrintOptions.PaperOrientation == PaperOrientation.Landscape;
                using (var font = new Font(FontFamily.GenericMonospace, 9))
                {
                    doc.PrintPage += (s, e) =>
                    {
                        float y = e.MarginBounds.Top;
                        while (lines.Count > 0 && y + font.Height <= e.MarginBounds.Bottom)
                        {
                            e.Graphics.DrawString(lines.Dequeue(), font, Brushes.Black, e.MarginBounds.Left, y);
                            y += font.Height;
                        }
                        e.HasMorePages = lines.Count > 0;
                    };
                    doc.Print();
                }
            }
        }
    }

    /// <summary>A generated report: its table names come from the report file.</summary>
    public class ReportClass : ReportDocument
    {
        protected ReportClass(params string[] tableNames)
        {
            foreach (string name in tableNames)
                Database.Tables.items.Add(new Table { Name = name });
        }
    }
}
