using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using MINONO.Shared;


namespace MINONO.Shared
{
    ///<summary>
    /// GridSourceLog
    ///<para>Class that handles the Source Log grid.</para>
    ///</summary>
    public class GridSourceLog
    {
        //I decided to put the column definitions here as they are used everywhere and may change with different requirement.
        public static string[] astrGrdCols = { "SLType",
                    "SourceLogNo",
                    "SLDate",
                    "PlantCode",
                    "VendorCode",
                    "VendorType",
                    "SC",
                    "SalesType",
                    "CurrencyCode",
                    "UnitCost",
                    "FixMetal",
                    "MetalCode",
                    "MetalPrice",
                    "POPrice",
                    "TotalToolUP",
                    "ToolSource",
                    "StatusDisplay",
                    "ImpDuty",
                    "ExpDuty",
                    "VendorShipTermCode",
                    "ShipFromCode",
                    "ZoneCode",
                    "zrrCode",
                    "OriginCountryCode",
                    "IncoTermCode",
                    "DeliveryPointCode",
                    "FreightCurrencyCode",
                    "FreightPriceKG",
                    "RouteCode",
                    "Peso",
                    "FreightPrice",
                    "QtyLimit",
                    "QtyLimitBO",
                    "Qty",
                    "Weeks",
                    "FLT",
                    "TLT",
                    "BoxQty",
                    "LOP",
                    "TCStatus",
                    "StatusForColor",
                    "Status",
                    "Item",
                    "Sel",
                    "ManualChange",
                    "Color",
                    "CostType",
                    "RevStaColor",
                    "StatusCostType",
                    "WATLT"     
        };
 

