/*
 * Small modal dialog that asks whether to print the list or the current record and returns the
 * choice as a number.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MINONO.Shared
{
 public class PrintForm : System.Windows.Forms.Form 
 {
  private System.Windows.Forms.Button button1;
  private System.Windows.Forms.Button button2;
  private System.Windows.Forms.RadioButton rdAll;
  private System.Windows.Forms.RadioButton rdOne;
  private System.Windows.Forms.GroupBox grb;
  private System.ComponentModel.Container components = null;
   /// <summary>
   /// Result code: 0 for Print List, 1 for Print Record, -1 for cancel; it starts at -1.
   /// </summary>
   int rdButton=-1;  
  private PrintForm() 
  {
   InitializeComponent();
  }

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

  private void InitializeComponent()
  {
   this.grb = new System.Windows.Forms.GroupBox();
   this.button1 = new System.Windows.Forms.Button();
   this.button2 = new System.Windows.Forms.Button();
   this.rdAll = new System.Windows.Forms.RadioButton();
   this.rdOne=new System.Windows.Forms.RadioButton();
   this.grb.Location = new System.Drawing.Point(0,0);
   this.grb.Size = new System.Drawing.Size(160,112);
   this.grb.TabIndex = 0;
   this.grb.Name = "grb";
   this.grb.Text = "  Report Options  ";          
   this.grb.SendToBack();
   this.button1.Location = new System.Drawing.Point(15,82);
   this.button1.Size= new System.Drawing.Size(56,21);
   this.button1.TabIndex=3;
   this.button1.Name="button1";
   this.button1.Text="&OK";
   this.button1.Click += new System.EventHandler(this.button1_Click);
   this.button2.Location=new System.Drawing.Point(79,82);
   this.button2.Size=new System.Drawing.Size(56,21);
   this.button2.TabIndex=4;
   this.button2.Name="button2";
   this.button2.Text="&Cancel";
   this.button2.Click += new System.EventHandler(this.button2_Click);     
   this.rdAll.Location=new System.Drawing.Point(31,43);
   this.rdAll.Size=new System.Drawing.Size(121,16);          
   this.rdAll.Text="Print List";
   this.rdAll.TabIndex=1;
   this.rdAll.Checked=true;     
   this.rdOne.Location=new System.Drawing.Point(31,22);
   this.rdOne.Size=new System.Drawing.Size(121,16);          
   this.rdOne.Text="Print Record";
   this.rdOne.TabIndex=1;
   this.rdOne.Checked=false;     


   this.AutoScaleBaseSize = new System.Drawing.Size(5,13);        
   this.Location=new System.Drawing.Point(550,100);    
   this.ClientSize = new System.Drawing.Size(168,144);          
   this.ControlBox=false;
   this.Controls.AddRange(new System.Windows.Forms.Control[]{this.button1,this.button2,this.rdAll,this.rdOne,this.grb});
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
   this.Name = "PrintForm";
   this.Text = "PrintForm";
   this.MaximizeBox=false;
   this.MinimizeBox=false;                                          
   this.ResumeLayout(false);
  }
   
  /// <summary>
  /// The constructor is private, so callers open the dialog only through this method. It blocks
  /// until the dialog closes and returns 0, 1 or -1.
  /// </summary>
  public static int ShowInputBox()               
  {   
          using (PrintForm pForm=new PrintForm())
          {
            pForm.ShowDialog();
            return pForm.rdButton;
          }
  }

  private void button1_Click(object sender, System.EventArgs e)
  {
     try
     {  
      // Print List starts checked, so OK normally returns 0 or 1.
      if(rdAll.Checked)
        rdButton=0;
      else
        if(rdOne.Checked)
          rdButton=1;
        this.Close();
     }
     catch(Exception err)
     {
      MessageBox.Show(err.Message);
     }
  }

  private void button2_Click(object sender, System.EventArgs e)
  {
     try
     {    
       rdButton=-1;
        this.Close();
     }
     catch(Exception err)
     {
      MessageBox.Show(err.Message);
     }
  }
    
 }

}
