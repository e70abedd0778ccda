/*
 * Subscribes one caller-supplied handler to the user-edit event of every input control inside a
 * container, descending through nested containers. The overloads only turn optional arrays into
 * lists before reaching the recursive method. Names in the exception list are skipped together
 * with their whole subtree, while labels are hooked only when their names appear in the included
 * list.
 */
namespace MINONO.Shared
{
    using System.Windows.Forms;
    using System.Collections.Generic;

    public class ControlsChangesManager
    {
        /// <summary>
        /// Has the same signature as System.EventHandler, which lets it be wrapped in new
        /// EventHandler(function) for any of the events below.
        /// </summary>
        public delegate void ControlsDataChanged(object sender,System.EventArgs e);

        public static void AttachChangesManagementToControls(Control ctlContainer,ControlsDataChanged function)
        {
            AttachChangesManagementToControls(ctlContainer,function,(List<string>)null,(List<string>)null);
        }

        public static void AttachChangesManagementToControls(Control ctlContainer,ControlsDataChanged function,string[] arrExceptions)
        {
            AttachChangesManagementToControls(ctlContainer,function,arrExceptions,(List<string>)null);
        }

        public static void AttachChangesManagementToControls(Control ctlContainer,ControlsDataChanged function,List<string> lstLabelsIncluded)
        {
            AttachChangesManagementToControls(ctlContainer,function,(string[])null,lstLabelsIncluded);
        }

        /// <summary>
        /// The label array is copied into a list and passed on as the included labels; the
        /// exception array is passed through unchanged.
        /// </summary>
        public static void AttachChangesManagementToControls(Control ctlContainer,ControlsDataChanged function,string[] arrExceptions,string[] arrLabelsIncluded)
        {
            List<string> tmpExceptions = new List<string>();
            if(arrLabelsIncluded != null && arrLabelsIncluded.Length > 0)
                tmpExceptions.AddRange(arrLabelsIncluded);
            AttachChangesManagementToControls(ctlContainer,function,arrExceptions,tmpExceptions);
        }

        public static void AttachChangesManagementToControls(Control ctlContainer,ControlsDataChanged function,string[] arrExceptions,List<string> lstLabelsIncluded)
        {
            List<string> tmpExceptions = new List<string>();
            if(arrExceptions != null && arrExceptions.Length > 0)
                tmpExceptions.AddRange(arrExceptions);
            AttachChangesManagementToControls(ctlContainer,function,tmpExceptions,lstLabelsIncluded);
        }

        /// <summary>
        /// Recursive worker. A control with children is treated only as a container: it is recursed
        /// into and is not hooked itself. Calling this twice on the same form subscribes the
        /// handler twice, so it then runs twice per edit.
        /// </summary>
        public static void AttachChangesManagementToControls(Control ctlContainer,ControlsDataChanged function,List<string> lstExceptions,List<string> lstLabelsIncluded)
        {
            TextBox txbSource							= null;
            CheckBox cbxSource							= null;
            ComboBox cmbSource							= null;
            DateTimePicker dtpSource					= null;
            RadioButton rbnSource						= null;
            Label lblSource								= null;

            // A container with no children returns at once, and so does the recursion at each leaf
            // level.
            if(!ctlContainer.HasChildren)
                return;

            foreach(Control ctl in ctlContainer.Controls)
            {
                // Exclusion is by exact Name; an excluded container hides all of its descendants.
                if(lstExceptions == null || lstExceptions.Count == 0 || !lstExceptions.Contains(ctl.Name))
                {
                    if(ctl.HasChildren)
                        AttachChangesManagementToControls(ctl,function,lstExceptions,lstLabelsIncluded);
                    else
                    {
                        if(ctl is TextBox)
                        {
                            txbSource				= (TextBox)ctl;
                            // Leave fires when focus moves off the text box, so the handler runs
                            // once per visit rather than on every keystroke.
                            txbSource.Leave			+= new System.EventHandler(function);
                        }
                        else if(ctl is Label)
                        {
                            // Labels change only through code, so they are hooked only when named
                            // in lstLabelsIncluded.
                            if(lstLabelsIncluded != null && lstLabelsIncluded.Count > 0 && lstLabelsIncluded.Contains(ctl.Name))
                            {
                                lblSource				= (Label)ctl;
                                lblSource.TextChanged	+= new System.EventHandler(function);
                            }
                        }
                        else if(ctl is CheckBox)
                        {
                            cbxSource				= (CheckBox)ctl;
                            // Click, not CheckedChanged, so setting Checked from code does not
                            // raise the handler.
                            cbxSource.Click			+= new System.EventHandler(function);
                        }
                        else if(ctl is ComboBox)
                        {
                            cmbSource				= (ComboBox)ctl;
                            // SelectedIndexChanged also fires when code changes the selection,
                            // such as during data binding.
                            cmbSource.SelectedIndexChanged	+= new System.EventHandler(function);
                        }
                        else if(ctl is DateTimePicker)
                        {
                            dtpSource				= (DateTimePicker)ctl;
                            dtpSource.ValueChanged	+= new System.EventHandler(function);
                        }
                        else if(ctl is RadioButton)
                        {
                            rbnSource				= (RadioButton)ctl;
                            rbnSource.Click			+= new System.EventHandler(function);
                        }
                    }
                }
            }
        }
    }
}
