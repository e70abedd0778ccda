/*
 * Builds and formats the table styles of a WinForms DataGrid from a DataTable, driven by an array
 * of per-column option records. Callers create the array with GrdColumnFormatFromString or the
 * GrdColumnFormat constructor and adjust entries by column name with the Grd* setters, which throw
 * on unknown names. They then pass it, with a GrdColumnEventHandler of optional callbacks, to
 * GrdFormat or GrdFormatEx. These clear the grid's table styles and add one new style with a
 * column style per data column, sized from the header and a sample of rows. The nested column
 * classes paint per-cell colors or icons, or lay a drop-down list over the cell that stores one
 * lookup column while showing another. The remaining helpers find a column's display position,
 * hide columns, sum or count the rows the default view shows, and delete the current row by
 * matching its primary key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
namespace MINONO.Shared
{
	/// <summary>
	/// Has no state of its own: every helper is static and works only on the grid, table or format
	/// array it is given, and the nested types are the option records and column style classes
	/// those helpers create.
	/// </summary>
	public class DGTools 
	{
		#region "Column Management"
		/// <summary>
		/// Chooses which column style class GrdFormatEx builds for a column. None adds no column
		/// style for that data column at all. In the four-argument GrdFormatEx only CheckBox and
		/// None change the result; the other values all become text columns.
		/// </summary>
		public enum GrdColumnStyle{TextBox,CheckBox,IconOnly,IconText,ComboBox,None}
		/// <summary>
		/// Value type: copying an element out of the array and editing the copy changes nothing,
		/// which is why every setter below writes through columnFormats[iIdx] directly. An element
		/// that only has its default value starts with null strings, TextBox style, Hide false and
		/// zero widths until fields are assigned.
		/// </summary>
		public struct GrdColumnFormat
		{
			/// <summary>
			/// Key matched against DataColumn.ColumnName by every lookup in this class, using
			/// string ==, so the match is exact and case-sensitive.
			/// </summary>
			string m_name;
			/// <summary>
			/// Passed to the text column's Format and, for Double and Decimal cells, also used to
			/// format the sampled values when widths are measured.
			/// </summary>
			string m_format;
			bool m_readOnly;
			/// <summary>
			/// A hidden column still gets a column style, but with width 0, so it keeps its place
			/// in the style order that GetIdxWithoutException counts.
			/// </summary>
			bool m_hide;
			GrdColumnStyle m_style;
			HorizontalAlignment m_alignment;
			string m_headerText;
			string m_nullText;
			/// <summary>
			/// Lower pixel bound applied to the measured width before padding is added; -1 imposes
			/// nothing, because measured widths are never negative.
			/// </summary>
			int m_minWidth;
			/// <summary>
			/// Upper pixel bound applied after the minimum, so when the two conflict the maximum
			/// wins; the four-argument GrdFormatEx does not use it.
			/// </summary>
			int m_maxWidth;
			/// <summary>
			/// Becomes TextBox.MaxLength of the text columns in the three-argument GrdFormatEx
			/// only.
			/// </summary>
			int m_maxLength;
			ImageList m_imageList;
			/// <summary>
			/// Lookup table for ComboBox columns: its ValueMember column holds what is stored in
			/// the grid's own table, and its DisplayMember column holds what the user sees and
			/// picks.
			/// </summary>
			DataTable m_comboBoxDataSource;
			string m_comboBoxValueMember;
			string m_comboBoxDisplayMember;
			#region "Get/Set Property"
			public string Name 
			{
				get
				{ 
					return m_name; 
				}
				set
				{ 
					m_name = value; 
				}
			}
			public string Format
			{
				get
				{ 
					return m_format; 
				}
				set
				{ 
					m_format = value; 
				}
			}
			public bool ReadOnly
			{
				get
				{ 
					return m_readOnly; 
				}
				set
				{ 
					m_readOnly = value; 
				}
			}
			public bool Hide
			{
				get
				{ 
					return m_hide; 
				}
				set
				{ 
					m_hide = value; 
				}
			}
			public GrdColumnStyle Style
			{
				get
				{ 
					return m_style; 
				}
				set
				{ 
					m_style = value; 
				}
			}
			public HorizontalAlignment Alignment
			{
				get
				{ 
					return m_alignment; 
				}
				set
				{ 
					m_alignment = value; 
				}
			}
			public ImageList ImageList
			{
				get
				{ 
					return m_imageList; 
				}
				set
				{ 
					m_imageList = value; 
				}
			}
			public DataTable ComboBoxDataSource
			{
				get
				{ 
					return m_comboBoxDataSource; 
				}
				set
				{ 
					m_comboBoxDataSource = value; 
				}
			}
			public string ComboBoxDisplayMember
			{
				get
				{ 
					return m_comboBoxDisplayMember; 
				}
				set
				{ 
					m_comboBoxDisplayMember = value; 
				}
			}
			public string ComboBoxValueMember
			{
				get
				{ 
					return m_comboBoxValueMember; 
				}
				set
				{ 
					m_comboBoxValueMember = value; 
				}
			}
			#endregion
			/// <summary>
			/// Starts a column with its header equal to its name and with the same widths and
			/// read-only flag as GrdColumnFormatFromString. Here Format and the combo member names
			/// are "" and not null, and Style, Hide and Alignment are set explicitly.
			/// </summary>
			public GrdColumnFormat(string sName)
			{
				m_name = sName;
				m_headerText = sName;
				m_format = "";
				m_readOnly = true;
				m_hide = false;
				m_alignment = HorizontalAlignment.Left;
				m_style = GrdColumnStyle.TextBox;
				m_nullText = "";
				m_minWidth = -1;
				m_maxWidth = 10000;
				m_maxLength = 1000;
				m_imageList = null;
				m_comboBoxDataSource = null;
				m_comboBoxValueMember = "";
				m_comboBoxDisplayMember = "";
			}

			public string HeaderText
			{
				get
				{ 
					return m_headerText; 
				}
				set
				{ 
					m_headerText = value; 
				}
			}
			public string NullText
			{
				get
				{ 
					return m_nullText; 
				}
				set
				{ 
					m_nullText = value; 
				}
			}
			public int MinWidth
			{
				get
				{ 
					return m_minWidth; 
				}
				set
				{ 
					m_minWidth = value; 
				}
			}
			public int MaxWidth
			{
				get
				{ 
					return m_maxWidth; 
				}
				set
				{ 
					m_maxWidth = value; 
				}
			}
			public int MaxLength
			{
				get
				{ 
					return m_maxLength; 
				}
				set
				{ 
					m_maxLength = value; 
				}
			}
		}
		/// <summary>
		/// Builds one format per name, in input order. Fields not assigned here keep their struct
		/// defaults: Style is TextBox, Hide is false, and Format, ImageList and the combo members
		/// are null. An empty input gives an empty array, which makes GrdFormatEx apply defaults to
		/// every column. Duplicate names are accepted, but every lookup stops at the first one.
		/// </summary>
		public static GrdColumnFormat[] GrdColumnFormatFromString(string[] columnsName)
		{
			GrdColumnFormat[] columnFormats = new GrdColumnFormat[columnsName.Length];
			int i = 0;
			foreach (string col in columnsName)
			{
				columnFormats[i].Name = col;
				columnFormats[i].HeaderText = col;
				columnFormats[i].ReadOnly = true;
				columnFormats[i].Alignment = HorizontalAlignment.Left;
				columnFormats[i].NullText = "";
				columnFormats[i].MinWidth = -1;
				columnFormats[i].MaxWidth = 10000;
				columnFormats[i].MaxLength = 1000;
				i++;
			}
			return columnFormats;
		}
		/// <summary>
		/// Like every single-name setter below, this resolves the name through GrdColumnIdx, so an
		/// unknown name throws before anything changes. CheckBox style also makes GrdInitialize
		/// type the column as bool.
		/// </summary>
		public static void GrdColumnCheckBox(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Style = GrdColumnStyle.CheckBox;
		}
		/// <summary>
		/// Leaves the value and display member names as they were. When they are empty strings,
		/// DataGridComboBoxColumn falls back to the lookup table's first column for both the first
		/// time it converts a value.
		/// </summary>
		public static void GrdColumnComboBox(GrdColumnFormat[] columnFormats, string columnName,DataTable dt)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Style = GrdColumnStyle.ComboBox;
			columnFormats[iIdx].ComboBoxDataSource = dt;
		}
		/// <summary>
		/// The valueMember column of dt is what gets written into the grid's table; the
		/// displayMember column is what the combo shows and what typed or selected text is matched
		/// against.
		/// </summary>
		public static void GrdColumnComboBox(GrdColumnFormat[] columnFormats, string columnName,DataTable dt,string valueMember,string displayMember)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Style = GrdColumnStyle.ComboBox;
			columnFormats[iIdx].ComboBoxDataSource = dt;
			columnFormats[iIdx].ComboBoxValueMember = valueMember;
			columnFormats[iIdx].ComboBoxDisplayMember = displayMember;
		}
		/// <summary>
		/// Also centers the column. The icon for each row comes from the event handler's
		/// IconIndexForRowHandler, used as an index into the ImageList set by GrdColumnImageList,
		/// so both must be supplied or the cells stay unpainted.
		/// </summary>
		public static void GrdColumnIconOnly(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Style = GrdColumnStyle.IconOnly;
			columnFormats[iIdx].Alignment = HorizontalAlignment.Center;
		}
		/// <summary>
		/// Draws the icon at the left of the cell and the cell text to its right; it needs the same
		/// ImageList and IconIndexForRowHandler as the icon-only style.
		/// </summary>
		public static void GrdColumnIconText(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Style = GrdColumnStyle.IconText;
		}
		/// <summary>
		/// Formats start read-only, and this is the only setter here that clears the flag.
		/// </summary>
		public static void GrdColumnNotReadOnly(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].ReadOnly = false;
		}					
		/// <summary>
		/// Changes only the caption; lookups still go by Name, so later setters must keep using the
		/// data column name.
		/// </summary>
		public static void GrdColumnHeaderName(GrdColumnFormat[] columnFormats, string columnName, string columnHeader)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].HeaderText = columnHeader;
		}		
		/// <summary>
		/// Each row of the two-column array is a (name, header) pair; for example
		/// {{"QTY","Quantity"}} renames the QTY caption. Pairs are applied in order, and the first
		/// unknown name throws with the earlier pairs already applied.
		/// </summary>
		public static void GrdColumnHeaderName(GrdColumnFormat[] columnFormats, string[,] columnNameHeaders)
		{
			int iElement = 0;
			for (iElement = 0;iElement <columnNameHeaders.GetLength(0);iElement++)
			{
				GrdColumnHeaderName(columnFormats,columnNameHeaders[iElement,0],columnNameHeaders[iElement,1]);
			}
		}
		/// <summary>
		/// Used only by the IconOnly and IconText column styles; other styles ignore it.
		/// </summary>
		public static void GrdColumnImageList(GrdColumnFormat[] columnFormats, string columnName, ImageList imageList)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].ImageList = imageList;
		}
		/// <summary>
		/// Replaces the grid's data source with a new empty table whose columns come from the
		/// formats: bool for CheckBox entries and string for all others. It then builds the column
		/// styles through the three-argument GrdFormatEx. With no rows to sample, widths come only
		/// from the header text and the min/max limits.
		/// </summary>
		public static void GrdInitialize(DataGrid grd, GrdColumnFormat[] columnFormats)
		{
			DataTable dt = new DataTable();
			foreach (GrdColumnFormat columnFormat in columnFormats)
			{
				DataColumn dc;
				if (columnFormat.Style == GrdColumnStyle.CheckBox)
					dc = new DataColumn(columnFormat.Name, typeof(bool));
				else
					dc = new DataColumn(columnFormat.Name, typeof(string));
				dt.Columns.Add(dc);
			}
			grd.DataSource = dt;
			GrdFormat(grd,columnFormats);
		}
		/// <summary>
		/// Same as above without per-column options: ClearDataGrid creates all-string columns and
		/// GrdFormat applies defaults, so every column becomes a read-only, left-aligned text
		/// column whose caption is its name.
		/// </summary>
		public static void GrdInitialize(DataGrid grd, string[] arrstrColumnHeaders)
		{
			ClearDataGrid(grd, arrstrColumnHeaders);
			GrdFormat(grd);
		}
		/// <summary>
		/// Swaps in a new empty table instead of clearing the old one, so the previous table and
		/// its rows stay untouched; TableStyles is not touched either. A repeated header name makes
		/// Columns.Add throw, and that error comes out wrapped by the catch below.
		/// </summary>
		public static void ClearDataGrid(DataGrid grd, string[] arrstrColumnHeaders)
		{
			try
			{
				DataTable dtSearch = new DataTable();
				foreach (string strColumnHeader in arrstrColumnHeaders)
				{
					dtSearch.Columns.Add(new DataColumn(strColumnHeader, typeof(string)));
				}
				// Turning AllowNew off on the default view, which is what the grid displays for a
				// DataTable, keeps the grid from showing an append row.
				dtSearch.DefaultView.AllowNew = false;  
				grd.DataSource = dtSearch;
			}
			catch (Exception ex)
			{
				// Only the original message survives, prefixed with the method name; the new
				// Exception is created without an inner exception.
				throw new Exception("ClearDataGrid :" + ex.Message);
			}
		}

		/// <summary>
		/// Resizes the existing column styles of the first table style to max(header width, widest
		/// sampled value) + 10 pixels, sampling up to the first 15 rows. Styles of width 0 are
		/// skipped, so hidden columns stay hidden. DataSource must be a DataTable, because the cast
		/// fails for a DataView. Values are read from ItemArray by the style's position
		/// (nColumnsIdx), so styles and table columns are expected to be in the same order.
		/// </summary>
		public static void GrdAdjustWidths(DataGrid dataGrid)
		{
			DataTable dtSearch;
			DataGridBoolColumn colStyleBool;
			DataGridTextBoxColumn colStyleText;	
			// Sample size: with 40 rows only the first 15 are measured; with 6 rows all 6 are.
			int iMaxRows2Check = 15;
			int nWidth = 0;
			int nColumnsIdx = 0;
			int nComparisons = 0;

			dtSearch = (DataTable)dataGrid.DataSource;
			iMaxRows2Check = Math.Min(iMaxRows2Check, dtSearch.Rows.Count);
			// Gives MeasureString the grid's own device context; it is released after the loop.
			Graphics g = dataGrid.CreateGraphics();
			if (dataGrid.TableStyles.Count >0)
			{
				foreach (object ColStyle in dataGrid.TableStyles[0].GridColumnStyles) 
				{ 
					// Styles are told apart by their string form. Anything not reported as the
					// bool column type is cast to DataGridTextBoxColumn, which holds for every
					// style class GrdFormatEx creates, since they all derive from it.
					if (ColStyle.ToString()=="System.Windows.Forms.DataGridBoolColumn")
					{
						colStyleBool = (DataGridBoolColumn)ColStyle;
						if (colStyleBool.Width >0)
						{
							nWidth = (int) g.MeasureString(colStyleBool.HeaderText, dataGrid.Font).Width ;
							for (int i = 0; i < iMaxRows2Check; i++)
							{
								DataRow dr = dtSearch.Rows[i];
								if (null != dr[colStyleBool.MappingName])
								{
									nComparisons =(int) g.MeasureString(dr.ItemArray[nColumnsIdx].ToString(), dataGrid.Font).Width;
									nWidth = Math.Max(nWidth, nComparisons);
								}
							} 
							// Example: a header of 48 px and a widest value of 61 px give a width
							// of 61 + 10 = 71.
							colStyleBool.Width = nWidth+10;
						}
					}
					else
					{
						colStyleText = (DataGridTextBoxColumn)ColStyle;
						if (colStyleText.Width >0)
						{
							nWidth = (int) g.MeasureString(colStyleText.HeaderText, dataGrid.Font).Width ;
							for (int i = 0; i < iMaxRows2Check; i++)
							{
								DataRow dr = dtSearch.Rows[i];
								if (null != dr[colStyleText.MappingName])
								{
									nComparisons = (int) g.MeasureString(dr.ItemArray[nColumnsIdx].ToString(), dataGrid.Font).Width;
									nWidth = Math.Max(nWidth, nComparisons);
								}
							}
							colStyleText.Width = nWidth+10;
						}

					}
					// Counts every style, hidden ones included, so the index keeps pace with the
					// style's position in the collection.
					nColumnsIdx++;
				}
			}
			g.Dispose();
		}
		#endregion

		#region "Column Property"
		/// <summary>
		/// Only marks the format. The grid changes when GrdFormatEx next runs, and the column then
		/// gets width 0 instead of being dropped; Style None would omit its column style instead.
		/// </summary>
		public static void GrdColumnHide(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Hide = true;
		}
		/// <summary>
		/// Applied name by name; an unknown name throws after the earlier names have already been
		/// hidden.
		/// </summary>
		public static void GrdColumnHide(GrdColumnFormat[] columnFormats, string[] columnNames)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnHide(columnFormats,columnName);
			}
		}
		/// <summary>
		/// Takes effect the next time GrdFormatEx builds the style, as with all setters in this
		/// region.
		/// </summary>
		public static void GrdColumnRightAlign(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Alignment = HorizontalAlignment.Right;
		}
		public static void GrdColumnRightAlign(GrdColumnFormat[] columnFormats, string[] columnNames)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnRightAlign(columnFormats,columnName);
			}
		}
		/// <summary>
		/// Overrides any alignment set earlier, including the centering that GrdColumnIconOnly
		/// applies.
		/// </summary>
		public static void GrdColumnCenterAlign(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Alignment = HorizontalAlignment.Center;
		}
		public static void GrdColumnCenterAlign(GrdColumnFormat[] columnFormats, string[] columnNames)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnCenterAlign(columnFormats,columnName);
			}
		}
		/// <summary>
		/// Right-aligns the column and sets its format string. GrdFormatEx uses that string both
		/// for display and for measuring Double and Decimal cells; for example, "N2" in an en-US
		/// culture measures 1234.5 as "1,234.50".
		/// </summary>
		public static void GrdColumnNumeric(GrdColumnFormat[] columnFormats, string columnName, string format)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Alignment = HorizontalAlignment.Right;
			columnFormats[iIdx].Format = format;
		}
		/// <summary>
		/// The same format string is applied to every listed name; an unknown name stops the loop
		/// with an exception.
		/// </summary>
		public static void GrdColumnNumeric(GrdColumnFormat[] columnFormats, string[] columnNames, string format)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnNumeric(columnFormats,columnName,format);
			}
		}
		public static void GrdColumnMinWidth(GrdColumnFormat[] columnFormats, string[] columnNames, int minWidth)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnMinWidth(columnFormats,columnName,minWidth);
			}
		}
		/// <summary>
		/// Only raises the floor: a column whose content measures wider still grows, up to
		/// MaxWidth.
		/// </summary>
		public static void GrdColumnMinWidth(GrdColumnFormat[] columnFormats, string columnName, int minWidth)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].MinWidth = minWidth;
		}
		public static void GrdColumnMaxWidth(GrdColumnFormat[] columnFormats, string[] columnNames, int maxWidth)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnMaxWidth(columnFormats,columnName,maxWidth);
			}
		}
		/// <summary>
		/// The three-argument GrdFormatEx clamps to this value after applying MinWidth; the
		/// four-argument variant ignores it.
		/// </summary>
		public static void GrdColumnMaxWidth(GrdColumnFormat[] columnFormats, string columnName, int maxWidth)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].MaxWidth = maxWidth;
		}
		public static void GrdColumnMaxLength(GrdColumnFormat[] columnFormats, string[] columnNames, int maxLength)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnMaxLength(columnFormats,columnName,maxLength);
			}
		}
		/// <summary>
		/// Limits typing in the column's edit TextBox in the three-argument GrdFormatEx only; it
		/// has no effect on width.
		/// </summary>
		public static void GrdColumnMaxLength(GrdColumnFormat[] columnFormats, string columnName, int maxLength)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].MaxLength = maxLength;
		}
		public static void GrdColumnFixedWidth(GrdColumnFormat[] columnFormats, string[] columnNames, int fixedWidth)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnFixedWidth(columnFormats,columnName,fixedWidth);
			}
		}
		/// <summary>
		/// Setting min and max to the same value pins the measured width. With 50, GrdFormatEx
		/// gives 54 pixels (50 + 4 padding), or 64 for a combo column. The four-argument variant
		/// applies only the minimum, so wider content can still grow the column there.
		/// </summary>
		public static void GrdColumnFixedWidth(GrdColumnFormat[] columnFormats, string columnName, int fixedWidth)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].MinWidth = fixedWidth;
			columnFormats[iIdx].MaxWidth = fixedWidth;
		}
		/// <summary>
		/// Sets only MinWidth on each name through GrdColumnMinWidth; alignment and format are left
		/// as they were.
		/// </summary>
		public static void GrdColumnNumeric(GrdColumnFormat[] columnFormats, string[] columnNames, int minWidth)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnMinWidth(columnFormats,columnName,minWidth);
			}
		}
		/// <summary>
		/// "d" is the short-date pattern of the current culture, and the 65-pixel minimum keeps a
		/// short date from being cut off when the header is narrower.
		/// </summary>
		public static void GrdColumnDate(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Format = "d";
			columnFormats[iIdx].MinWidth = 65;
		}
		/// <summary>
		/// "g" is the general short date and time pattern; the minimum is 100 pixels.
		/// </summary>
		public static void GrdColumnDateTime(GrdColumnFormat[] columnFormats, string columnName)
		{
			int iIdx = 0;
			iIdx = GrdColumnIdx(columnFormats, columnName);
			columnFormats[iIdx].Format = "g";
			columnFormats[iIdx].MinWidth = 100;
		}
		public static void GrdColumnDate(GrdColumnFormat[] columnFormats, string[] columnNames)
		{
			foreach (string columnName in columnNames)
			{
				GrdColumnDate(columnFormats,columnName);
			}
		}					
		/// <summary>
		/// Same lookup as below, but a missing name becomes a plain Exception whose message begins
		/// with "GetIdx", so all the setters fail early on typos.
		/// </summary>
		public static int GrdColumnIdx(GrdColumnFormat[] columnFormats, string name)
		{
			int iIdx = -1;
			iIdx = GrdColumnIdxWithoutException(columnFormats, name);
			if (iIdx == -1)
			{
				throw new Exception("GetIdx : Column " + name + " not found");
			}
			return iIdx;
		}

		/// <summary>
		/// Linear scan that returns the first exact, case-sensitive match, or -1 when no entry
		/// matches or the array is empty.
		/// </summary>
		public static int GrdColumnIdxWithoutException(GrdColumnFormat[] columnFormats, string name)
		{
			int iCounter = 0;
			int iIdx = -1;
			foreach (GrdColumnFormat columnFormat in columnFormats)
			{
				if (columnFormat.Name == name)
				{
					iIdx = iCounter;
					break;
				}
				iCounter++;
			}
			return iIdx;
		}
		/// <summary>
		/// The single placeholder entry has an empty name, so no ordinary column matches it and
		/// every column gets GrdFormatEx's defaults: caption equal to its name, read-only,
		/// left-aligned text.
		/// </summary>
		public static int GrdFormat(DataGrid dataGrid)
		{
			GrdColumnFormat[] columnFormats = new GrdColumnFormat[1];
			columnFormats[0] = new GrdColumnFormat("");
			return GrdFormat(dataGrid,columnFormats);
		}
		/// <summary>
		/// Wraps one format in a one-element array; columns not named by it get the defaults.
		/// </summary>
		public static int GrdFormat(DataGrid dataGrid, GrdColumnFormat columnFormat)
		{
			GrdColumnFormat[] columnFormats = new GrdColumnFormat[1];
			columnFormats[0] = columnFormat;
			return GrdFormat(dataGrid,columnFormats);
		}
		/// <summary>
		/// Uses the four-argument GrdFormatEx with a placeholder format, so all columns get
		/// defaults. iChkRows sets the sample size: -1 means all rows, a positive value caps it,
		/// anything else means 15.
		/// </summary>
		public static int GrdFormat(DataGrid dataGrid, int iChkRows)
		{
			GrdColumnEventHandler eventHandler; 
			eventHandler = new GrdColumnEventHandler();
			string[] columnNames = {""};
			GrdColumnFormat[] columnFormats = GrdColumnFormatFromString(columnNames);
			return GrdFormatEx(dataGrid,columnFormats, eventHandler, iChkRows);
		}
		/// <summary>
		/// With an empty event handler there is no color callback, so text columns are plain
		/// DataGridTextBoxColumn instances and no events are wired.
		/// </summary>
		public static int GrdFormat(DataGrid dataGrid,GrdColumnFormat[] columnFormats)
		{
			return GrdFormatEx(dataGrid,columnFormats,new GrdColumnEventHandler());
		}

		public static int GrdFormat(DataGrid dataGrid,GrdColumnFormat[] columnFormats, int iChkRows)
		{
			return GrdFormatEx(dataGrid,columnFormats,new GrdColumnEventHandler(), iChkRows);
		}
		/// <summary>
		/// Setting ColorRowColHandler makes text columns use DataGridTextBoxColumnEx, which asks d
		/// for every cell's back color while painting.
		/// </summary>
		public static int GrdFormat(DataGrid dataGrid,GrdColumnFormat[] columnFormats, GrdDelegateGetColorRowCol d)
		{
			GrdColumnEventHandler eventHandler = new GrdColumnEventHandler();
			eventHandler.ColorRowColHandler = d;
			return GrdFormatEx(dataGrid,columnFormats,eventHandler);
		}
		public static int GrdFormat(DataGrid dataGrid,GrdColumnFormat[] columnFormats, GrdDelegateGetColorRowCol d, int iChkRows)
		{
			GrdColumnEventHandler eventHandler = new GrdColumnEventHandler();
			eventHandler.ColorRowColHandler = d;
			return GrdFormatEx(dataGrid,columnFormats,eventHandler, iChkRows);
		}
		
		/// <summary>
		/// eventHandler is a struct passed by value, so assigning d changes only this call's copy;
		/// the caller's variable keeps its old ColorRowColHandler.
		/// </summary>
		public static int GrdFormat(DataGrid dataGrid, GrdColumnFormat[] columnFormats,GrdDelegateGetColorRowCol d, GrdColumnEventHandler eventHandler)
		{
			eventHandler.ColorRowColHandler = d;
			return GrdFormatEx(dataGrid,columnFormats,eventHandler);
		}
		public static int GrdFormat(DataGrid dataGrid, GrdColumnFormat[] columnFormats,GrdDelegateGetColorRowCol d, GrdColumnEventHandler eventHandler, int intCheckRows)
		{
			eventHandler.ColorRowColHandler = d;
			return GrdFormatEx(dataGrid,columnFormats,eventHandler,intCheckRows);
		}

		/// <summary>
		/// An empty format array means every column gets defaults; only the handler and the sample
		/// size vary.
		/// </summary>
		public static int GrdFormatEx(DataGrid dataGrid, GrdColumnEventHandler eventHandler, int iRows)
		{
			string[] columnNames = {};
			GrdColumnFormat[] columnFormats = GrdColumnFormatFromString(columnNames);
			return GrdFormatEx(dataGrid,columnFormats,eventHandler, iRows);
		}

		/// <summary>
		/// As in the overloads above, d is stored in the local copy of the struct only.
		/// </summary>
		public static int GrdFormatEx(DataGrid dataGrid,GrdColumnFormat[] columnFormats, GrdDelegateGetColorRowCol d, GrdColumnEventHandler eventHandler)
		{
			eventHandler.ColorRowColHandler = d;
			return GrdFormatEx(dataGrid,columnFormats,eventHandler);
		}

		public static int GrdFormat(DataGrid dataGrid,GrdColumnFormat[] columnFormats, GrdColumnEventHandler eventHandler)
		{
			return GrdFormatEx(dataGrid,columnFormats,eventHandler);
		}
		#region "Event Handler for DataGrid"
		public enum GrdColumnEventName
		{
			DoubleClick,
		}
		/// <summary>
		/// Receives the row number being painted and the column's index in the DataTable (not its
		/// position among visible styles), and returns the back color for that cell.
		/// </summary>
		public delegate Color GrdDelegateGetColorRowCol(int row, int col);
		public delegate Color GrdDelegateGetForeColorRowCol(int row, int col);
		/// <summary>
		/// Returns an index into the column's ImageList; an index out of range is swallowed by the
		/// painting code and leaves the cell without an icon.
		/// </summary>
		public delegate int GrdDelegateGetIconIndexForRow(int row, int col);
		/// <summary>
		/// Receives the chosen row's ValueMember value as a string; returning false vetoes storing
		/// it, and the cell keeps its old value.
		/// </summary>
		public delegate bool GrdDelegateComboBoxSelectedChangeForRow(string strNewValue);

		/// <summary>
		/// Bundle of optional callbacks; members left null are not attached. Being a struct, it is
		/// copied when passed, so callbacks must be set before it is handed over. The
		/// three-argument GrdFormatEx wires click, double-click, key, leave and validating handlers
		/// to the edit TextBox of icon and text columns; the four-argument one wires only click and
		/// double-click.
		/// </summary>
		public struct GrdColumnEventHandler
		{
			private EventHandler m_ClickHandler;
			private EventHandler  m_DoubleClickHandler;
			private GrdDelegateGetColorRowCol m_ColorRowColHandler;
			private GrdDelegateGetForeColorRowCol m_ForeColorRowColHandler;
			private GrdDelegateGetIconIndexForRow m_getIconIndex;
			private KeyPressEventHandler m_KeyPressHandler;
			private KeyEventHandler m_KeyDownHandler;
			private EventHandler m_LeaveHandler;
			private CancelEventHandler m_ValidatingHandler;
			private GrdDelegateComboBoxSelectedChangeForRow m_ComboBoxSelectedChanged;
			#region "Get/Set Property"
			public GrdDelegateGetColorRowCol ColorRowColHandler
			{
				get
				{ 
					return m_ColorRowColHandler; 
				}
				set
				{ 
					m_ColorRowColHandler = value; 
				}
			}	
			public GrdDelegateGetForeColorRowCol ForeColorRowColHandler
			{
				get
				{ 
					return m_ForeColorRowColHandler; 
				}
				set
				{ 
					m_ForeColorRowColHandler = value; 
				}
			}	
			public GrdDelegateGetIconIndexForRow IconIndexForRowHandler
			{
				get
				{ 
					return m_getIconIndex; 
				}
				set
				{ 
					m_getIconIndex = value; 
				}
			}	
			public EventHandler ClickHandler
			{
				get
				{ 
					return m_ClickHandler; 
				}
				set
				{ 
					m_ClickHandler = value; 
				}
			}	
			public GrdDelegateComboBoxSelectedChangeForRow ComboBoxSelectedChanged
			{
				get
				{ 
					return m_ComboBoxSelectedChanged; 
				}
				set
				{ 
					m_ComboBoxSelectedChanged = value; 
				}
			}	
			public EventHandler DoubleClickHandler
			{
				get
				{ 
					return m_DoubleClickHandler; 
				}
				set
				{ 
					m_DoubleClickHandler = value; 
				}
			}
			public KeyPressEventHandler KeyPressHandler
			{
				get
				{ 
					return m_KeyPressHandler; 
				}
				set
				{ 
					m_KeyPressHandler = value; 
				}
			}	
			public KeyEventHandler KeyDownHandler
			{
				get
				{ 
					return m_KeyDownHandler; 
				}
				set
				{ 
					m_KeyDownHandler = value; 
				}
			}
			public EventHandler LeaveHandler
			{
				get
				{ 
					return m_LeaveHandler; 
				}
				set
				{ 
					m_LeaveHandler = value; 
				}
			}	
			public CancelEventHandler ValidatingHandler
			{
				get
				{ 
					return m_ValidatingHandler; 
				}
				set
				{ 
					m_ValidatingHandler = value; 
				}
			}
			#endregion
		}
		/// <summary>
		/// Text column whose cells are painted with colors supplied per cell by the delegates.
		/// _column is the data column index handed back to them, so one delegate can serve every
		/// column.
		/// </summary>
		public class DataGridTextBoxColumnEx : DataGridTextBoxColumn
		{
			private GrdDelegateGetColorRowCol _getColorRowCol;
			private GrdDelegateGetForeColorRowCol _getForeColorRowCol;
			private int _column;
			private bool _blnFont;
			/// <summary>
			/// Without a fore-color delegate, Paint always uses black text.
			/// </summary>
			public DataGridTextBoxColumnEx (GrdDelegateGetColorRowCol getcolorRowCol, int column)
			{
				_getColorRowCol = getcolorRowCol;
				_column = column;
				_blnFont = false;
			}
			/// <summary>
			/// _blnFont records which constructor ran; Paint uses it to decide whether to call the
			/// fore-color delegate.
			/// </summary>
			public DataGridTextBoxColumnEx (GrdDelegateGetColorRowCol getcolorRowCol, GrdDelegateGetForeColorRowCol getforecolorRowCol, int column)
			{
				_getColorRowCol = getcolorRowCol;
				_getForeColorRowCol = getforecolorRowCol;
				_column = column;
				_blnFont = true;
			}
			/// <summary>
			/// Replaces the brushes the grid passed in with new ones built from the delegates. If a
			/// delegate is null or throws, the exception is swallowed and the finally block still
			/// paints the cell, keeping the grid's own brush for whatever had not yet been
			/// replaced.
			/// </summary>
			protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
			{
				try
				{
					backBrush = new SolidBrush(_getColorRowCol(rowNum, _column));
					if (_blnFont)
						foreBrush = new SolidBrush(_getForeColorRowCol(rowNum, _column));
					else
						foreBrush = new SolidBrush(Color.Black);
				}
				catch {}
				finally 
				{
					base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
				}
			}
		}
		/// <summary>
		/// Shows only an image in each cell, chosen per row by the delegate, and never the cell
		/// text.
		/// </summary>
		public class DataGridIconOnlyColumn : DataGridTextBoxColumn
		{
			private int _column;
			private ImageList _icons;
			private GrdDelegateGetIconIndexForRow _getIconIndex;
			public DataGridIconOnlyColumn (ImageList Icons, GrdDelegateGetIconIndexForRow getIconIndex, int column)
			{
				_icons = Icons; 
				_getIconIndex = getIconIndex;
				_column = column;
			}
			/// <summary>
			/// Passes false for cellIsVisible whatever the grid asks, so the base edit box is not
			/// made visible over the icon.
			/// </summary>
			protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible) 
			{ 
				base.Edit(source, rowNum, bounds, readOnly, instantText, false);
			}
			/// <summary>
			/// Fills the whole cell with the back brush, then draws the image at the cell's
			/// top-left at its own size; no text is drawn. Any failure, such as a null image list
			/// or delegate or an index out of range, is swallowed, leaving the cell unpainted or
			/// only filled.
			/// </summary>
			protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush , Brush foreBrush , bool alignToRight )

			{
				try
				{
					Image im = _icons.Images[_getIconIndex(rowNum, _column)];
					g.FillRectangle(backBrush, bounds);
					bounds.Width  = im.Width;
					bounds.Height  = im.Height;
					g.DrawImage(im,bounds);
				}
				catch {}
			}
		}
		/// <summary>
		/// Draws an icon strip at the left of each cell and lets the base class draw the text in
		/// the space that remains.
		/// </summary>
		public class DataGridIconTextColumn : DataGridTextBoxColumn
		{
			private int _column;
			private ImageList _icons;
			private GrdDelegateGetIconIndexForRow _getIconIndex;
			public DataGridIconTextColumn (ImageList Icons, GrdDelegateGetIconIndexForRow getIconIndex, int column)
			{
				_column = column;
				_icons = Icons; 
				_getIconIndex = getIconIndex;
			}
			/// <summary>
			/// Example: for a 100-pixel cell and a 16-pixel icon, the icon occupies the first 16
			/// pixels and the base class paints the text in the remaining 84. The icon rectangle
			/// spans the full cell height, so DrawImage scales the image to that height. If
			/// anything throws, nothing more is painted for the cell.
			/// </summary>
			protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush , Brush foreBrush , bool alignToRight )
			{
				try
				{
					Image im = _icons.Images[_getIconIndex(rowNum, _column)];
					Rectangle r= new Rectangle(bounds.X, bounds.Y, im.Size.Width, bounds.Height);
					g.FillRectangle(backBrush, r);
					g.DrawImage(im,r );
					bounds.X +=r.Width;
					bounds.Width -=r.Width;
					base.Paint (g, bounds, source, rowNum, backBrush, foreBrush , alignToRight );
				}
				catch {}
			}
		}
		/// <summary>
		/// ComboBox that drops WM_KEYUP messages before the base control sees them; every other
		/// message goes through normally.
		/// </summary>
		public class myComboBox : ComboBox 
		{
			const int WM_KEYUP = 0x0101;
			protected override void WndProc(ref Message theMessage)
			{
				if (theMessage.Msg == WM_KEYUP)
				{
					// nothing
				}
				else
					base.WndProc (ref theMessage);
			}
		}
		/// <summary>
		/// Stores ValueMember values in the grid's table but shows and edits DisplayMember text:
		/// GetColumnValueAtRow turns a stored value into display text, and SetColumnValueAtRow
		/// turns text back into a value. Edit lays the combo over the column's TextBox. A committed
		/// selection marks the column as editing, and the value is written back on Leave or Commit.
		/// </summary>
		public class DataGridComboBoxColumn : DataGridTextBoxColumn
		{
			/// <summary>
			/// Public so GrdFormatEx can bind the lookup table and member names. Its DataSource
			/// must be a DataTable, because both value conversions cast it.
			/// </summary>
			public myComboBox myComboBox;
			/// <summary>
			/// Set by Edit to the cell being edited; LeaveComboBox uses it, together with _rowNum,
			/// to know where to write the selection.
			/// </summary>
			private CurrencyManager _currencyManager;
			private int _rowNum;
			/// <summary>
			/// Set only by a committed selection, so merely opening and leaving the combo writes
			/// nothing back.
			/// </summary>
			bool _Editing;
			private GrdDelegateComboBoxSelectedChangeForRow _ComboBoxSelectedChange;
			
			/// <summary>
			/// DropDownList style lets the user only pick listed items, so the combo's Text is
			/// always one of the display texts that SetColumnValueAtRow looks up.
			/// </summary>
			public DataGridComboBoxColumn(GrdDelegateComboBoxSelectedChangeForRow ComboBoxSelectedChange)			{
				_currencyManager = null;
				_ComboBoxSelectedChange = ComboBoxSelectedChange;
				_Editing = false;
				myComboBox = new DGTools.myComboBox();
				myComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				myComboBox.Leave += new EventHandler(LeaveComboBox);
				myComboBox.SelectionChangeCommitted += new EventHandler(SelectionChangeCommit);
			}

			/// <summary>
			/// The combo is a separate control placed over one cell; hiding it on scroll keeps it
			/// from staying where the cell used to be.
			/// </summary>
			private void HandleScroll(object sender, EventArgs e)
			{
				if (myComboBox.Visible)
				{
					myComboBox.Hide();
				}
			}

			/// <summary>
			/// ColumnStartedEditing tells the grid the cell is being edited, so the grid later
			/// calls Commit for it.
			/// </summary>
			private void SelectionChangeCommit(object sender, EventArgs e)
			{
				_Editing = true;
				this.ColumnStartedEditing((Control)sender);
			}
			/// <summary>
			/// Writes the chosen display text back only after a committed selection, then clears
			/// the flag so a later Commit does not write it a second time, repaints, and hides the
			/// combo.
			/// </summary>
			private void LeaveComboBox(object sender, EventArgs e)
			{
				if (_Editing)
				{
					SetColumnValueAtRow(_currencyManager,_rowNum,myComboBox.Text);
					_Editing = false;
					this.Invalidate();
				}
				myComboBox.Hide();
				// One Scroll subscription hides the combo, however often it is left.
				this.DataGridTableStyle.DataGrid.Scroll -= new EventHandler(HandleScroll);
				this.DataGridTableStyle.DataGrid.Scroll += new EventHandler(HandleScroll);
			}
			/// <summary>
			/// Takes display text, finds the first lookup row whose DisplayMember equals it, and
			/// stores that row's ValueMember. Example: with lookup rows (1, "Red") and (2, "Blue"),
			/// the text "Blue" stores 2. If no row matches, or the ComboBoxSelectedChanged callback
			/// returns false, nothing is stored and the cell keeps its old value. Equals also
			/// compares types, so a string only matches a string display column.
			/// </summary>
			protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
			{
				object myValue = value;
				DataTable dt = (DataTable) this.myComboBox.DataSource;
				int iMax = dt.Rows.Count;
				int iCounter = 0;
				// Empty member names fall back to the lookup table's first column, and the
				// fallback is written into the combo's own settings, so later calls use it as
				// well.
				if (myComboBox.ValueMember == "")
					myComboBox.ValueMember = dt.Columns[0].ColumnName;
				if (myComboBox.DisplayMember == "")
					myComboBox.DisplayMember = dt.Columns[0].ColumnName;

				while (iCounter < iMax)
				{
					object value2 = dt.Rows[iCounter][this.myComboBox.DisplayMember];
					if (value2 != DBNull.Value && myValue.Equals(value2))
					{
						break;
					}
					iCounter ++;
				}
				// search value by name
				object valueFound;
				// Reaching iMax means no display text matched; DBNull then stands for "not found"
				// in the checks below.
				if (iCounter < iMax)
				{
					valueFound =  dt.Rows[iCounter][this.myComboBox.ValueMember];
				}
				else
				{
					valueFound = DBNull.Value;
				}
				// check if value has changed through events ComboBoxSelectedChanged
				if (_ComboBoxSelectedChange == null)
				{
					if (valueFound != DBNull.Value)
						base.SetColumnValueAtRow(source, rowNum, valueFound);
				}
				else
				{
					if (valueFound != DBNull.Value && _ComboBoxSelectedChange(valueFound.ToString()))
						base.SetColumnValueAtRow(source, rowNum, valueFound);
				}
			}
			/// <summary>
			/// Reverse mapping used when the grid paints a cell or starts editing it: the stored
			/// value becomes the DisplayMember of the first lookup row with an equal ValueMember.
			/// Example: a stored 2 with the rows above shows "Blue". It returns DBNull when the
			/// stored value is DBNull or absent from the lookup table, and the grid then shows the
			/// column's NullText.
			/// </summary>
			protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
			{
				object value1 =base.GetColumnValueAtRow(source, rowNum);
				DataTable dt = (DataTable) this.myComboBox.DataSource;
				int iMax = dt.Rows.Count;
				int iCounter = 0;
				if (myComboBox.ValueMember == "")
					myComboBox.ValueMember = dt.Columns[0].ColumnName;
				if (myComboBox.DisplayMember == "")
					myComboBox.DisplayMember = dt.Columns[0].ColumnName;
				while (iCounter < iMax)
				{
					object value2 = dt.Rows[iCounter][this.myComboBox.ValueMember];
					if (value2 != DBNull.Value && value1 != DBNull.Value && value1.Equals(value2))
					{
						break;
					}
					iCounter ++;
				}
				// search value by name
				if (iCounter < iMax)
				{
					return dt.Rows[iCounter][this.myComboBox.DisplayMember];
				}
				else
				{
					return DBNull.Value;
				}
			}

			/// <summary>
			/// Runs the base Edit first, so the TextBox holds the cell's display text and position.
			/// It then lays the combo over it, 3 pixels up and left and 3 pixels wider, and
			/// preselects the item whose text matches exactly, or none if nothing matches. The
			/// TextBox is hidden so only the combo takes input.
			/// </summary>
			protected override void Edit(CurrencyManager source,int rowNum,Rectangle bounds,bool readOnly,string instantText,bool cellIsVisible)
			{
				base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
				_rowNum = rowNum;
				_currencyManager = source;

				Point myLocation = TextBox.Location;
				myLocation.X = myLocation.X - 3;
				myLocation.Y = myLocation.Y - 3;
				myComboBox.Location = myLocation;
				myComboBox.Parent = TextBox.Parent;
				myComboBox.Size = new Size(TextBox.Size.Width + 3,myComboBox.Size.Height);
				myComboBox.SelectedIndex = myComboBox.FindStringExact(TextBox.Text);
				TextBox.Visible = false;
				myComboBox.Visible = true;
				myComboBox.BringToFront();
				myComboBox.Focus();
				// Each Edit adds a Scroll subscription; LeaveComboBox removes one and adds one
				// back, as its own comment says.
				this.DataGridTableStyle.DataGrid.Scroll += new EventHandler(HandleScroll);
			}
			/// <summary>
			/// Returns true in every case, so the grid accepts the edit; a value is written only
			/// after a committed selection.
			/// </summary>
			protected override bool  Commit(CurrencyManager dataSource, int rowNum) 
			{
				if (_Editing)
				{
					_Editing = false;
					SetColumnValueAtRow(dataSource,rowNum,myComboBox.Text);
				}
				return true;
			}
		}
		#endregion

		#region "Call Management"
		/// <summary>
		/// Works on table styles that already exist, matching MappingName exactly and
		/// case-sensitively and setting width 0 in every table style. Names not found are ignored.
		/// The formats are not changed, so a later GrdFormatEx call gives the columns their widths
		/// again.
		/// </summary>
		public static void HideColumns(System.Windows.Forms.DataGrid dataGrid, string[] ColumnsToHide)
		{
			foreach (System.Windows.Forms.DataGridTableStyle dgts in dataGrid.TableStyles) 
			{
				foreach (System.Windows.Forms.DataGridColumnStyle dgcs in dgts.GridColumnStyles) 
				{
					if (System.Array.IndexOf(ColumnsToHide, dgcs.MappingName) >= 0)
						dgcs.Width = 0;
				}
			}
		}
		/// <summary>
		/// Rebuilds the grid's single table style from scratch. For each data column in table
		/// order, it looks up the format by name, creates the column style its Style asks for,
		/// wires the callbacks and sizes the column, then adds the whole table style at the end. It
		/// returns the sum of all column widths, with hidden columns counting 0. DataSource may be
		/// a DataTable or a DataView; rows are then sampled from the underlying table.
		/// </summary>
		public static int GrdFormatEx
			(DataGrid dataGrid, GrdColumnFormat[] columnFormats, 
				GrdColumnEventHandler eventHandler)
		{
			int iColumnsWidth = 0;
			// Sample size for width measurement: with 8 rows all 8 are measured, with 200 rows
			// only the first 15.
			int iMaxRows2Check = 15;
			Graphics g = dataGrid.CreateGraphics();
			// The AllowNew change that follows runs before the try, on the DataView itself or on a
			// DataTable's DefaultView, so the grid shows no append row.
			DataGridTableStyle dgcs = new DataGridTableStyle();
			(dataGrid.DataSource as DataView ?? ((DataTable) dataGrid.DataSource).DefaultView).AllowNew = false;
			// Errors from here on go to a message box and are not rethrown. TableStyles is cleared
			// before the new style is added at the very end, so a failure in between leaves the
			// grid with no table style, and the returned total holds only the columns finished so
			// far.
			try
			{
				DataTable dt;
				// A DataView source is unwrapped to its table, so columns, rows and the mapping
				// name all come from that table.
				if (dataGrid.DataSource.GetType().FullName == "System.Data.DataView")
					dt = ((DataView)dataGrid.DataSource).Table;
				else
					dt = (DataTable) dataGrid.DataSource;

				if (-1 == iMaxRows2Check)
				{
					iMaxRows2Check = dt.Rows.Count;
				}
				else
				{
					iMaxRows2Check = Math.Min(iMaxRows2Check, dt.Rows.Count);
				}
				// Removes every existing table style, including ones set up elsewhere, before the
				// new one is built.
				dataGrid.TableStyles.Clear();
				// The grid applies a table style only to the list whose name matches, so this has
				// to be the bound table's name.
				dgcs.MappingName = dt.TableName;
				for (int iColumn = 0; iColumn < dt.Columns.Count; iColumn++)
				{
					DataColumn dc = dt.Columns[iColumn];
					int iColumnStyleFormatIdx = 0;
					bool blnReadOnly = true;
					bool blnHide = false;
					HorizontalAlignment align = HorizontalAlignment.Left;
					string strFormat = "";
					string strHeaderText = "";
					GrdColumnStyle gcStyle = GrdColumnStyle.TextBox;
					string strNullText = null;
					int iMinWidth = -1;
					int iMaxWidth = 10000;
					int iMaxLength = 1000;
					ImageList imgIconList = null;
					DataTable dtCombobox = null;
					string strComboBoxValueMember = "";
					string strComboboxDisplayMember = "";
					// Columns with no matching format keep the locals' defaults, except that their
					// caption becomes the column name.
					iColumnStyleFormatIdx = GrdColumnIdxWithoutException(columnFormats, dc.ColumnName);
					if (iColumnStyleFormatIdx >= 0)
					{
						// Get Column Attributes
						gcStyle = columnFormats[iColumnStyleFormatIdx].Style;
						blnReadOnly = columnFormats[iColumnStyleFormatIdx].ReadOnly;
						blnHide = columnFormats[iColumnStyleFormatIdx].Hide;
						align = columnFormats[iColumnStyleFormatIdx].Alignment;
						strFormat = columnFormats[iColumnStyleFormatIdx].Format;
						strHeaderText = columnFormats[iColumnStyleFormatIdx].HeaderText;
						strNullText = columnFormats[iColumnStyleFormatIdx].NullText;
						iMinWidth = columnFormats[iColumnStyleFormatIdx].MinWidth;
						iMaxWidth = columnFormats[iColumnStyleFormatIdx].MaxWidth;
						iMaxLength = columnFormats[iColumnStyleFormatIdx].MaxLength;
						imgIconList = columnFormats[iColumnStyleFormatIdx].ImageList;
						dtCombobox = columnFormats[iColumnStyleFormatIdx].ComboBoxDataSource;
						strComboBoxValueMember = columnFormats[iColumnStyleFormatIdx].ComboBoxValueMember;
						strComboboxDisplayMember = columnFormats[iColumnStyleFormatIdx].ComboBoxDisplayMember;
					}
					else
					{
						// defaults
						strHeaderText = dc.ColumnName;
					}
					// A None column gets no column style and contributes nothing to the returned
					// width.
					if (gcStyle != GrdColumnStyle.None)
					{
						if (gcStyle == GrdColumnStyle.IconOnly)
						{
							// Receives the data column index, which DataGridIconOnlyColumn passes
							// back to the icon delegate.
							DataGridIconOnlyColumn colIcon = new DataGridIconOnlyColumn(imgIconList, eventHandler.IconIndexForRowHandler, iColumn);
							colIcon.HeaderText = strHeaderText;
							colIcon.MappingName = dc.ColumnName;
							colIcon.NullText = strNullText;
							// Every style starts its width at the pixel width of its caption in
							// the grid's font.
							int iCurrentWidth = (int) g.MeasureString(colIcon.HeaderText, dataGrid.Font).Width;
							colIcon.Alignment = align;
							colIcon.ReadOnly = blnReadOnly;
							// Handlers go on this new style's own TextBox, so running GrdFormatEx
							// again wires fresh boxes instead of subscribing twice on the old
							// ones.
							if (eventHandler.ClickHandler != null) {colIcon.TextBox.Click += eventHandler.ClickHandler;}
							if (eventHandler.DoubleClickHandler != null) {colIcon.TextBox.DoubleClick += eventHandler.DoubleClickHandler;}
							if (eventHandler.KeyDownHandler != null) {colIcon.TextBox.KeyDown += eventHandler.KeyDownHandler;}
							if (eventHandler.KeyPressHandler != null) {colIcon.TextBox.KeyPress += eventHandler.KeyPressHandler;}
							if (eventHandler.LeaveHandler != null) {colIcon.TextBox.Leave += eventHandler.LeaveHandler;}
							if (eventHandler.ValidatingHandler != null) {colIcon.TextBox.Validating += eventHandler.ValidatingHandler;}
							if (blnHide)
								colIcon.Width = 0;
							else
							{
								// Every sampled value contributes 0 here, so the width comes only
								// from the caption and the min/max limits.
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted)
									{
										if (null != dr[dc.ColumnName])
										{
											int iColWidth = 0;
											iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
										}
									}
								}
								// Example: a caption of 40 px with MinWidth 65 and MaxWidth 10000
								// gives 65, and the 4-pixel padding makes it 69.
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								iCurrentWidth = Math.Min(iCurrentWidth, iMaxWidth);
								colIcon.Width = iCurrentWidth + 4;
							}
							iColumnsWidth += colIcon.Width;
							dgcs.GridColumnStyles.Add(colIcon);
						}
						else if (gcStyle == GrdColumnStyle.IconText)
						{
							DataGridIconTextColumn colIconText = new DataGridIconTextColumn(imgIconList, eventHandler.IconIndexForRowHandler, iColumn);
							colIconText.HeaderText = strHeaderText;
							colIconText.MappingName = dc.ColumnName;
							colIconText.NullText = strNullText;
							int iCurrentWidth = (int) g.MeasureString(colIconText.HeaderText, dataGrid.Font).Width;
							colIconText.Alignment = align;
							colIconText.ReadOnly = blnReadOnly;
							if (eventHandler.ClickHandler != null) {colIconText.TextBox.Click += eventHandler.ClickHandler;}
							if (eventHandler.DoubleClickHandler != null) {colIconText.TextBox.DoubleClick += eventHandler.DoubleClickHandler;}
							if (eventHandler.KeyDownHandler != null) {colIconText.TextBox.KeyDown += eventHandler.KeyDownHandler;}
							if (eventHandler.KeyPressHandler != null) {colIconText.TextBox.KeyPress += eventHandler.KeyPressHandler;}
							if (eventHandler.LeaveHandler != null) {colIconText.TextBox.Leave += eventHandler.LeaveHandler;}
							if (eventHandler.ValidatingHandler != null) {colIconText.TextBox.Validating += eventHandler.ValidatingHandler;}
							if (blnHide)
								colIconText.Width = 0;
							else
							{
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted)
									{
										if (null != dr[dc.ColumnName])
										{
											int iColWidth = 0;
											// Dates are measured in short-date form plus 5 pixels.
											// Double and Decimal values are parsed back from their
											// string form and formatted with the column's Format,
											// so the measured text matches what is displayed.
											// Other types use ToString. ItemArray[iColumn] is the
											// same cell as dr[dc.ColumnName].
											if(dr[dc.ColumnName].GetType().ToString() == "System.DateTime")
											{
												iColWidth = 5 +  (int)g.MeasureString(
													DateTime.Parse(dr.ItemArray[iColumn].ToString()).ToString("d"), 
													dataGrid.Font).Width;
											}
											else if(dr[dc.ColumnName].GetType().ToString() == "System.Double")
											{
				
												iColWidth = (int)g.MeasureString(
													Double.Parse(dr.ItemArray[iColumn].ToString(),
													System.Globalization.NumberStyles.Any).ToString(strFormat), 
													dataGrid.Font).Width;
											}
											else if(dr[dc.ColumnName].GetType().ToString() == "System.Decimal")
											{						
												iColWidth = (int)g.MeasureString(
													Decimal.Parse(dr.ItemArray[iColumn].ToString(),
													System.Globalization.NumberStyles.Any).ToString(strFormat), 
													dataGrid.Font).Width;
											}
											else
											{
												iColWidth = (int) g.MeasureString(dr.ItemArray[iColumn].ToString(), dataGrid.Font).Width;
											}
											iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
										}
									}
								}
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								iCurrentWidth = Math.Min(iCurrentWidth, iMaxWidth);
								colIconText.Width = iCurrentWidth + 4;
							}
							iColumnsWidth += colIconText.Width;
							dgcs.GridColumnStyles.Add(colIconText);
						}
						else if (gcStyle == GrdColumnStyle.CheckBox)
						{
							// Checkbox column whose size and events follow the same pattern as the
							// text columns; no TextBox events are wired for it.
							DataGridBoolColumn colBool = new DataGridBoolColumn();
							colBool.HeaderText = strHeaderText;
							colBool.MappingName = dc.ColumnName;
							// With AllowNull off the checkbox has only checked and unchecked
							// states, with no third null state.
							colBool.AllowNull = false;
							colBool.NullText = strNullText;
							int iCurrentWidth = (int) g.MeasureString(colBool.HeaderText, dataGrid.Font).Width;
							colBool.Alignment = align;
							colBool.ReadOnly = blnReadOnly;
							if (blnHide)
								colBool.Width = 0;
							else
							{
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted)
									{
										if (null != dr[dc.ColumnName])
										{
											int iColWidth = 0;
											// Same type-dependent measurement as in the icon-text
											// branch, applied to the checkbox column's sampled
											// cells.
											if(dr[dc.ColumnName].GetType().ToString() == "System.DateTime")
											{
												iColWidth = 5 +  (int)g.MeasureString(
													DateTime.Parse(dr.ItemArray[iColumn].ToString()).ToString("d"), 
													dataGrid.Font).Width;
											}
											else if(dr[dc.ColumnName].GetType().ToString() == "System.Double")
											{
				
												iColWidth = (int)g.MeasureString(
													Double.Parse(dr.ItemArray[iColumn].ToString(),
													System.Globalization.NumberStyles.Any).ToString(strFormat), 
													dataGrid.Font).Width;
											}
											else if(dr[dc.ColumnName].GetType().ToString() == "System.Decimal")
											{						
												iColWidth = (int)g.MeasureString(
													Decimal.Parse(dr.ItemArray[iColumn].ToString(),
													System.Globalization.NumberStyles.Any).ToString(strFormat), 
													dataGrid.Font).Width;
											}
											else
											{
												iColWidth = (int) g.MeasureString(dr.ItemArray[iColumn].ToString(), dataGrid.Font).Width;
											}
											iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
										}
									}
								}
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								iCurrentWidth = Math.Min(iCurrentWidth, iMaxWidth);
								colBool.Width = iCurrentWidth + 4;
							}
							iColumnsWidth += colBool.Width;
							dgcs.GridColumnStyles.Add(colBool);
						}
						else if (gcStyle == GrdColumnStyle.ComboBox)
						{
							// The lookup table and member names come from the format; a missing
							// table makes the value conversions throw when the cell is painted or
							// edited.
							DataGridComboBoxColumn colCombo = new DataGridComboBoxColumn(eventHandler.ComboBoxSelectedChanged);
							colCombo.HeaderText = strHeaderText;
							colCombo.MappingName = dc.ColumnName;
							colCombo.myComboBox.DataSource = dtCombobox;
							colCombo.myComboBox.ValueMember = strComboBoxValueMember;
							colCombo.myComboBox.DisplayMember = strComboboxDisplayMember;
							int iCurrentWidth = (int) g.MeasureString(colCombo.HeaderText, dataGrid.Font).Width;
							colCombo.ReadOnly = blnReadOnly;
							if (blnHide)
								colCombo.Width = 0;
							else
							{
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted)
									{
										if (null != dr[dc.ColumnName])
										{
											int iColWidth = 0;
											// The stored value is measured, not its display text,
											// so a short code mapped to a long name can come out
											// narrower than the text shown.
											iColWidth = (int)g.MeasureString(dr.ItemArray[iColumn].ToString(), dataGrid.Font).Width;
											iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
										}
									}
								}
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								iCurrentWidth = Math.Min(iCurrentWidth, iMaxWidth);
								// 14 pixels of padding instead of 4; for example, 60 px of content
								// gives 74.
								colCombo.Width = iCurrentWidth + 14;
							}
							iColumnsWidth += colCombo.Width;
							dgcs.GridColumnStyles.Add(colCombo);
						}
						else if (eventHandler.ColorRowColHandler == null)
						{
							DataGridTextBoxColumn colText = new DataGridTextBoxColumn();
							colText.HeaderText = strHeaderText;
							colText.MappingName = dc.ColumnName;
							int iCurrentWidth = (int) g.MeasureString(colText.HeaderText, dataGrid.Font).Width;
							colText.Alignment = align;
							colText.ReadOnly = blnReadOnly;
							colText.Format = strFormat;
							colText.NullText = strNullText;
							// Typed text is converted to upper case in the edit box, and MaxLength
							// limits how many characters can be entered.
							colText.TextBox.CharacterCasing = CharacterCasing.Upper;
							colText.TextBox.MaxLength = iMaxLength;
							if (eventHandler.ClickHandler != null) {colText.TextBox.Click += eventHandler.ClickHandler;}
							if (eventHandler.DoubleClickHandler != null) {colText.TextBox.DoubleClick += eventHandler.DoubleClickHandler;}
							if (eventHandler.KeyDownHandler != null) {colText.TextBox.KeyDown += eventHandler.KeyDownHandler;}
							if (eventHandler.KeyPressHandler != null) {colText.TextBox.KeyPress += eventHandler.KeyPressHandler;}
							if (eventHandler.LeaveHandler != null) {colText.TextBox.Leave += eventHandler.LeaveHandler;}
							if (eventHandler.ValidatingHandler != null) {colText.TextBox.Validating += eventHandler.ValidatingHandler;}
							if (blnHide)
								colText.Width = 0;
							else
							{
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted)
									{
										if (null != dr[dc.ColumnName])
										{
											int iColWidth = 0;
											if(dr[dc.ColumnName].GetType().ToString() == "System.DateTime")
											{
												iColWidth = 5 +  (int)g.MeasureString(
													DateTime.Parse(dr.ItemArray[iColumn].ToString()).ToString("d"), 
													dataGrid.Font).Width;
											}
											else if(dr[dc.ColumnName].GetType().ToString() == "System.Double")
											{
				
												iColWidth = (int)g.MeasureString(
													Double.Parse(dr.ItemArray[iColumn].ToString(),
													System.Globalization.NumberStyles.Any).ToString(strFormat), 
													dataGrid.Font).Width;
											}
											else if(dr[dc.ColumnName].GetType().ToString() == "System.Decimal")
											{						
												iColWidth = (int)g.MeasureString(
													Decimal.Parse(dr.ItemArray[iColumn].ToString(),
													System.Globalization.NumberStyles.Any).ToString(strFormat), 
													dataGrid.Font).Width;
											}
											else
											{
												iColWidth = (int) g.MeasureString(dr.ItemArray[iColumn].ToString(), dataGrid.Font).Width;
											}
											iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
										}
									}
								}
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								iCurrentWidth = Math.Min(iCurrentWidth, iMaxWidth);
								colText.Width = iCurrentWidth + 4;
							}
							iColumnsWidth += colText.Width;
							dgcs.GridColumnStyles.Add(colText);
						}
						else
						{
							// Uses the two-delegate constructor only when a fore-color callback is
							// present; otherwise text is painted black.
							DataGridTextBoxColumnEx colTextEx;
							if (eventHandler.ForeColorRowColHandler == null)
								colTextEx = new DataGridTextBoxColumnEx(eventHandler.ColorRowColHandler, iColumn);
							else
								colTextEx = new DataGridTextBoxColumnEx(eventHandler.ColorRowColHandler, eventHandler.ForeColorRowColHandler, iColumn);
							colTextEx.HeaderText = strHeaderText;
							colTextEx.MappingName = dc.ColumnName;
							int iCurrentWidth = (int) g.MeasureString(colTextEx.HeaderText, dataGrid.Font).Width;
							colTextEx.Alignment = align;
							colTextEx.ReadOnly = blnReadOnly;
							colTextEx.Format = strFormat;
							colTextEx.NullText = strNullText;
							colTextEx.TextBox.CharacterCasing = CharacterCasing.Upper;
							colTextEx.TextBox.MaxLength = iMaxLength;
							if (eventHandler.ClickHandler != null) {colTextEx.TextBox.Click += eventHandler.ClickHandler;}
							if (eventHandler.DoubleClickHandler != null) {colTextEx.TextBox.DoubleClick += eventHandler.DoubleClickHandler;}
							if (eventHandler.KeyDownHandler != null) {colTextEx.TextBox.KeyDown += eventHandler.KeyDownHandler;}
							if (eventHandler.KeyPressHandler != null) {colTextEx.TextBox.KeyPress += eventHandler.KeyPressHandler;}
							if (eventHandler.LeaveHandler != null) {colTextEx.TextBox.Leave += eventHandler.LeaveHandler;}
							if (eventHandler.ValidatingHandler != null) {colTextEx.TextBox.Validating += eventHandler.ValidatingHandler;}
							if (blnHide)
								colTextEx.Width = 0;
							else
							{
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted)
									{
										if (null != dr[dc.ColumnName])
										{
											int iColWidth = 0;
											if(dr[dc.ColumnName].GetType().ToString() == "System.DateTime")
											{
												iColWidth = 5 +  (int)g.MeasureString(
													DateTime.Parse(dr.ItemArray[iColumn].ToString()).ToString("d"), 
													dataGrid.Font).Width;
											}
											else if(dr[dc.ColumnName].GetType().ToString() == "System.Double")
											{
				
												iColWidth = (int)g.MeasureString(
													Double.Parse(dr.ItemArray[iColumn].ToString(),
													System.Globalization.NumberStyles.Any).ToString(strFormat), 
													dataGrid.Font).Width;
											}
											else if(dr[dc.ColumnName].GetType().ToString() == "System.Decimal")
											{						
												iColWidth = (int)g.MeasureString(
													Decimal.Parse(dr.ItemArray[iColumn].ToString(),
													System.Globalization.NumberStyles.Any).ToString(strFormat), 
													dataGrid.Font).Width;
											}
											else
											{
												iColWidth = (int) g.MeasureString(dr.ItemArray[iColumn].ToString(), dataGrid.Font).Width;
											}
											iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
										}
									}
								}
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								iCurrentWidth = Math.Min(iCurrentWidth, iMaxWidth);
								// Hidden columns skip the sampling and keep width 0, but they are
								// still added, so style positions match data column order except
								// for None columns.
								colTextEx.Width = iCurrentWidth + 4;
							}
							iColumnsWidth += colTextEx.Width;
							dgcs.GridColumnStyles.Add(colTextEx);
						}
					}
				}
				// Added only after every column succeeded; until then the grid has no table style.
				dataGrid.TableStyles.Add(dgcs);
			}
			catch(Exception e)
			{
				// The message box shows only the message text; the method still returns normally
				// with the partial width total.
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
			finally 
			{
				// Releases the measuring Graphics whether or not the build succeeded.
				g.Dispose();
			}
			return iColumnsWidth;
		}
		/// <summary>
		/// Narrower variant. It builds only CheckBox, plain text and back-colored text columns, so
		/// every other style that is not None becomes text. It applies MinWidth but not MaxWidth or
		/// MaxLength and wires only click and double-click. It never uses ForeColorRowColHandler,
		/// so colored cells always have black text, and only the plain text branch upper-cases
		/// input.
		/// </summary>
		public static int GrdFormatEx(DataGrid dataGrid, GrdColumnFormat[] columnFormats, GrdColumnEventHandler eventHandler, int iRows)
		{
			int iColumnsWidth = 0;
			int iMaxRows2Check = 15;
			Graphics g = dataGrid.CreateGraphics();
			DataGridTableStyle dgcs = new DataGridTableStyle();
			(dataGrid.DataSource as DataView ?? ((DataTable) dataGrid.DataSource).DefaultView).AllowNew = false;
			try
			{
				DataTable dt;
				if (dataGrid.DataSource.GetType().FullName == "System.Data.DataView")
					dt = ((DataView)dataGrid.DataSource).Table;
				else
					dt = (DataTable) dataGrid.DataSource;
				// iRows sets the sample size: -1 means every row, a positive value is capped at
				// the row count, and anything else means 15. For example, iRows 100 with 40 rows
				// samples 40, and iRows 0 with 40 rows samples 15.
				if (iRows == -1)
				{
					iMaxRows2Check = dt.Rows.Count;
				}
				else if (iRows > 0)
				{
					iMaxRows2Check = Math.Min(dt.Rows.Count, iRows);
				}
				else
				{
					iMaxRows2Check = Math.Min(iMaxRows2Check, dt.Rows.Count);
				}

				dataGrid.TableStyles.Clear();
				dgcs.MappingName = dt.TableName;
            
				for (int iColumn = 0; iColumn < dt.Columns.Count; iColumn++)
				{
					DataColumn dc = dt.Columns[iColumn];
					int iColumnStyleFormatIdx = 0;
					bool blnReadOnly = true;
					bool blnHide = false;
					HorizontalAlignment align = HorizontalAlignment.Left;
					string strFormat = "";
					string strHeaderText = "";
					GrdColumnStyle gcStyle = GrdColumnStyle.TextBox;
					string strNullText = null;
					int iMinWidth = -1;
					int iMaxWidth = 10000;
					iColumnStyleFormatIdx = GrdColumnIdxWithoutException(columnFormats, dc.ColumnName);
					if (iColumnStyleFormatIdx >= 0)
					{
						// Get Column Attributes
						gcStyle = columnFormats[iColumnStyleFormatIdx].Style;
						blnReadOnly = columnFormats[iColumnStyleFormatIdx].ReadOnly;
						blnHide = columnFormats[iColumnStyleFormatIdx].Hide;
						align = columnFormats[iColumnStyleFormatIdx].Alignment;
						strFormat = columnFormats[iColumnStyleFormatIdx].Format;
						strHeaderText = columnFormats[iColumnStyleFormatIdx].HeaderText;
						strNullText = columnFormats[iColumnStyleFormatIdx].NullText;
						iMinWidth = columnFormats[iColumnStyleFormatIdx].MinWidth;
						iMaxWidth = columnFormats[iColumnStyleFormatIdx].MaxWidth;
					}
					else
					{
						// defaults
						strHeaderText = dc.ColumnName;
					}
					if (gcStyle != GrdColumnStyle.None)
					{
						if (gcStyle == GrdColumnStyle.CheckBox)
						{
							DataGridBoolColumn colBool = new DataGridBoolColumn();
							colBool.HeaderText = strHeaderText;
							colBool.MappingName = dc.ColumnName;
							colBool.AllowNull = false;
							colBool.NullText = strNullText;
							int iCurrentWidth = (int) g.MeasureString(colBool.HeaderText, dataGrid.Font).Width;
							colBool.Alignment = align;
							colBool.ReadOnly = blnReadOnly;
							if (blnHide)
								colBool.Width = 0;
							else
							{
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted && null != dr[dc.ColumnName])
									{
										int iColWidth = 0;
										// Checkbox cells are measured by their raw ToString text,
										// such as "True", with no type-specific formatting.
										iColWidth = (int)g.MeasureString(dr.ItemArray[iColumn].ToString(), dataGrid.Font).Width;
										iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
									}
								}
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								// Only the minimum applies here; a long value widens the column
								// without any cap.
								colBool.Width = iCurrentWidth + 4;
							}
							iColumnsWidth += colBool.Width;
							dgcs.GridColumnStyles.Add(colBool);
						}
						else if (eventHandler.ColorRowColHandler == null)
						{
							DataGridTextBoxColumn colText = new DataGridTextBoxColumn();
							colText.HeaderText = strHeaderText;
							colText.MappingName = dc.ColumnName;
							int iCurrentWidth = (int) g.MeasureString(colText.HeaderText, dataGrid.Font).Width;
							colText.Alignment = align;
							colText.ReadOnly = blnReadOnly;
							colText.Format = strFormat;
							colText.NullText = strNullText;
							colText.TextBox.CharacterCasing = CharacterCasing.Upper;
							if (eventHandler.ClickHandler != null) {colText.TextBox.Click += eventHandler.ClickHandler;}
							if (eventHandler.DoubleClickHandler != null) {colText.TextBox.DoubleClick += eventHandler.DoubleClickHandler;}
							if (blnHide)
								colText.Width = 0;
							else
							{
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted && null != dr[dc.ColumnName])
									{
										int iColWidth = 0;
										// Same type-dependent measurement as in the three-argument
										// variant: short date plus 5 pixels, Format for Double and
										// Decimal, ToString otherwise.
										if(dr[dc.ColumnName].GetType().ToString() == "System.DateTime")
										{
											iColWidth = 5 +  (int)g.MeasureString(
												DateTime.Parse(dr.ItemArray[iColumn].ToString()).ToString("d"), 
												dataGrid.Font).Width;
										}
										else if(dr[dc.ColumnName].GetType().ToString() == "System.Double")
										{
				
											iColWidth = (int)g.MeasureString(
												Double.Parse(dr.ItemArray[iColumn].ToString(),
												System.Globalization.NumberStyles.Any).ToString(strFormat), 
												dataGrid.Font).Width;
										}
										else if(dr[dc.ColumnName].GetType().ToString() == "System.Decimal")
										{						
											iColWidth = (int)g.MeasureString(
												Decimal.Parse(dr.ItemArray[iColumn].ToString(),
												System.Globalization.NumberStyles.Any).ToString(strFormat), 
												dataGrid.Font).Width;
										}
										else
										{
											iColWidth = (int) g.MeasureString(dr.ItemArray[iColumn].ToString(), dataGrid.Font).Width;
										}
										iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
									}
								}
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								colText.Width = iCurrentWidth + 4;
							}
							iColumnsWidth += colText.Width;
							dgcs.GridColumnStyles.Add(colText);
						}
						else
						{
							// Always the back-color-only constructor, whatever
							// ForeColorRowColHandler holds.
							DataGridTextBoxColumnEx colTextEx = new DataGridTextBoxColumnEx(eventHandler.ColorRowColHandler, iColumn);
							colTextEx.HeaderText = strHeaderText;
							colTextEx.MappingName = dc.ColumnName;
							int iCurrentWidth = (int) g.MeasureString(colTextEx.HeaderText, dataGrid.Font).Width;
							colTextEx.Alignment = align;
							colTextEx.ReadOnly = blnReadOnly;
							colTextEx.Format = strFormat;
							colTextEx.NullText = strNullText;
							if (eventHandler.ClickHandler != null) {colTextEx.TextBox.Click += eventHandler.ClickHandler;}
							if (eventHandler.DoubleClickHandler != null) {colTextEx.TextBox.DoubleClick += eventHandler.DoubleClickHandler;}
							if (blnHide)
								colTextEx.Width = 0;
							else
							{
								for (int i = 0; i < iMaxRows2Check; i++)
								{
									DataRow dr = dt.Rows[i];
									if (dr.RowState != DataRowState.Deleted && null != dr[dc.ColumnName])
									{
										int iColWidth = 0;
										if(dr[dc.ColumnName].GetType().ToString() == "System.DateTime")
										{
											iColWidth = 5 +  (int)g.MeasureString(
												DateTime.Parse(dr.ItemArray[iColumn].ToString()).ToString("d"), 
												dataGrid.Font).Width;
										}
										else if(dr[dc.ColumnName].GetType().ToString() == "System.Double")
										{
				
											iColWidth = (int)g.MeasureString(
												Double.Parse(dr.ItemArray[iColumn].ToString(),
												System.Globalization.NumberStyles.Any).ToString(strFormat), 
												dataGrid.Font).Width;
										}
										else if(dr[dc.ColumnName].GetType().ToString() == "System.Decimal")
										{						
											iColWidth = (int)g.MeasureString(
												Decimal.Parse(dr.ItemArray[iColumn].ToString(),
												System.Globalization.NumberStyles.Any).ToString(strFormat), 
												dataGrid.Font).Width;
										}
										else
										{
											iColWidth = (int) g.MeasureString(dr.ItemArray[iColumn].ToString(), dataGrid.Font).Width;
										}
										iCurrentWidth = Math.Max(iCurrentWidth, iColWidth);
									}
								}
								iCurrentWidth = Math.Max(iCurrentWidth, iMinWidth);
								colTextEx.Width = iCurrentWidth + 4;
							}
							iColumnsWidth += colTextEx.Width;
							dgcs.GridColumnStyles.Add(colTextEx);
						}
					}
				}
				dataGrid.TableStyles.Add(dgcs);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
			finally 
			{
				g.Dispose();
			}
			return iColumnsWidth;
		}
		/// <summary>
		/// Throws a plain Exception naming the column when the grid does not show it.
		/// </summary>
		public static int GetIdx(DataGrid dataGrid, string sName)
		{
			int iColumnIdx = -1;
			iColumnIdx = GetIdxWithoutException(dataGrid, sName);
			if (iColumnIdx == -1)
			{
				throw new Exception("GetIdx : Column " + sName + " not found");
			}
			return iColumnIdx;
        
		}
		/// <summary>
		/// Finds the column's position as the grid shows it. Without table styles, only columns
		/// whose ColumnMapping is not Hidden are counted; for columns A, B (hidden) and C, C is at
		/// 1. With table styles, it is the position among the first table style's column styles,
		/// zero-width ones included. The scan does not stop at a match, so with duplicates the last
		/// one wins. It returns -1 when DataSource is null or nothing matches.
		/// </summary>
		public static int GetIdxWithoutException(DataGrid dataGrid, string sName)
		{
			int iColumnIdx = -1;
			int iCounter = 0;
			if (dataGrid.DataSource != null)
			{
				DataTable dt;
				if (dataGrid.DataSource.GetType().FullName == "System.Data.DataView")
					dt = ((DataView)dataGrid.DataSource).Table;
				else
					dt = (DataTable) dataGrid.DataSource;
				if (dataGrid.TableStyles.Count == 0)
				{
					foreach (System.Data.DataColumn col in dt.Columns)
					{
						if (col.ColumnMapping != MappingType.Hidden)
						{
							if (col.ColumnName == sName)
							{
								iColumnIdx = iCounter;
							}
							iCounter++;
						}
					}
				}
				else
				{
					DataGridTableStyle dgcs = new DataGridTableStyle();
					dgcs = dataGrid.TableStyles[0];
					iCounter = 0;
					foreach (DataGridColumnStyle st in dgcs.GridColumnStyles)
					{
						if (st.MappingName == sName)
						{
							iColumnIdx = iCounter;
						}
						iCounter++;
					}
				}
			}
			return iColumnIdx;        
		}
		#endregion
		/// <summary>
		/// Sums through the table's DefaultView, so rows its RowFilter or RowStateFilter hides are
		/// left out. DBNull cells are skipped; other values must convert to double, or Convert
		/// throws. DataSource must be a DataTable, and an empty view gives 0.
		/// </summary>
		public static double GrdDVGetSumCol(DataGrid dataGrid, string columnName)
		{
			double iSum = 0;
			foreach(DataRowView x in ((DataTable) dataGrid.DataSource).DefaultView)
				if (x[columnName] != DBNull.Value)
					iSum += Convert.ToDouble(x[columnName]);
			return iSum;
		}
		/// <summary>
		/// Counts the rows the DefaultView currently shows by enumerating it. A DataView source
		/// fails the cast, and the error is rethrown with the method name as prefix.
		/// </summary>
		public static int GrdDVRowCount(DataGrid dataGrid)
		{
			int iRowsCount = 0;
			try
			{
				foreach(DataRowView x in ((DataTable) dataGrid.DataSource).DefaultView)
					iRowsCount++;
				return iRowsCount;
			}
			catch(Exception e)
			{
				throw new Exception("GrdDVRowCount :" + e.Message);
			}
			finally
			{
			}
		}
		/// <summary>
		/// Deletes the table row behind the grid's current row by comparing the primary key values
		/// in dt.PrimaryKey. Grid cells are read from position 0 upward, one for each non-hidden
		/// key column, so the key columns are expected to be the leftmost visible grid columns, in
		/// key order. Only the first matching row is deleted. With no primary key, or no match,
		/// nothing is deleted and no error is raised.
		/// </summary>
		public static void DeleteRowInGrid(DataGrid grdDelete)
		{
			int iIdxToDelete = -1;
			// Index of the row under the grid's cursor, as the grid displays it; the cells at this
			// index are compared against each table row.
			int iCurrentRow = grdDelete.CurrentRowIndex;
			DataTable dt = (DataTable) grdDelete.DataSource;
			DataColumn [] primaryKey = dt.PrimaryKey;
			int iLoopForPrimaryKey;
			int iProcessColumn;
			bool blnDeleted = false;
			try
			{
				// iIdxToDelete advances for every row, deleted rows included, so it always equals
				// the row's position in dt.Rows.
				foreach (DataRow dr in dt.Rows)
				{
					iIdxToDelete++;
					iLoopForPrimaryKey = 0;
					iProcessColumn = 0;
					if (dr.RowState.ToString() != "Deleted")
					{
						// Walks the key columns for this row; iLoopForPrimaryKey counts key
						// columns, and iProcessColumn counts the grid cells compared so far.
						while (iLoopForPrimaryKey < primaryKey.Length)
						{
							// A hidden key column is skipped without moving to the next grid cell,
							// because the grid does not display it.
							if (dt.Columns[primaryKey[iLoopForPrimaryKey].ColumnName].ColumnMapping.ToString()!="Hidden")
							{
								// Compares trimmed text. Example: with key (Code, Line) and a
								// current grid row showing "A1 " and "2", the row whose Code is
								// "A1" and Line is 2 matches both parts and is deleted.
								if (grdDelete[iCurrentRow, iProcessColumn].ToString().Trim() == dt.Rows[iIdxToDelete][primaryKey[iLoopForPrimaryKey].ColumnName].ToString().Trim())
								{
									iLoopForPrimaryKey ++;
									iProcessColumn ++;
									// Find row
									if (iLoopForPrimaryKey == primaryKey.Length)
									{
										// To Delete
										dt.Rows[iIdxToDelete].Delete();
										blnDeleted = true;
									}
								}
								else
								{
									// Setting the counter to the table's column count, which is
									// never smaller than the key length, ends the while loop for
									// this row at the first mismatch.
									iLoopForPrimaryKey = dt.Columns.Count;
								}
							}
							else
								iLoopForPrimaryKey ++;
						}
					}
					// Stops after the first deletion, so at most one row is removed per call.
					if (blnDeleted)
					{
						// Find and leave
						break;
					}
				}
			}
			catch (Exception e)
			{
				// Wraps any failure, such as a non-DataTable source or a bad cell index, with the
				// method name as prefix; only the message is kept.
				throw new Exception("DeleteRowInGrid :" + e.Message);
			}
			finally
			{
				dt = null;
			}
		}
		#endregion
	}
}
