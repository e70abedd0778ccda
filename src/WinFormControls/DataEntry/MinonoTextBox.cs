using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MINONO.Shared.WinFormControls.DataEntry
{
	public class MinonoTextBox : System.Windows.Forms.TextBox
	{
		private System.ComponentModel.IContainer components = null;

		#region CONSTRUCTOR
		/// <summary>
		/// UserPaint makes the control call OnPaint, so this class draws the text instead of the
		/// native edit control.
		/// </summary>
		public MinonoTextBox()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Para que el control se pinte a sí mismo
			this.SetStyle(ControlStyles.UserPaint, true );
		}	
		#endregion

		#region MÉTODOS PROTEGIDOS
		protected override void OnPaint( PaintEventArgs pe)
		{
			base.OnPaint(pe);
			// Forzamos a que se pinte de otro color
			using (SolidBrush aBrush = new SolidBrush(this.ForeColor))
				// Draws Text at 0,0 in ForeColor. TextAlign and the scroll position are not applied.
				pe.Graphics.DrawString(this.Text, this.Font, aBrush, 0, 0);
		}
		#endregion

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
