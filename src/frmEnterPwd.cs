/*
 * Asks for a company employee's PIN and compares it with the PIN stored for that employee; on a
 * match it sets Tag to "OK" and DialogResult to OK, which closes the dialog, and otherwise it
 * warns, clears the box and waits for another try.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MINONO.Shared
{
	/// <summary>
	/// Asks for an employee's PIN and checks it against the database; Tag is "OK" when it matches.
	/// </summary>
	public class frmEnterPwd : Form
	{
		private readonly string strCompany;
		private readonly string strEmp;
		private Label lblEmp;
		private TextBox txtPwd;
		private Button btnOk;
		private Button btnCancel;

		public frmEnterPwd(string strCompany, string strEmp)
		{
			this.strCompany = strCompany;
			this.strEmp = strEmp;
			InitializeComponent();
			// Starts empty so a caller that checks Tag after Cancel finds no "OK".
			Tag = "";
		}

		private void InitializeComponent()
		{
			lblEmp = new Label { Left = 12, Top = 12, Width = 260, Name = "lblEmp" };
			txtPwd = new TextBox { Left = 12, Top = 40, Width = 100, MaxLength = 4, PasswordChar = '*', Name = "txtPwd" };
			btnOk = new Button { Left = 116, Top = 72, Text = "OK", Name = "btnOk" };
			btnCancel = new Button { Left = 197, Top = 72, Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel };
			btnOk.Click += new EventHandler(btnOk_Click);
			Controls.AddRange(new Control[] { lblEmp, txtPwd, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(284, 107);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "frmEnterPwd";
			Text = "Employee PIN";
			lblEmp.Text = "PIN of employee " + strEmp + " (" + strCompany + "):";
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			SqlParameter[] arrParam = { new SqlParameter("@Company", strCompany), new SqlParameter("@Emp", strEmp), new SqlParameter("@Pwd", txtPwd.Text) };
			DataTable dt = DataManager.ExecuteDataset(DataManager.DataBaseName.MINONO, CommandType.Text,
				"SELECT " + frmSupChangePwd.PwdCheck + " FROM vw_TMS_Emp E WHERE CveCia = @Company AND Emp = @Emp", arrParam).Tables[0];
			// Only row 0 is read; a missing row, BlkPwd "Y" or a stored Pwd of "9999" is rejected
			// before the typed PIN is compared.
			if (dt.Rows.Count == 0 || dt.Rows[0]["BlkPwd"].ToString() == "Y" || dt.Rows[0]["Pwd"].ToString() == "9999")
				UserMsgBox.ShowMsgStop("The employee does not exist, or the PIN is blocked or not initialized.");
			else if (dt.Rows[0]["Pwd"].ToString() != txtPwd.Text)
				UserMsgBox.ShowMsgStop("The PIN is incorrect.");
			else
			{
				Tag = "OK";
				DialogResult = DialogResult.OK;
				// Returning here skips the clearing below, so the box is cleared only after a
				// failed attempt.
				return;
			}
			txtPwd.Text = "";
			txtPwd.Focus();
		}
	}
}