        /// <summary>
        /// LoadGridSourceLog
        /// <para>Will load a grid with the given source log information. A number of extra fields may
        /// need to be calculated in the final front ends approach, and additional fields may be displayed
        /// in  the grid in the final application approach. Therefore be aware of such a possibility.</para>
        /// </summary>
        /// <param name="grdvGrid">The DataGridView to load the information into.</param>
        /// <param name="pItem">Item to search on</param>
        /// <param name="pPlant">Plant  to search on</param>
        /// <param name="pVendor">Vendor to search on</param>
        /// <param name="pType">Whether to view Vendor Type (VendorType)s only (AVL not set up yet)</param>
        /// <param name="pSLNo">The source log number</param>
        /// <param name="pNotSLNo">A source log number to specifically not match against</param>
        /// <param name="pFPN">Not applicable here</param>
        /// <param name="blnShowClosed">Whether to show the source logs marked as closed as well</param>
        /// <param name="pCaption">Receives the caption for the form that displays the grid.</param>
        /// <returns>The loaded grid.</returns>
        public static DataGridView LoadGridSourceLog(DataGridView grdvGrid, string pItem, string pPlant, string pVendor, string pType, 
                                                    long pSLNo, long pNotSLNo, string pFPN, bool blnShowClosed, ref string pCaption)
        {
            // Forwards with an empty sales type.
            return LoadGridSourceLog(grdvGrid, pItem, pPlant, pVendor, pType, pSLNo, pNotSLNo, pFPN, blnShowClosed, ref pCaption, "");
        }
        public static DataGridView LoadGridSourceLog(DataGridView grdvGrid, string pItem, string pPlant, string pVendor, string pType,
                                                    long pSLNo, long pNotSLNo, string pFPN, bool blnShowClosed, ref string pCaption, string pSalesType)
        {
            DataSet dsGridSourceLog;
            // The parameter sizes must match the SourceLog_Get procedure. For example, a plant
            // code longer than 3 characters is cut at the VarChar(3) boundary.
            SqlParameter[] parameters = new SqlParameter[10];
            parameters[0] = new SqlParameter("@vchSearchType", SqlDbType.VarChar, 100);
            parameters[1] = new SqlParameter("@vchItem", SqlDbType.VarChar, 30);
            parameters[2] = new SqlParameter("@vchPlant", SqlDbType.VarChar, 3);
            parameters[3] = new SqlParameter("@vchVendor", SqlDbType.VarChar, 10);
            parameters[4] = new SqlParameter("@vchType", SqlDbType.VarChar, 10);
            parameters[5] = new SqlParameter("@intSLNo", SqlDbType.BigInt);
            parameters[6] = new SqlParameter("@intNotSLNo", SqlDbType.BigInt);
            parameters[7] = new SqlParameter("@vchFPN", SqlDbType.VarChar, 12);
            parameters[8] = new SqlParameter("@bitShowClosed", SqlDbType.Bit);
            parameters[9] = new SqlParameter("@vchSalesType", SqlDbType.VarChar, 3);

            // The search type is always sent as the Details option's name, so every call asks for
            // the detailed result.
            parameters[0].Value = AppConstants.SearchOption.Details.ToString();
            parameters[1].Value = pItem;
            parameters[2].Value = pPlant;
            parameters[3].Value = pVendor;
            parameters[4].Value = pType;
            parameters[5].Value = pSLNo;
            parameters[6].Value = pNotSLNo;
            parameters[7].Value = pFPN;
            parameters[8].Value = (blnShowClosed ? 1 : 0);
            parameters[9].Value = pSalesType;

            dsGridSourceLog = DataManager.ExecuteDataset(DataManager.DataBaseName.FSM, CommandType.StoredProcedure, "SourceLog_Get", parameters);
            // The procedure must return two tables: the first with at least one row holding
            // Caption, the second holding the grid rows. A null result leaves both the grid and
            // pCaption as they were.
            if (dsGridSourceLog != null)
            {
                pCaption = dsGridSourceLog.Tables[0].Rows[0]["Caption"].ToString();
                FillDataGrid(grdvGrid, dsGridSourceLog.Tables[1], astrGrdCols);
                // Colouring runs after binding because it reads and writes the bound cells by
                // column name.
                GridSourceLog_RowLoaded(grdvGrid);
            }
            return grdvGrid;
        }
        /// <summary>
        /// ViewExtraFields
        /// <para>displays the relevant columns depending on the check boxes selected.</para>
        /// <param name="dgvSL">Datgrid view source log</param>
        /// <param name="mstrType">Type of source log eg all or 1 source</param>
        /// <param name="chkSLType">source log type to show</param>
        /// <param name="ChkCType">Vendor type to show</param>
        /// <param name="chkMetal">Metal to show</param>
        /// <param name="chkExpTax">Export Duty to show</param>
        /// <param name="chkShipDet">Shipdetails to show</param>
        /// <param name="chkQtyLimBO">Qty LimitBO to show</param>
        /// <returns>Datagridview of souce log</returns>
        /// </summary>   
        public static DataGridView ViewExtraFields(DataGridView dgvSL, string mstrType, CheckBox chkSLType, 
                        CheckBox ChkCType, CheckBox chkMetal, CheckBox chkExpTax, CheckBox chkShipDet, CheckBox chkQtyLimBO  )
        {           
            bool blnColPlant, blnColVend, blnVendView;

                // AVL and PLASC views show the plant column instead of the vendor column. Every
                // other type shows the vendor column.
                if (mstrType == "AVL" || mstrType == "PLASC")
                {
                    blnColPlant = true;
                    blnColVend = false;
                }
                else
                {
                    blnColPlant = false;
                    blnColVend = true;
                }

                // Outside PLASC, the optional column groups start hidden and their check boxes
                // stay visible so the user can turn them back on. In PLASC, both the columns and
                // the check boxes are hidden.
                if (mstrType != "PLASC")
                {
                    blnVendView = true;               
                    dgvSL = ViewHideFields(dgvSL,"chkCtype", false);                    
                    dgvSL = ViewHideFields(dgvSL,"chkMetal", false);                    
                    dgvSL = ViewHideFields(dgvSL, "chkShipDet", false); 
                    dgvSL = ViewHideFields(dgvSL,"chkExpTax", false);
                    dgvSL = ViewHideFields(dgvSL,"chkQtyLimBO", false); 
                }
                else
                {
                    // If we are viewing from the PLASC screen, don't allow Vendor Type to be viewed
                    blnVendView = false;                    
                    dgvSL.Columns["MetalCode"].Visible = blnVendView;
                    dgvSL.Columns["MetalPrice"].Visible = blnVendView;
                    dgvSL.Columns["ExpDuty"].Visible = blnVendView;
                    dgvSL.Columns["VendorShipTermCode"].Visible = blnVendView;
                    dgvSL.Columns["ShipFromCode"].Visible = blnVendView;
                    dgvSL.Columns["ZoneCode"].Visible = blnVendView;
                    dgvSL.Columns["zrrCode"].Visible = blnVendView;
                    dgvSL.Columns["FreightPriceKG"].Visible = blnVendView;
                    dgvSL.Columns["QtyLimitBO"].Visible = blnVendView;
                }


                ChkCType.Visible = blnVendView;
                chkMetal.Visible = blnVendView;
                chkExpTax.Visible = blnVendView;

                chkShipDet.Visible = blnVendView;
                chkQtyLimBO.Visible = blnVendView;
                //Show SLType Column according to user selection no matter what type of View.
                dgvSL = ViewHideFields(dgvSL, "chkSLType", chkSLType.Checked);

                dgvSL.Columns["PlantCode"].Visible = blnColPlant;
                dgvSL.Columns["VendorCode"].Visible = blnColVend;

                // These columns have no check box of their own. They are visible in every view except
                // PLASC; the ship-detail ones among them only with the ship-details box ticked.
                dgvSL.Columns["FreightPrice"].Visible = blnVendView;
                dgvSL.Columns["OriginCountryCode"].Visible = blnVendView && chkShipDet.Checked;
                dgvSL.Columns["RouteCode"].Visible = blnVendView && chkShipDet.Checked;
                dgvSL.Columns["TotalToolUP"].Visible = blnVendView;
                dgvSL.Columns["ImpDuty"].Visible = blnVendView;
                dgvSL.Columns["IncoTermCode"].Visible = blnVendView && chkShipDet.Checked;
                dgvSL.Columns["DeliveryPointCode"].Visible = blnVendView && chkShipDet.Checked;
                dgvSL.Columns["Qty"].Visible = blnVendView;

                dgvSL.Columns["Weeks"].Visible = blnVendView;
                dgvSL.Columns["BoxQty"].Visible = blnVendView;
                dgvSL.Columns["QtyLimit"].Visible = blnVendView;

           

            return dgvSL;

        }

