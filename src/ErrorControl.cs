/*
 * Provides a fixed-size dialog with a read-only grid and Close and View All buttons, plus a static
 * helper that writes an error message to the Windows event log as an Error entry. The dialog and
 * the logger share no state.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MINONO.Shared
{
	/// <summary>
	/// Summary description for ShowErrors.
	/// </summary>
	public class ShowErrors : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid grdErrors;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnViewAll;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ShowErrors()
		{
			//
			// Required for Windows Form Designer support 
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grdErrors = new System.Windows.Forms.DataGrid();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnViewAll = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdErrors)).BeginInit();
			this.SuspendLayout();
			// 
			// grdErrors
			// 
			this.grdErrors.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdErrors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdErrors.CaptionVisible = false;
			this.grdErrors.DataMember = "";
			this.grdErrors.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdErrors.Location = new System.Drawing.Point(-1, 0);
			this.grdErrors.Name = "grdErrors";
			this.grdErrors.PreferredColumnWidth = 65;
			this.grdErrors.ReadOnly = true;
			this.grdErrors.RowHeaderWidth = 10;
			this.grdErrors.Size = new System.Drawing.Size(952, 256);
			this.grdErrors.TabIndex = 3;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(475, 256);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(476, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "&Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnViewAll
			// 
			this.btnViewAll.Location = new System.Drawing.Point(0, 256);
			this.btnViewAll.Name = "btnViewAll";
			this.btnViewAll.Size = new System.Drawing.Size(476, 23);
			this.btnViewAll.TabIndex = 0;
			this.btnViewAll.Text = "&View All";
			this.btnViewAll.Click += new System.EventHandler(this.btnViewAll_Click);
			// 
			// ShowErrors
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(950, 278);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
						this.btnViewAll,
						this.btnClose,
						this.grdErrors});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowErrors";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.grdErrors)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// This button is the only way to close the dialog, because ControlBox is false and the
			// title bar has no close button.
			this.Close();
		}

		private void btnViewAll_Click(object sender, System.EventArgs e)
		{
		}
	}
	

	public abstract class ErrorLog
	{
		public ErrorLog()
		{
		}
		/// <summary>
		/// The method is static, so callers can log without an instance of the abstract class. Each
		/// call adds one Error-type entry whose text is the message.
		/// </summary>
		public static void WriteToLog(String strErrorMessage, String strServerName)	
		{
			String sSource = "FALCOERP";
			//Starting a new try block to handle this error
			
			try
			{
				//Open a connection to the eventlog, using the EventLog
				//class
				EventLog.WriteEntry(sSource, strErrorMessage,EventLogEntryType.Error, 234);
			}

			
			catch 
			{
				
				// A bare throw rethrows the original exception with its stack trace, so a failure
				// to write the entry reaches the caller of WriteToLog.
				throw;
			}

			return;
		}

	}
}
