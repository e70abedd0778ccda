using System;
using System.Windows.Forms;

namespace MINONO.Shared.Forms
{
    public partial class frmViewTree : Form
    {
        /// <summary>
        /// Both strPlant and strFPN must be non-empty before the form loads, or no tree is built.
        /// </summary>
        public string strPlant = "";
        public string strFPN = "";
        public string strSC = "";

        public frmViewTree()
        {
            InitializeComponent();
        }

        #region Button Events/Functions

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Form Events/Functions

        private void frmViewTree_Load(object sender, EventArgs e)
        {
            // Cleared first so the tree holds only what this load adds.
            treeView1.Nodes.Clear();
            if (strFPN != "" && strPlant != "")
                LoadFPNTree();
        }

        #endregion

        #region FPN Functions

        private void LoadFPNTree()
        {
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing); // Dispose of the form.           
        }
        #endregion

        #region .  GetImgIdx  .
        /// <summary>
        /// Maps a node type code to its imageList1 index: P gives 0, F gives 1, A gives 2. Any
        /// other code, including null, falls back to 0.
        /// </summary>
        private int GetImgIdx(string strType)
        {
            int intImage = 0;

            switch (strType)
            {
                //Parent
                case "P":
                    intImage = 0;
                    break;

                //Part
                case "F":
                    intImage = 1;
                    break;

                //Part Sequence
                case "A":
                    intImage = 2;
                    break;
            }

            return intImage;
        }
        #endregion
    }
}