        /// <summary>
        /// ViewHideFields
        /// <para>view or hide columns based on the parameters</para>
        /// <param name="dgvSL">Datgridview to use</param>
        /// <param name="strCheck">columns to check</param>
        /// <param name="blnView">boolean to tell whether apply to viewing or hiding columns.</param>
        /// </summary>   
        public static DataGridView ViewHideFields(DataGridView dgvSL, string strCheck, bool blnView)
        {
            // The keys are check box names. An unknown key changes nothing, and "chkExpDuty" and
            // "chkExpTax" act on the same column.
            switch (strCheck)
            {
                case "chkSLType": dgvSL.Columns["SLType"].Visible = blnView; break;
                case "chkCtype": dgvSL.Columns["VendorType"].Visible = blnView; break;
                case "chkMetal":
                    dgvSL.Columns["FixMetal"].Visible = blnView;
                    dgvSL.Columns["MetalCode"].Visible = blnView;
                    // The column name is spelt "MEtalPrice" here, unlike the "MetalPrice" entry in
                    // astrGrdCols.
                    dgvSL.Columns["MEtalPrice"].Visible = blnView;
                    break;
                case "chkExpDuty":
                case "chkExpTax":
                    dgvSL.Columns["ExpDuty"].Visible = blnView;
                    break;
                case "chkShipDet":
                    dgvSL.Columns["ShipFromCode"].Visible = blnView;
                    dgvSL.Columns["ZoneCode"].Visible = blnView;
                    dgvSL.Columns["zrrCode"].Visible = blnView;
                    dgvSL.Columns["OriginCountryCode"].Visible = blnView;
                    dgvSL.Columns["IncoTermCode"].Visible = blnView;
                    dgvSL.Columns["DeliveryPointCode"].Visible = blnView;
                    dgvSL.Columns["FreightPriceKG"].Visible = blnView;
                    dgvSL.Columns["RouteCode"].Visible = blnView;
                    dgvSL.Columns["FreightCurrencyCode"].Visible = blnView;
                    break;
                case "chkQtyLimBO":
                    dgvSL.Columns["QtyLimitBO"].Visible = blnView;
                    break;
            }
            return dgvSL;
        
        }


