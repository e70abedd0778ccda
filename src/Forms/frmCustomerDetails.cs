/*
 * Shows one customer's header and bill-to details in a fixed dialog. The code is passed to the
 * second constructor and kept in strCode. When the form loads, LoadCustomerDetails queries the
 * FALCOERP database for that code and copies the first result row into the text boxes. The outer
 * group box is then passed to Tools.LockCtrl. The Close button only closes the form; nothing is
 * written back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace MINONO.Shared.Forms
{   
   /// <summary>
   /// Summary description for frmCustomerDetails.
   /// </summary>
   public class frmCustomerDetails : Form
   {
      /// <summary>
      /// Outer group box that holds every customer and bill-to box, grbBillTo included; the Load
      /// handler hands this one container to Tools.LockCtrl.
      /// </summary>
      private System.Windows.Forms.GroupBox grbCustomerDetails;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.TextBox txtName;
      private System.Windows.Forms.TextBox txtCustomerCode;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.GroupBox grbBillTo;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.TextBox txtBillToAddress;
      private System.Windows.Forms.TextBox txtBillCode;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.TextBox txtIndustryDesc;
      private System.Windows.Forms.TextBox txtIndustryCode;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.TextBox textBox4;
      private System.Windows.Forms.TextBox textBox3;
      private System.Windows.Forms.TextBox txtStatusDesc;
      private System.Windows.Forms.TextBox txtStatus;
      private System.Windows.Forms.TextBox txtFax;
      private System.Windows.Forms.TextBox txtTaxID;
      private System.Windows.Forms.Label label10;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.TextBox txtCountryName;
      private System.Windows.Forms.TextBox txtCountryCode;
      private System.Windows.Forms.Label label8;
      private System.Windows.Forms.TextBox txtAddress3;
      private System.Windows.Forms.TextBox txtAddress4;
      private System.Windows.Forms.TextBox txtAddress2;
      private System.Windows.Forms.Label label7;
      private System.Windows.Forms.TextBox txtAddress1;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.TextBox txtTelephone1;
      private System.Windows.Forms.Button btnClose;
      private System.Windows.Forms.TextBox txtAddress5;
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      /// <summary>
      /// Customer code to look up, set only by the one-argument constructor; with the parameterless
      /// constructor it stays null and the query searches for an empty code.
      /// </summary>
      private string strCode;

      public frmCustomerDetails()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Chains to this() so the controls exist first; the code is read only in the Load handler,
      /// so it just has to be set before the form is shown.
      /// </summary>
      public frmCustomerDetails( string stCustomerCode ) : this ()
      {
         strCode = stCustomerCode;
      }

      #region overriden functions

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Designer components are released only on an explicit Dispose, not when called from a
         // finalizer.
         if ( disposing )
         {
            if (components != null) 
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }
      #endregion 

      #region additional function

      private void LoadCustomerDetails() 
      {
         DataTable dtbCustDetails = new DataTable();

         string strSQl = "";
         // The outer joins keep the customer when its bill-to, status, industry or country row is
         // missing; those fields are then blank. With several bill-to rows, TOP 1 without ORDER BY
         // picks one in no fixed order.
         strSQl = "SELECT TOP 1 IsNull(C.CustomerCode,'') CustomerCode," +
            "IsNull(C.Name,'') Name," +
            "IsNull(C.IndustryCode,'') IndustryCode," +
            "IsNull(C.Status,'') Status," +
            "IsNull(CB.BillCode,'') BillCode," +
            "IsNull(CB.BillToAddress,'') BillToAddress," +
            "IsNull(CB.Address1,'') Address1," +
            "IsNull(CB.Address2,'') Address2," +
            "IsNull(CB.Address3,'') Address3," +
            "IsNull(CB.Address4,'') Address4," +
            "IsNull(CB.Address5,'') Address5," +
            "IsNull(CB.CountryCode,'') CountryCode," +
            "IsNull(CB.Telephone1,'') Telephone1," +
            "IsNull(CB.Fax,'') Fax," +
            "IsNull(CB.TaxID,'') TaxID," +
            "IsNull(CS.CustomerStatusCode,'') CustomerStatusCode," +
            "IsNull(CS.Description,'') StatusDesc," +
            "IsNull(I.IndustryCode,'') IndustryCode2," +
            "IsNull(I.Description,'') IndustryDesc," +
            "IsNull(CY.CountryCode,'') CountryCode," +
            "IsNull(CY.Name,'') CountryName " +
            "FROM Customer C " +
            "LEFT JOIN CustomerBillTo CB ON C.CustomerCode=CB.CustomerCode " +
            "LEFT JOIN CustomerStatus CS ON C.Status=CS.CustomerStatusCode " +
            "LEFT JOIN Industry I ON C.IndustryCode=I.IndustryCode " +
            "LEFT JOIN Country CY ON CB.CountryCode=CY.CountryCode " +
            "WHERE C.CustomerCode='" + ( strCode ?? "" ).Replace( "'", "''" ) + "'";

         // Only the first table of the returned DataSet is used, since the command is a single
         // SELECT.
         dtbCustDetails = DataManager.ExecuteDataset( DataManager.DataBaseName.FALCOERP, CommandType.Text, strSQl ).Tables[0];

         // With no matching customer the boxes keep their empty designer values and no message is
         // shown.
         if ( dtbCustDetails.Rows.Count > 0 ) 
         {
            // Only row 0 is read, matching the TOP 1 in the query; every selected column is
            // wrapped in IsNull, so ToString gives an empty string rather than a DBNull for absent
            // joins.
            txtCustomerCode.Text= dtbCustDetails.Rows[0]["CustomerCode"].ToString();
            txtName.Text= dtbCustDetails.Rows[0]["Name"].ToString();
            // Status is C.Status, the customer's own code, also when no CustomerStatus row matches it.
            txtStatus.Text= dtbCustDetails.Rows[0]["Status"].ToString();
            txtStatusDesc.Text= dtbCustDetails.Rows[0]["StatusDesc"].ToString();
            // IndustryCode is the customer's own C.IndustryCode; the Industry table's code comes
            // back as IndustryCode2, which is not displayed.
            txtIndustryCode.Text= dtbCustDetails.Rows[0]["IndustryCode"].ToString();
            txtIndustryDesc.Text= dtbCustDetails.Rows[0]["IndustryDesc"].ToString();

            txtBillCode.Text= dtbCustDetails.Rows[0]["BillCode"].ToString();
            txtBillToAddress.Text= dtbCustDetails.Rows[0]["BillToAddress"].ToString();
            txtAddress1.Text= dtbCustDetails.Rows[0]["Address1"].ToString();
            txtAddress2.Text= dtbCustDetails.Rows[0]["Address2"].ToString();
            txtAddress3.Text= dtbCustDetails.Rows[0]["Address3"].ToString();
            txtAddress4.Text= dtbCustDetails.Rows[0]["Address4"].ToString();
            txtAddress5.Text= dtbCustDetails.Rows[0]["Address5"].ToString();
            txtCountryCode.Text= dtbCustDetails.Rows[0]["CountryCode"].ToString();
            txtCountryName.Text= dtbCustDetails.Rows[0]["CountryName"].ToString();
            txtTelephone1.Text= dtbCustDetails.Rows[0]["Telephone1"].ToString();
            txtFax.Text= dtbCustDetails.Rows[0]["Fax"].ToString();
            txtTaxID.Text= dtbCustDetails.Rows[0]["TaxID"].ToString();
         }
      }


      #endregion 

      #region control event

      private void frmCustomerDetails_Load(object sender, System.EventArgs e)
      {
         LoadCustomerDetails();
         // Runs after the boxes are filled, so the loaded values are already in place when the
         // container is passed to Tools.LockCtrl.
         Tools.LockCtrl( grbCustomerDetails );
      }

      private void btnClose_Click(object sender, System.EventArgs e)
      {
         // Close on a non-modal form also disposes it, which runs the Dispose override above.
         this.Close();
      }

      #endregion 

      #region Inserted code

      /// <summary>
      /// Designer-built layout. It nests grbBillTo inside grbCustomerDetails and wires the Close
      /// click and the form's Load event to the handlers above. It also reads the window icon from
      /// the form's resources, so that resource must exist.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MINONO.Shared.Forms.frmCustomerDetails));
         this.grbCustomerDetails = new System.Windows.Forms.GroupBox();
         this.grbBillTo = new System.Windows.Forms.GroupBox();
         this.txtAddress5 = new System.Windows.Forms.TextBox();
         this.txtFax = new System.Windows.Forms.TextBox();
         this.txtTaxID = new System.Windows.Forms.TextBox();
         this.label10 = new System.Windows.Forms.Label();
         this.label9 = new System.Windows.Forms.Label();
         this.txtCountryName = new System.Windows.Forms.TextBox();
         this.txtCountryCode = new System.Windows.Forms.TextBox();
         this.label8 = new System.Windows.Forms.Label();
         this.txtAddress3 = new System.Windows.Forms.TextBox();
         this.txtAddress4 = new System.Windows.Forms.TextBox();
         this.txtAddress2 = new System.Windows.Forms.TextBox();
         this.label7 = new System.Windows.Forms.Label();
         this.txtAddress1 = new System.Windows.Forms.TextBox();
         this.label6 = new System.Windows.Forms.Label();
         this.txtTelephone1 = new System.Windows.Forms.TextBox();
         this.label5 = new System.Windows.Forms.Label();
         this.txtBillToAddress = new System.Windows.Forms.TextBox();
         this.txtBillCode = new System.Windows.Forms.TextBox();
         this.label4 = new System.Windows.Forms.Label();
         this.txtIndustryDesc = new System.Windows.Forms.TextBox();
         this.txtIndustryCode = new System.Windows.Forms.TextBox();
         this.label3 = new System.Windows.Forms.Label();
         this.textBox4 = new System.Windows.Forms.TextBox();
         this.textBox3 = new System.Windows.Forms.TextBox();
         this.txtStatusDesc = new System.Windows.Forms.TextBox();
         this.txtStatus = new System.Windows.Forms.TextBox();
         this.label2 = new System.Windows.Forms.Label();
         this.txtName = new System.Windows.Forms.TextBox();
         this.txtCustomerCode = new System.Windows.Forms.TextBox();
         this.label1 = new System.Windows.Forms.Label();
         this.btnClose = new System.Windows.Forms.Button();
         this.grbCustomerDetails.SuspendLayout();
         this.grbBillTo.SuspendLayout();
         this.SuspendLayout();
         // 
         // grbCustomerDetails
         // 
         this.grbCustomerDetails.Controls.Add(this.grbBillTo);
         this.grbCustomerDetails.Controls.Add(this.txtIndustryDesc);
         this.grbCustomerDetails.Controls.Add(this.txtIndustryCode);
         this.grbCustomerDetails.Controls.Add(this.label3);
         this.grbCustomerDetails.Controls.Add(this.textBox4);
         this.grbCustomerDetails.Controls.Add(this.textBox3);
         this.grbCustomerDetails.Controls.Add(this.txtStatusDesc);
         this.grbCustomerDetails.Controls.Add(this.txtStatus);
         this.grbCustomerDetails.Controls.Add(this.label2);
         this.grbCustomerDetails.Controls.Add(this.txtName);
         this.grbCustomerDetails.Controls.Add(this.txtCustomerCode);
         this.grbCustomerDetails.Controls.Add(this.label1);
         this.grbCustomerDetails.Location = new System.Drawing.Point(12, 12);
         this.grbCustomerDetails.Name = "grbCustomerDetails";
         this.grbCustomerDetails.Size = new System.Drawing.Size(712, 379);
         this.grbCustomerDetails.TabIndex = 0;
         this.grbCustomerDetails.TabStop = false;
         // 
         // grbBillTo
         // 
         this.grbBillTo.Controls.Add(this.txtAddress5);
         this.grbBillTo.Controls.Add(this.txtFax);
         this.grbBillTo.Controls.Add(this.txtTaxID);
         this.grbBillTo.Controls.Add(this.label10);
         this.grbBillTo.Controls.Add(this.label9);
         this.grbBillTo.Controls.Add(this.txtCountryName);
         this.grbBillTo.Controls.Add(this.txtCountryCode);
         this.grbBillTo.Controls.Add(this.label8);
         this.grbBillTo.Controls.Add(this.txtAddress3);
         this.grbBillTo.Controls.Add(this.txtAddress4);
         this.grbBillTo.Controls.Add(this.txtAddress2);
         this.grbBillTo.Controls.Add(this.label7);
         this.grbBillTo.Controls.Add(this.txtAddress1);
         this.grbBillTo.Controls.Add(this.label6);
         this.grbBillTo.Controls.Add(this.txtTelephone1);
         this.grbBillTo.Controls.Add(this.label5);
         this.grbBillTo.Controls.Add(this.txtBillToAddress);
         this.grbBillTo.Controls.Add(this.txtBillCode);
         this.grbBillTo.Controls.Add(this.label4);
         this.grbBillTo.Location = new System.Drawing.Point(15, 123);
         this.grbBillTo.Name = "grbBillTo";
         this.grbBillTo.Size = new System.Drawing.Size(680, 240);
         this.grbBillTo.TabIndex = 11;
         this.grbBillTo.TabStop = false;
         this.grbBillTo.Text = "Bill To";
         // 
         // txtAddress5
         // 
         this.txtAddress5.Location = new System.Drawing.Point(86, 166);
         this.txtAddress5.Name = "txtAddress5";
         this.txtAddress5.Size = new System.Drawing.Size(336, 20);
         this.txtAddress5.TabIndex = 27;
         // 
         // txtFax
         // 
         this.txtFax.Location = new System.Drawing.Point(509, 56);
         this.txtFax.Name = "txtFax";
         this.txtFax.Size = new System.Drawing.Size(146, 20);
         this.txtFax.TabIndex = 26;
         // 
         // txtTaxID
         // 
         this.txtTaxID.Location = new System.Drawing.Point(509, 86);
         this.txtTaxID.Name = "txtTaxID";
         this.txtTaxID.Size = new System.Drawing.Size(146, 20);
         this.txtTaxID.TabIndex = 25;
         // 
         // label10
         // 
         this.label10.AutoSize = true;
         this.label10.Location = new System.Drawing.Point(476, 59);
         this.label10.Name = "label10";
         this.label10.Size = new System.Drawing.Size(27, 13);
         this.label10.TabIndex = 24;
         this.label10.Text = "Fax:";
         // 
         // label9
         // 
         this.label9.AutoSize = true;
         this.label9.Location = new System.Drawing.Point(461, 89);
         this.label9.Name = "label9";
         this.label9.Size = new System.Drawing.Size(42, 13);
         this.label9.TabIndex = 23;
         this.label9.Text = "Tax ID:";
         // 
         // txtCountryName
         // 
         this.txtCountryName.Location = new System.Drawing.Point(173, 200);
         this.txtCountryName.Name = "txtCountryName";
         this.txtCountryName.Size = new System.Drawing.Size(249, 20);
         this.txtCountryName.TabIndex = 22;
         // 
         // txtCountryCode
         // 
         this.txtCountryCode.Location = new System.Drawing.Point(86, 200);
         this.txtCountryCode.Name = "txtCountryCode";
         this.txtCountryCode.Size = new System.Drawing.Size(81, 20);
         this.txtCountryCode.TabIndex = 21;
         // 
         // label8
         // 
         this.label8.AutoSize = true;
         this.label8.Location = new System.Drawing.Point(34, 204);
         this.label8.Name = "label8";
         this.label8.Size = new System.Drawing.Size(46, 13);
         this.label8.TabIndex = 20;
         this.label8.Text = "Country:";
         // 
         // txtAddress3
         // 
         this.txtAddress3.Location = new System.Drawing.Point(86, 112);
         this.txtAddress3.Name = "txtAddress3";
         this.txtAddress3.Size = new System.Drawing.Size(336, 20);
         this.txtAddress3.TabIndex = 19;
         // 
         // txtAddress4
         // 
         this.txtAddress4.Location = new System.Drawing.Point(86, 140);
         this.txtAddress4.Name = "txtAddress4";
         this.txtAddress4.Size = new System.Drawing.Size(336, 20);
         this.txtAddress4.TabIndex = 18;
         // 
         // txtAddress2
         // 
         this.txtAddress2.Location = new System.Drawing.Point(86, 86);
         this.txtAddress2.Name = "txtAddress2";
         this.txtAddress2.Size = new System.Drawing.Size(336, 20);
         this.txtAddress2.TabIndex = 17;
         // 
         // label7
         // 
         this.label7.AutoSize = true;
         this.label7.Location = new System.Drawing.Point(32, 89);
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size(48, 13);
         this.label7.TabIndex = 16;
         this.label7.Text = "Address:";
         // 
         // txtAddress1
         // 
         this.txtAddress1.Location = new System.Drawing.Point(86, 56);
         this.txtAddress1.Name = "txtAddress1";
         this.txtAddress1.Size = new System.Drawing.Size(336, 20);
         this.txtAddress1.TabIndex = 15;
         // 
         // label6
         // 
         this.label6.AutoSize = true;
         this.label6.Location = new System.Drawing.Point(23, 59);
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size(57, 13);
         this.label6.TabIndex = 14;
         this.label6.Text = "Co. Name:";
         // 
         // txtTelephone1
         // 
         this.txtTelephone1.Location = new System.Drawing.Point(509, 25);
         this.txtTelephone1.Name = "txtTelephone1";
         this.txtTelephone1.Size = new System.Drawing.Size(146, 20);
         this.txtTelephone1.TabIndex = 12;
         // 
         // label5
         // 
         this.label5.AutoSize = true;
         this.label5.Location = new System.Drawing.Point(442, 28);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(61, 13);
         this.label5.TabIndex = 13;
         this.label5.Text = "Telephone:";
         // 
         // txtBillToAddress
         // 
         this.txtBillToAddress.Location = new System.Drawing.Point(173, 25);
         this.txtBillToAddress.Name = "txtBillToAddress";
         this.txtBillToAddress.Size = new System.Drawing.Size(249, 20);
         this.txtBillToAddress.TabIndex = 12;
         // 
         // txtBillCode
         // 
         this.txtBillCode.Location = new System.Drawing.Point(86, 25);
         this.txtBillCode.Name = "txtBillCode";
         this.txtBillCode.Size = new System.Drawing.Size(81, 20);
         this.txtBillCode.TabIndex = 12;
         // 
         // label4
         // 
         this.label4.AutoSize = true;
         this.label4.Location = new System.Drawing.Point(6, 28);
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size(74, 13);
         this.label4.TabIndex = 0;
         this.label4.Text = "Code / Descr:";
         // 
         // txtIndustryDesc
         // 
         this.txtIndustryDesc.Location = new System.Drawing.Point(193, 83);
         this.txtIndustryDesc.Name = "txtIndustryDesc";
         this.txtIndustryDesc.Size = new System.Drawing.Size(299, 20);
         this.txtIndustryDesc.TabIndex = 10;
         // 
         // txtIndustryCode
         // 
         this.txtIndustryCode.Location = new System.Drawing.Point(106, 83);
         this.txtIndustryCode.Name = "txtIndustryCode";
         this.txtIndustryCode.Size = new System.Drawing.Size(81, 20);
         this.txtIndustryCode.TabIndex = 9;
         // 
         // label3
         // 
         this.label3.AutoSize = true;
         this.label3.Location = new System.Drawing.Point(53, 83);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(47, 13);
         this.label3.TabIndex = 8;
         this.label3.Text = "Industry:";
         // 
         // textBox4
         // 
         this.textBox4.Location = new System.Drawing.Point(259, 51);
         this.textBox4.Name = "textBox4";
         this.textBox4.Size = new System.Drawing.Size(92, 20);
         this.textBox4.TabIndex = 7;
         // 
         // textBox3
         // 
         this.textBox3.Location = new System.Drawing.Point(357, 51);
         this.textBox3.Name = "textBox3";
         this.textBox3.Size = new System.Drawing.Size(92, 20);
         this.textBox3.TabIndex = 6;
         // 
         // txtStatusDesc
         // 
         this.txtStatusDesc.Location = new System.Drawing.Point(161, 51);
         this.txtStatusDesc.Name = "txtStatusDesc";
         this.txtStatusDesc.Size = new System.Drawing.Size(92, 20);
         this.txtStatusDesc.TabIndex = 5;
         // 
         // txtStatus
         // 
         this.txtStatus.Location = new System.Drawing.Point(107, 51);
         this.txtStatus.Name = "txtStatus";
         this.txtStatus.Size = new System.Drawing.Size(48, 20);
         this.txtStatus.TabIndex = 4;
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Location = new System.Drawing.Point(60, 54);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(40, 13);
         this.label2.TabIndex = 3;
         this.label2.Text = "Status:";
         // 
         // txtName
         // 
         this.txtName.Location = new System.Drawing.Point(193, 23);
         this.txtName.Name = "txtName";
         this.txtName.Size = new System.Drawing.Size(299, 20);
         this.txtName.TabIndex = 2;
         // 
         // txtCustomerCode
         // 
         this.txtCustomerCode.Location = new System.Drawing.Point(106, 23);
         this.txtCustomerCode.Name = "txtCustomerCode";
         this.txtCustomerCode.Size = new System.Drawing.Size(81, 20);
         this.txtCustomerCode.TabIndex = 1;
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(26, 26);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(74, 13);
         this.label1.TabIndex = 0;
         this.label1.Text = "Code / Descr:";
         // 
         // btnClose
         // 
         this.btnClose.Location = new System.Drawing.Point(649, 397);
         this.btnClose.Name = "btnClose";
         this.btnClose.Size = new System.Drawing.Size(75, 23);
         this.btnClose.TabIndex = 1;
         this.btnClose.Text = "Close";
         this.btnClose.UseVisualStyleBackColor = true;
         this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
         // 
         // frmCustomerDetails
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(736, 428);
         this.Controls.Add(this.btnClose);
         this.Controls.Add(this.grbCustomerDetails);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "frmCustomerDetails";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Customer Details Report";
         this.Load += new System.EventHandler(this.frmCustomerDetails_Load);
         this.grbCustomerDetails.ResumeLayout(false);
         this.grbCustomerDetails.PerformLayout();
         this.grbBillTo.ResumeLayout(false);
         this.grbBillTo.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion
   }
}
