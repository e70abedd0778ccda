using System.Windows.Forms;

namespace MINONO.Shared.Forms
{
	/// <summary>
	/// Shows a PDF file in the PDF control.
	/// </summary>
	public class frmViewPDF : Form
	{
		private AxAcroPDFLib.AxAcroPDF axPDF;

		public frmViewPDF(string strFile, string strTitle, string strPage)
		{
			axPDF = new AxAcroPDFLib.AxAcroPDF { Dock = DockStyle.Fill, Name = "axPDF" };
			Controls.Add(axPDF);
			Name = "frmViewPDF";
			Text = strTitle != "" ? strTitle : strFile;
			ClientSize = new System.Drawing.Size(600, 700);
			axPDF.LoadFile(strFile);
		}
	}
}