        /// <summary>
        /// GridSourceLog_RowLoaded
        /// <para>Change rows into color and add specifications</para>
        /// <param name="dgvSL">Datgrid view source log</param>
        /// </summary>   
        public static DataGridView GridSourceLog_RowLoaded(DataGridView dgvSL)
        {
            foreach (DataGridViewRow drwRow in dgvSL.Rows)
            {
                if (drwRow.Cells["VendorCode"].Value.ToString() == "FSNGRP")
                {
                    if ((drwRow.Cells["StatusDisplay"].Value.ToString() == "I") ||
                        (drwRow.Cells["StatusDisplay"].Value.ToString() == ""))
                    {
                        drwRow.Cells["UnitCost"].Value = 0;
                        drwRow.Cells["POPrice"].Value = 0;

                    }
                }
                if (drwRow.Cells["Color"].Value.ToString() != "")
                {
                    // Color holds a colour name. A name that Color.FromName does not recognise
                    // yields an empty colour rather than an error.
                    drwRow.Cells["StatusDisplay"].Style.BackColor = System.Drawing.Color.FromName(drwRow.Cells["Color"].Value.ToString());
                }

                // A tool source of A marks the tool cost green and B marks it yellow. Any other
                // value keeps the default colour.
                if (drwRow.Cells["ToolSource"].Value.ToString() == "A")
                {
                    drwRow.Cells["TotalToolUP"].Style.BackColor = System.Drawing.Color.Green;
                }
                else if (drwRow.Cells["ToolSource"].Value.ToString() == "B")
                {
                    drwRow.Cells["TotalToolUP"].Style.BackColor = System.Drawing.Color.Yellow;
                }

                if (drwRow.Cells["MetalCode"].Value.ToString() == "" || drwRow.Cells["MetalCode"].Value.ToString() == "-")
                {
                    drwRow.Cells["FixMetal"].Style.BackColor = System.Drawing.Color.Lavender;
                }
                else if (drwRow.Cells["FixMetal"].Value.ToString() == "Y")
                {
                    drwRow.Cells["FixMetal"].Style.BackColor = System.Drawing.Color.Orange;
                }
                if (drwRow.Cells["ManualChange"].Value.ToString() == "Y")
                {
                    drwRow.Cells["UnitCost"].Style.BackColor = System.Drawing.Color.Orange;
                    drwRow.Cells["MetalPrice"].Style.BackColor = System.Drawing.Color.Orange;
                }
                // Added to change the backcolor or the SourceLogType cell for RM Labour sourcelogs
                if (drwRow.Cells["SLType"].Value.ToString() == "RM SL")
                {
                    drwRow.Cells["SLType"].Style.BackColor = System.Drawing.Color.Blue;
                    drwRow.Cells["SLType"].Style.ForeColor = System.Drawing.Color.White;
                }
                else
                {
                    drwRow.Cells["SLType"].Style.BackColor = System.Drawing.Color.Brown;
                    drwRow.Cells["SLType"].Style.ForeColor = System.Drawing.Color.White;
                }
                // Added to change the backcolor or the GA Revision cell for StatusColr
                if (drwRow.Cells["RevStaColor"].Value.ToString().Trim() != "")
                {
                    // This writes to a "Rev" cell, which is not among the columns in astrGrdCols.
                    drwRow.Cells["Rev"].Style.BackColor = System.Drawing.Color.FromName(drwRow.Cells["RevStaColor"].Value.ToString().Trim());
                }

            }

            return dgvSL;
        }

