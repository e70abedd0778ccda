/*
 * Binds a DataGridView to a DataTable from an array of ColumnFormat records. The Column* methods
 * find entries by column name, ignoring case, and set their fields. BindToTable then builds one
 * grid column per table column from these entries: it hides and locks any column the array does
 * not name, and sizes each visible column from its header and first rows. The grid helpers read
 * and change the bound table through GetTable. The export methods write the visible columns, in
 * display order, as tab-separated text to a file the user chooses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MINONO.Shared
{
	/// <summary>
	/// The DataGridView counterpart of DGTools: describe the columns by name, then bind a grid to a
	/// table with those formats in one call.
	/// </summary>
	public static class DGVTools
	{
		/// <summary>
		/// Chooses the header back colour in HeaderColor; NoColor leaves the header as the grid
		/// draws it.
		/// </summary>
		public enum ColumnHeaderColor { NoColor, EditatbleColor, OnlyUpdatableColor, ReadOnlyColor }

		/// <summary>How one column of the table is shown.</summary>
		public class ColumnFormat
		{
			/// <summary>
			/// The table column this entry describes, matched ignoring case; HeaderName starts as
			/// the same text.
			/// </summary>
			public string ColumnName;
			public string HeaderName;
			public bool Hide;
			public int MinWidth;
			public string Format;
			public bool IsDate;
			/// <summary>
			/// Set together with IsDate by ColumnCalendar; FormatColumn reads only IsDate.
			/// </summary>
			public bool IsCalendar;
			public bool IsCheckBox;
			public bool CenterAlign;
			public bool HotKey;
			/// <summary>
			/// Columns start read-only; only ColumnReadOnly and ColumnNotReadOnly make them
			/// editable.
			/// </summary>
			public bool ReadOnly = true;
			public bool IsButton;
			/// <summary>
			/// An image turns the column into an image column, ahead of IsButton and IsCheckBox in
			/// CreateColumn.
			/// </summary>
			public Image Image;
			public ColumnHeaderColor HeaderColor;
		}

		/// <summary>
		/// Only this many rows are measured per column, so sizing a large table stays cheap.
		/// </summary>
		private const int MAX_ROWS_TO_SIZE = 15;

		#region Column formats

		public static ColumnFormat[] ColumnFormatFromString(string[] arrColumns)
		{
			// Null names are skipped, so the result can be shorter than the input array.
			return arrColumns.Where(c => c != null).Select(c => new ColumnFormat { ColumnName = c, HeaderName = c }).ToArray();
		}

		/// <summary>
		/// Every entry with a matching name gets the action, so duplicate names are all changed; a
		/// name with no entry is ignored without error.
		/// </summary>
		private static void Set(ColumnFormat[] cf, string strColumn, Action<ColumnFormat> action)
		{
			foreach (ColumnFormat f in cf)
				if (string.Equals(f.ColumnName, strColumn, StringComparison.OrdinalIgnoreCase))
					action(f);
		}

		private static void Set(ColumnFormat[] cf, string[] arrColumns, Action<ColumnFormat> action)
		{
			// A null array changes nothing.
			if (arrColumns != null)
				foreach (string strColumn in arrColumns)
					Set(cf, strColumn, action);
		}

		public static void ColumnHide(ColumnFormat[] cf, string strColumn) { Set(cf, strColumn, f => f.Hide = true); }
		public static void ColumnHide(ColumnFormat[] cf, string[] arrColumns) { Set(cf, arrColumns, f => f.Hide = true); }
		public static void ColumnHeaderName(ColumnFormat[] cf, string strColumn, string strHeader) { Set(cf, strColumn, f => f.HeaderName = strHeader); }
		public static void ColumnMinWidth(ColumnFormat[] cf, string strColumn, int intWidth) { Set(cf, strColumn, f => f.MinWidth = intWidth); }
		public static void ColumnNumeric(ColumnFormat[] cf, string[] arrColumns, string strFormat) { Set(cf, arrColumns, f => f.Format = strFormat); }
		public static void ColumnDate(ColumnFormat[] cf, string strColumn) { Set(cf, strColumn, f => f.IsDate = true); }
		public static void ColumnDate(ColumnFormat[] cf, string[] arrColumns) { Set(cf, arrColumns, f => f.IsDate = true); }
		public static void ColumnCalendar(ColumnFormat[] cf, string strColumn) { Set(cf, strColumn, f => f.IsDate = f.IsCalendar = true); }
		public static void ColumnCheckBox(ColumnFormat[] cf, string strColumn) { Set(cf, strColumn, f => f.IsCheckBox = true); }
		public static void ColumnCheckBox(ColumnFormat[] cf, string[] arrColumns) { Set(cf, arrColumns, f => f.IsCheckBox = true); }
		public static void ColumnCenterAlign(ColumnFormat[] cf, string strColumn) { Set(cf, strColumn, f => f.CenterAlign = true); }
		public static void ColumnCenterAlign(ColumnFormat[] cf, string[] arrColumns) { Set(cf, arrColumns, f => f.CenterAlign = true); }
		public static void ColumnHotKey(ColumnFormat[] cf, string strColumn) { Set(cf, strColumn, f => f.HotKey = true); }
		public static void ColumnHotKey(ColumnFormat[] cf, string[] arrColumns) { Set(cf, arrColumns, f => f.HotKey = true); }
		public static void ColumnReadOnly(ColumnFormat[] cf, string strColumn, bool blnReadOnly) { Set(cf, strColumn, f => f.ReadOnly = blnReadOnly); }
		public static void ColumnReadOnly(ColumnFormat[] cf, string[] arrColumns, bool blnReadOnly) { Set(cf, arrColumns, f => f.ReadOnly = blnReadOnly); }
		public static void ColumnButton(ColumnFormat[] cf, string strColumn) { Set(cf, strColumn, f => f.IsButton = true); }
		public static void ColumnImage(ColumnFormat[] cf, string strColumn, Image img) { Set(cf, strColumn, f => f.Image = img); }
		public static void ColumnHeaderBackColor(ColumnFormat[] cf, string strColumn, ColumnHeaderColor color) { Set(cf, strColumn, f => f.HeaderColor = color); }

		/// <summary>An editable column, its header coloured as editable unless blnColor is false.</summary>
		public static void ColumnNotReadOnly(ColumnFormat[] cf, string strColumn) { ColumnNotReadOnly(cf, strColumn, true); }
		public static void ColumnNotReadOnly(ColumnFormat[] cf, string strColumn, bool blnColor)
		{
			// The header is coloured as editable only when blnColor is true; with false it keeps
			// whatever colour it had.
			Set(cf, strColumn, f => { f.ReadOnly = false; if (blnColor) f.HeaderColor = ColumnHeaderColor.EditatbleColor; });
		}

		#endregion

		#region Binding

		/// <summary>
		/// Binds the grid to the table with the given formats; columns the formats do not name are
		/// hidden. Returns the total width of the visible columns.
		/// </summary>
		public static int BindToTable(DataGridView dgv, DataTable dt, ColumnFormat[] cf)
		{
			// Automatic generation is turned off and the old binding and columns are removed
			// before anything else. Otherwise, setting DataSource at the end would add generated
			// columns next to the built ones.
			dgv.AutoGenerateColumns = false;
			dgv.DataSource = null;
			dgv.Columns.Clear();
			dgv.AllowUserToAddRows = false;
			dgv.AllowUserToDeleteRows = false;
			dgv.RowHeadersWidth = 24;
			bool blnEditable = false;
			int intTotal = 0;
			using (Graphics g = dgv.CreateGraphics())
			{
				foreach (DataColumn dc in dt.Columns)
				{
					// First matching entry by name, ignoring case; f stays null when the array
					// does not name the column.
					ColumnFormat f = cf == null ? null : cf.FirstOrDefault(x => string.Equals(x.ColumnName, dc.ColumnName, StringComparison.OrdinalIgnoreCase));
					DataGridViewColumn col = CreateColumn(dc, f);
					col.Name = dc.ColumnName;
					col.DataPropertyName = dc.ColumnName;
					col.HeaderText = f == null ? dc.ColumnName : f.HeaderName;
					// Unnamed columns are still added, hidden and read-only, so the table's values
					// stay reachable by column name.
					col.Visible = f != null && !f.Hide;
					col.ReadOnly = f == null || f.ReadOnly;
					col.SortMode = DataGridViewColumnSortMode.Automatic;
					if (f != null)
						FormatColumn(col, f);
					if (col.Visible)
					{
						// Only visible columns are sized and counted in the returned total.
						col.Width = ColumnWidth(g, dgv.Font, dt, dc, col.HeaderText, f);
						intTotal += col.Width;
					}
					blnEditable |= !col.ReadOnly;
					dgv.Columns.Add(col);
				}
			}
			// The whole grid is read-only unless at least one column is editable;
			// SetColumnReadOnlyMode clears this again when it opens a column.
			dgv.ReadOnly = !blnEditable;
			// The table is bound last, after the columns exist, so the columns pick up their
			// values through DataPropertyName.
			dgv.DataSource = dt;
			return intTotal;
		}

		private static DataGridViewColumn CreateColumn(DataColumn dc, ColumnFormat f)
		{
			// The checks go in order: image, then button, then check box. A format with both an
			// image and IsCheckBox gets an image column.
			if (f != null && f.Image != null)
				return new DataGridViewImageColumn { Image = f.Image, ImageLayout = DataGridViewImageCellLayout.Normal, ValuesAreIcons = false };
			if (f != null && f.IsButton)
				return new DataGridViewButtonColumn { UseColumnTextForButtonValue = false };
			// A bool column becomes a check box even without a format entry.
			if (f != null && f.IsCheckBox || dc.DataType == typeof(bool))
			{
				var chk = new DataGridViewCheckBoxColumn();
				// A string column stores Y and N. For other types, 1 and 0 are converted to the
				// column's type: an int column gets TrueValue 1 and FalseValue 0.
				if (dc.DataType == typeof(string)) { chk.TrueValue = "Y"; chk.FalseValue = "N"; }
				else if (dc.DataType != typeof(bool)) { chk.TrueValue = Convert.ChangeType(1, dc.DataType); chk.FalseValue = Convert.ChangeType(0, dc.DataType); }
				return chk;
			}
			return new DataGridViewTextBoxColumn();
		}

		private static void FormatColumn(DataGridViewColumn col, ColumnFormat f)
		{
			// A number format also right-aligns the column.
			if (f.Format != null)
			{
				col.DefaultCellStyle.Format = f.Format;
				col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
			// A date format replaces any number format set just above.
			if (f.IsDate)
				col.DefaultCellStyle.Format = "MM/dd/yyyy";
			// Centring comes after the right alignment, so a formatted column that also has
			// CenterAlign or IsCheckBox ends up centred.
			if (f.CenterAlign || f.IsCheckBox)
				col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			if (f.HotKey)
				col.DefaultCellStyle.BackColor = AppConstants.ColorHotKey;
			// When HotKey and IsButton are both set, the button colour is applied last and is the
			// one kept.
			if (f.IsButton)
				col.DefaultCellStyle.BackColor = AppConstants.ColorButtonLink;
			Color clrHeader = HeaderColor(f.HeaderColor);
			// Color.Empty from HeaderColor means no colour was chosen, and the header style is
			// left alone.
			if (clrHeader != Color.Empty)
				col.HeaderCell.Style.BackColor = clrHeader;
		}

		private static Color HeaderColor(ColumnHeaderColor color)
		{
			switch (color)
			{
				case ColumnHeaderColor.EditatbleColor: return AppConstants.ColorGridColumnEditatble;
				case ColumnHeaderColor.OnlyUpdatableColor: return AppConstants.ColorGridColumnOnlyUpdatable;
				case ColumnHeaderColor.ReadOnlyColor: return AppConstants.ColorGridColumnReadOnly;
			}
			return Color.Empty;
		}

		/// <summary>Width from the header and the first rows, at least the column's minimum.</summary>
		private static int ColumnWidth(Graphics g, Font font, DataTable dt, DataColumn dc, string strHeader, ColumnFormat f)
		{
			// Example: a header 40.3 wide and values up to 55.8 give (int)55.8 + 12 = 67; a
			// MinWidth of 80 raises the result to 80.
			float fltWidth = g.MeasureString(strHeader, font).Width;
			// Deleted rows are skipped because their current values cannot be read.
			foreach (DataRow dr in dt.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Take(MAX_ROWS_TO_SIZE))
			{
				object objValue = dr[dc];
				// A value is measured with the column's number format when it can take one, so the
				// width fits the shown text.
				string strText = f != null && f.Format != null && objValue is IFormattable fmt ? fmt.ToString(f.Format, null) : Convert.ToString(objValue);
				fltWidth = Math.Max(fltWidth, g.MeasureString(strText, font).Width);
			}
			return Math.Max(f == null ? 0 : f.MinWidth, (int)fltWidth + 12);
		}

		#endregion

		#region Grid helpers

		/// <summary>The bound DataTable itself; an unbound grid is bound to an empty one.</summary>
		public static DataTable GetTable(DataGridView dgv)
		{
			// A DataView source gives its underlying table, with all rows and not only those in
			// the view.
			if (dgv.DataSource is DataTable dt)
				return dt;
			if (dgv.DataSource is DataView dv)
				return dv.Table;
			// A grid bound to anything else, or to nothing, is bound here to a new empty table, so
			// the call changes the grid's source.
			dt = new DataTable();
			dgv.DataSource = dt;
			return dt;
		}

		public static DataRow GetCurrentRow(DataGridView dgv)
		{
			// null when there is no current row or the row is not bound to a DataRowView.
			return dgv.CurrentRow == null ? null : (dgv.CurrentRow.DataBoundItem as DataRowView)?.Row;
		}

		public static string GetCurrentColumnName(DataGridView dgv)
		{
			return dgv.CurrentCell == null ? "" : dgv.Columns[dgv.CurrentCell.ColumnIndex].Name;
		}

		/// <summary>Binds the grid to an empty table; with column names, one string column each.</summary>
		public static void Clear(DataGridView dgv)
		{
			// Clone keeps the bound table's columns but none of its rows; a grid not bound to a
			// DataTable gets a table with no columns.
			DataTable dt = dgv.DataSource is DataTable dtOld ? dtOld.Clone() : new DataTable();
			dgv.DataSource = dt;
		}

		public static void Clear(DataGridView dgv, string[] arrColumns)
		{
			DataTable dt = new DataTable();
			foreach (string strColumn in arrColumns.Where(c => c != null))
				dt.Columns.Add(strColumn, typeof(string));
			// This overload lets the grid generate its own columns, unlike BindToTable.
			dgv.AutoGenerateColumns = true;
			dgv.DataSource = dt;
		}

		public static void ShowHideColumn(DataGridView dgv, string strColumn, bool blnVisible)
		{
			// An unknown column name is ignored.
			if (dgv.Columns.Contains(strColumn))
				dgv.Columns[strColumn].Visible = blnVisible;
		}

		public static void SetColumnReadOnlyMode(DataGridView dgv, string strColumn, bool blnReadOnly)
		{
			if (!dgv.Columns.Contains(strColumn))
				return;
			// BindToTable can leave the whole grid read-only, which would override an editable
			// column, so opening a column opens the grid too.
			if (!blnReadOnly)
				dgv.ReadOnly = false;
			dgv.Columns[strColumn].ReadOnly = blnReadOnly;
			dgv.Columns[strColumn].HeaderCell.Style.BackColor = blnReadOnly ? Color.Empty : AppConstants.ColorGridColumnEditatble;
		}

		/// <summary>Marks the current row Deleted, so the adapter deletes it.</summary>
		public static void DeleteRowInGrid(DataGridView dgv)
		{
			// Delete marks a loaded row as Deleted for the adapter; a row added since the last
			// accept is removed from the table at once.
			DataRow dr = GetCurrentRow(dgv);
			if (dr != null)
				dr.Delete();
		}

		/// <summary>Removes the rows whose key fields are all empty.</summary>
		public static void DeleteBlankRows(DataGridView dgv, List<string> lstKeyFields)
		{
			DataTable dt = GetTable(dgv);
			// The rows are copied to a list first because Delete can remove added rows from the
			// collection being walked. Deleted rows are left out because their values cannot be
			// read.
			foreach (DataRow dr in dt.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList())
				if (lstKeyFields.All(k => Convert.ToString(dr[k]).Trim() == ""))
					dr.Delete();
		}

		#endregion

		#region Exports

		/// <summary>Title lines, the visible columns' headers and the rows (the current view when blnView), tab-separated in a file the user picks.</summary>
		public static void ExportToExcel(DataGridView dgv, ArrayList alTitles, bool blnView)
		{
			// With blnView, the table is the view's rows in their filter and sort order; otherwise
			// it is the whole bound table. The sheet name "" writes no sheet line.
			ExportTableToExcel(new ArrayList { blnView ? GetTable(dgv).DefaultView.ToTable() : GetTable(dgv) }, new ArrayList { dgv.Columns },
				new ArrayList { alTitles }, new ArrayList { "" }, blnView);
		}

		/// <summary>One section per table: its sheet name, its title lines, then headers and rows of its visible columns.</summary>
		public static void ExportTableToExcel(ArrayList alTables, ArrayList alColumns, ArrayList alTitles, ArrayList alSheetNames, bool blnView)
		{
			// A cancelled save dialog returns "", and nothing is written.
			string strFile = Tools.GetFileNameToExport("EXPXLS", "Excel Files|*.xls");
			if (strFile == "")
				return;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < alTables.Count; i++)
			{
				DataTable dt = (DataTable)alTables[i];
				// The four lists are read by the same index, so each must have an entry for every
				// table. Columns are matched to the table through DataPropertyName, or through
				// Name when DataPropertyName is "".
				var cols = ((DataGridViewColumnCollection)alColumns[i]).Cast<DataGridViewColumn>()
					.Where(c => c.Visible && dt.Columns.Contains(c.DataPropertyName == "" ? c.Name : c.DataPropertyName)).OrderBy(c => c.DisplayIndex).ToList();
				// A sheet name is written as a plain line above the section, only when it is not
				// empty.
				if (Convert.ToString(alSheetNames[i]) != "")
					sb.AppendLine(alSheetNames[i].ToString());
				foreach (object objTitle in (IEnumerable)alTitles[i])
					sb.AppendLine(objTitle.ToString());
				sb.AppendLine(string.Join("\t", cols.Select(c => c.HeaderText)));
				foreach (DataRow dr in dt.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted))
					sb.AppendLine(string.Join("\t", cols.Select(c => Convert.ToString(dr[c.DataPropertyName == "" ? c.Name : c.DataPropertyName]).Replace("\t", " ").Replace("\n", " "))));
				// A blank line separates one table's section from the next.
				sb.AppendLine();
			}
			File.WriteAllText(strFile, sb.ToString(), Encoding.UTF8);
		}

		#endregion
	}
}
