// Part of the Crystal Reports and Word stand-ins: writes text lines as a minimal PDF.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CrystalDecisions.Shared
{
    public static class PdfText
    {
        const int LinesPerPage = 60;

        public static void Write(string fileName, IEnumerable<string> lines)
        {
            var pages = lines.Select((l, i) => new { l, i }).GroupBy(x => x.i / LinesPerPage, x => x.l).Select(g => g.ToList()).ToList();
            if (pages.Count == 0) pages.Add(new List<string>());
            var objects = new List<string>();
            string kids = string.Join(" ", pages.Select((p, i) => (4 + i * 2) + " 0 R"));
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>");
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 9 Tf 11 TL 36 760 Td\n");
                foreach (string line in page)
                    content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ") + ") Tj T*\n");
                content.Append("ET");
                int contentObj = objects.Count + 2;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + contentObj + " 0 R >>");
                objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }
            var enc = Encoding.GetEncoding(1252);
            using (var ms = new MemoryStream())
            {
                var offsets = new List<long>();
                void put(string s) { var b = enc.GetBytes(s); ms.Write(b, 0, b.Length); }
                put("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(ms.Position);
                    put((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = ms.Position;
                put("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long o in offsets) put(o.ToString("D10") + " 00000 n \n");
                put("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                File.WriteAllBytes(fileName, ms.ToArray());
            }
        }
    }
}