        /// <summary>
        /// FillDataGrid
        /// <para>Fills the datagrid with the specified column names. This particular procedure will format these common fields.</para>
        /// </summary>
        /// <param name="grdvGrid">The DataGridView to load the information into.</param>
        /// <param name="dtblData">The data to load into the grid.</param>
        /// <param name="astrColumns">the names of the columns to bind</param>
        public static void FillDataGrid(DataGridView grdvGrid, DataTable dtblData, string[] astrColumns)
        {
            DGVTools.ColumnFormat[] infDynamic = DGVTools.ColumnFormatFromString(astrColumns);
            // The 35-pixel header height leaves room for the two-line captions set below, which
            // break with "\r\n".
            grdvGrid.ColumnHeadersHeight = 35;


            #region DGV Column Details

            // These columns are bound but hidden at first. ViewExtraFields and ViewHideFields turn
            // them on again, and RowLoaded still reads their values for colouring.
            DGVTools.ColumnHide(infDynamic, new string[] { "IncoTermCode",
                    "RouteCode",
                    "DeliveryPointCode",
                    "OriginCountryCode",
                    "SLType",
                    "PlantCode",
                    "MetalCode",
                    "MetalPrice",
                    "ExpDuty",
                    "ShipFromCode",
                    "ZoneCode",
                    "zrrCode",
                    "ToolSource",
                    "LOP",
                    "TCStatus",
                    "StatusForColor",
                    "ManualChange",
                    "FixMetal",
                    "Peso",
                    "QtyLimitBO",
                    "Status",
                    "Item",
                    "Sel",
                    "VendorType",
                    "Color",
                    "RevStaColor",
                    "FreightCurrencyCode"
                    });

            DGVTools.ColumnHeaderName(infDynamic, "SLType", "SL Type");
            DGVTools.ColumnHeaderName(infDynamic, "SourceLogNo", "SL");
            DGVTools.ColumnHeaderName(infDynamic, "SLDate", "Entered\r\nDate");
            DGVTools.ColumnHeaderName(infDynamic, "PlantCode", "Plant");
            DGVTools.ColumnHeaderName(infDynamic, "VendorCode", "Vendor");
            DGVTools.ColumnHeaderName(infDynamic, "VendorType", "C-Type");
            DGVTools.ColumnHeaderName(infDynamic, "SC", "SC");
            DGVTools.ColumnHeaderName(infDynamic, "SalesType", "Sales\r\nType");
            DGVTools.ColumnHeaderName(infDynamic, "CurrencyCode", "MFCY");
            DGVTools.ColumnHeaderName(infDynamic, "UnitCost", "Unit Cost");
            DGVTools.ColumnHeaderName(infDynamic, "FixMetal", "Metal Fixed");
            DGVTools.ColumnHeaderName(infDynamic, "MetalCode", "Metal");
            DGVTools.ColumnHeaderName(infDynamic, "MetalPrice", "Metal Cost");
            DGVTools.ColumnHeaderName(infDynamic, "POPrice", "PO$");
            DGVTools.ColumnHeaderName(infDynamic, "TotalToolUP", "FTN$\r\n(USD)");
            DGVTools.ColumnHeaderName(infDynamic, "StatusDisplay", "Sta");
            DGVTools.ColumnHeaderName(infDynamic, "ImpDuty", "Imp\r\nDuty%");
            DGVTools.ColumnHeaderName(infDynamic, "ExpDuty","Exp\r\nDuty%");
            DGVTools.ColumnHeaderName(infDynamic, "VendorShipTermCode", "Shipping SetUp");
            DGVTools.ColumnHeaderName(infDynamic, "ShipFromCode", "SFC")    ;
            DGVTools.ColumnHeaderName(infDynamic, "ZoneCode", "Zone")       ;
            DGVTools.ColumnHeaderName(infDynamic, "zrrCode", "STC")         ;
            DGVTools.ColumnHeaderName(infDynamic, "OriginCountryCode", "Orig");
            DGVTools.ColumnHeaderName(infDynamic, "IncoTermCode", "Term");
            DGVTools.ColumnHeaderName(infDynamic, "DeliveryPointCode", "Point");
            DGVTools.ColumnHeaderName(infDynamic, "FreightPriceKG", "Rate");
            DGVTools.ColumnHeaderName(infDynamic, "RouteCode", "Route");
            DGVTools.ColumnHeaderName(infDynamic, "FreightPrice", "Fr-In/Unit");
            DGVTools.ColumnHeaderName(infDynamic, "QtyLimit", "Qty\r\nLimit");
            DGVTools.ColumnHeaderName(infDynamic, "Qty", "MOQ");
            DGVTools.ColumnHeaderName(infDynamic, "Weeks", "MLT\r\n(Days)");
            DGVTools.ColumnHeaderName(infDynamic, "FLT", "FLT\r\n(Days)");
            DGVTools.ColumnHeaderName(infDynamic, "TLT", "TLT\r\n(Days)");
            DGVTools.ColumnHeaderName(infDynamic, "BoxQty", "SPQ");
            DGVTools.ColumnHeaderName(infDynamic, "QtyLimitBO", "Qty Limit BO");
            DGVTools.ColumnHeaderName(infDynamic, "StatusCostType", "Cost\r\nType");                       
            DGVTools.ColumnHeaderName(infDynamic, "CostType", "Description");
            DGVTools.ColumnHeaderName(infDynamic, "FreightCurrencyCode", "FFCY");
            DGVTools.ColumnHeaderName(infDynamic, "WATLT", "WA\r\nTLT");

            // The source log number is the column marked as the hot key.
            DGVTools.ColumnHotKey(infDynamic, "SourceLogNo");
            DGVTools.ColumnDate(infDynamic, "SLDate");

            DGVTools.ColumnNumeric(infDynamic, new string[] { "Qty" }, "###,###,##0");

            DGVTools.ColumnNumeric(infDynamic, new string[] { "UnitCost", "MetalPrice", "FreightPrice", "FreightPriceKG", "Peso" }, "###,##0.0000");

            DGVTools.ColumnNumeric(infDynamic, new string[] { "ImpDuty", "ExpDuty" }, "#0.0");
            DGVTools.ColumnNumeric(infDynamic, new string[] { "POPrice" }, AppConstants.NumFormatFourDecAndCommas);
            DGVTools.ColumnNumeric(infDynamic, new string[] { "Weeks", "FLT", "TLT", "BoxQty", "WATLT" }, AppConstants.NumFormatNoDec);
            // TotalToolUP appears both here and in the next call. The later format call applies to
            // it after this one.
            DGVTools.ColumnNumeric(infDynamic, new string[] { "SourceLogNo", "TotalToolUP", "QtyLimit", "QtyLimitBO" }, "#0;-#0,#0;-");
            // In this format's sections, positive values show four decimals with thousands
            // separators and negative values show the same with a minus sign. The last section
            // shows zero as "-".
            DGVTools.ColumnNumeric(infDynamic, new string[] { "TotalToolUP" }, "###,##0.0000;-###,##0.0000;-");


            #endregion
            // Binding comes last so that the hide, header and format settings above are all
            // applied in one pass.
            DGVTools.BindToTable(grdvGrid, dtblData, infDynamic);
        }
    }
}
