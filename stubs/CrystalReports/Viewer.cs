// Stand-in for Crystal Reports' CrystalDecisions.Windows.Forms viewer: shows the report's data tables in a grid.
using System;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly ComboBox cboTable = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private object reportSource;

        public CrystalReportViewer()
        {
            Controls.Add(grid);
            Controls.Add(cboTable);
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
    }
}
