/*
 * Static helpers wrap MessageBox.Show. Each one pairs a kind of prompt with a fixed set of buttons
 * and an icon, so callers choose the dialog by method name instead of passing enums. Overloads
 * that take no caption end up using Minono.g_SystemCode, converted to text, as the caption. The
 * DialogResult from the single MessageBox.Show call is returned unchanged, so callers can branch
 * on the button that was pressed. Nothing is kept between calls.
 */
using System;
using System.Windows.Forms;
namespace MINONO.Shared
{



    public class UserMsgBox
    {
        public static DialogResult ShowMsg(string strMsg)
        {
            return ShowMsg(strMsg, Minono.g_SystemCode.ToString());
        }

        public static DialogResult ShowMsg(string strMsg, string strCaption)
        {
            return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult ShowMsgInfo(string strMsg)
        {
            return ShowMsgInfo(strMsg, (Minono.g_SystemCode).ToString());
        }

        public static DialogResult ShowMsgInfo(string strMsg, string strCaption)
        {
            return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static DialogResult ShowMsgStop(string strMsg)
        {
            return ShowMsgStop(strMsg, Minono.g_SystemCode.ToString());
        }

        public static DialogResult ShowMsgStop(string strMsg, string strCaption)
        {
            // Stop prompts show the Exclamation (warning) icon, not a stop sign. The stop-sign
            // Hand icon is used by ShowMsgError and ShowMsgAbort.
            return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static DialogResult ShowMsgError(string strMsg)
        {
            // The cast selects the (string, Exception) overload. A bare null would match both that
            // overload and (string, string), and the call would not compile.
            return ShowMsgError(strMsg, (Exception)null);
        }

        public static DialogResult ShowMsgError(string strMsg, System.Exception ex)
        {
            return ShowMsgError(strMsg, Minono.g_SystemCode.ToString(), ex);
        }

        public static DialogResult ShowMsgError(string strMsg, string strCaption)
        {
            return ShowMsgError(strMsg, strCaption, null);
        }

        public static DialogResult ShowMsgError(string strMsg, string strCaption, System.Exception ex)
        {
            return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static DialogResult ShowMsgYesNo(string strMsg)
        {
            return ShowMsgYesNo(strMsg, Minono.g_SystemCode.ToString());
        }


        public static DialogResult ShowMsgYesNo(string strMsg, string strCaption)
        {
            return ShowMsgYesNo(strMsg, strCaption, false);
        }

        /// <summary>
        /// Passing true adds a Cancel button, so the caller must handle DialogResult.Cancel as well
        /// as Yes and No. The two-argument overload passes false.
        /// </summary>
        public static DialogResult ShowMsgYesNo(string strMsg, string strCaption, bool blnWithCancel)
        {
            if (blnWithCancel)
                return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            else
                return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult ShowMsgOkCancel(string strMsg)
        {
            return ShowMsgOkCancel(strMsg, Minono.g_SystemCode.ToString());
        }

        public static DialogResult ShowMsgOkCancel(string strMsg, string strCaption)
        {
            return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public static DialogResult ShowMsgRetryCancel(string strMsg)
        {
            return ShowMsgRetryCancel(strMsg, Minono.g_SystemCode.ToString());
        }

            public static DialogResult ShowMsgRetryCancel(string strMsg, string strCaption)
        {
            return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
        }

        public static DialogResult ShowMsgAbort(string strMsg)
        {
            return ShowMsgAbort(strMsg, Minono.g_SystemCode.ToString());
        }

        /// <summary>
        /// The dialog offers Abort, Retry and Ignore buttons, so the result can be any of those
        /// three.
        /// </summary>
        public static DialogResult ShowMsgAbort(string strMsg, string strCaption)
        {
            return MessageBox.Show(strMsg, strCaption, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
        }
    }

}
