// Stand-in for Crystal Reports' CrystalDecisions.Windows.Forms viewer: shows the report's data tables in a grid,
// with the viewer's own Print and Export buttons.
using System;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly ComboBox cboTable = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ToolStrip tools = new ToolStrip { Dock = DockStyle.Top };
        private object reportSource;

        public CrystalReportViewer()
        {
            Controls.Add(grid);
            Controls.Add(cboTable);
            Controls.Add(tools);
            tools.Items.Add("Print", null, (s, e) => PrintReport());
            tools.Items.Add("Export", null, (s, e) => ExportReport());
            cboTable.SelectedIndexChanged += (s, e) => grid.DataSource = cboTable.SelectedItem;
            cboTable.Format += (s, e) => e.Value = ((DataTable)e.ListItem).TableName;
        }

        public int ActiveViewIndex { get; set; }
        public bool DisplayGroupTree { get; set; }
        public string SelectionFormula { get; set; }
        public string ViewTimeSelectionFormula { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public bool ShowTextSearchButton { get; set; }

        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                cboTable.Items.Clear();
                if (value is ReportDocument report)
                    foreach (DataTable t in report.DataSource.Tables) cboTable.Items.Add(t);
                if (cboTable.Items.Count > 0) cboTable.SelectedIndex = 0;
            }
        }

        public void PrintReport()
        {
            ((ReportDocument)reportSource).PrintToPrinter(1, false, 0, 0);
        }

        /// <summary>Asks for a file and exports the report to it, as PDF, Excel or Word by the type picked.</summary>
        public void ExportReport()
        {
            using (var sfd = new SaveFileDialog { Filter = "Adobe Acrobat|*.pdf|Excel Files|*.xls|Word|*.doc" })
            {
                if (sfd.ShowDialog() != DialogResult.OK) return;
                var formats = new[] { ExportFormatType.PortableDocFormat, ExportFormatType.Excel, ExportFormatType.WordForWindows };
                ((ReportDocument)reportSource).ExportToDisk(formats[sfd.FilterIndex - 1], sfd.FileName);
            }
        }
    }
}
