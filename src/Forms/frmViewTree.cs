/*
 * Shows a stored-procedure result as a tree. On load the tree is emptied, and only when both the
 * plant and FPN fields are non-empty, LoadFPNTree fetches the rows and hangs each one under its
 * parent node. GetImgIdx picks each node's icon from the row's type. The caller must set the
 * public strPlant, strFPN and strSC fields before the form is shown, because the load handler
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MINONO.Shared.Forms
{
    public partial class frmViewTree : Form
    {
        /// <summary>
        /// These are query keys set by the caller. strSC may stay empty, and it is then sent to the
        /// procedure as an empty string, not as null.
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
            treeView1.Nodes.Clear();
            if (strFPN != "" && strPlant != "")
                LoadFPNTree();
        }

        #endregion

        #region FPN Functions

        /// <summary>
        /// Builds the tree of the FPN in the plant (and SC, when given): each row of FPNTree_Get is a
        /// node under its parent, shown with its code, description and status, and the image of its
        /// type.
        /// </summary>
        private void LoadFPNTree()
        {
            SqlParameter[] parameters = {
                new SqlParameter("@vchPlant", SqlDbType.VarChar, 3) { Value = strPlant },
                new SqlParameter("@vchFPN", SqlDbType.VarChar, 12) { Value = strFPN },
                new SqlParameter("@vchSC", SqlDbType.VarChar, 10) { Value = strSC } };
            DataTable dtTree = DataManager.ExecuteDataset(DataManager.DataBaseName.FSM, CommandType.StoredProcedure, "FPNTree_Get", parameters).Tables[0];
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            foreach (DataRow row in dtTree.Rows)
            {
                int intImage = GetImgIdx(row["Type"].ToString());
                TreeNode node = new TreeNode(row["Code"] + " - " + row["Description"] + " (" + row["Status"] + ")", intImage, intImage);
                // Nodes are keyed by the text of NodeId. A repeated NodeId replaces the dictionary
                // entry, so children that come after it attach to the newest node with that id.
                nodes[row["NodeId"].ToString()] = node;
                // A parent is found only if its row came earlier in the result, so the procedure's
                // row order matters. A row whose ParentId is empty, DBNull (which turns into an
                // empty string) or not yet seen becomes a root node.
                if (nodes.TryGetValue(row["ParentId"].ToString(), out TreeNode parent))
                    parent.Nodes.Add(node);
                else
                    treeView1.Nodes.Add(node);
            }
            treeView1.ExpandAll();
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
        private int GetImgIdx(string strType)
        {
            // An unknown or empty type falls through the switch and keeps image 0, which is the
            // same icon as type P.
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
