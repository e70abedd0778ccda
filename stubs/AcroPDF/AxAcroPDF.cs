// Stand-in for Adobe Reader's PDF control: loads a PDF file and shows its name, size and page count.
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxAcroPDFLib
{
    public class AxAcroPDF : UserControl
    {
        private readonly Label lblInfo = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public AxAcroPDF() { Controls.Add(lblInfo); }

        public int PageCount { get; private set; }

        public bool LoadFile(string fileName)
        {
            var info = new FileInfo(fileName);
            if (!info.Exists) return false;
            string text = Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(fileName));
            PageCount = Regex.Matches(text, @"/Type\s*/Page(?!s)").Count;
            lblInfo.Text = info.Name + "\n" + info.Length + " bytes\n" + PageCount + " page(s)";
            return true;
        }
    }
}
