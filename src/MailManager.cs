/*
 * Sends one e-mail message with SmtpClient, configured through properties before SendMail is
 * called. The SMTP host comes from the appSettings keys smtpMX1, smtpCN1 and smtpIN1, chosen by
 * the location given to the constructor. The sender address and credentials come either from the
 * current user with default network credentials or from a company mail account. After sending,
 * attachments are disposed and optionally deleted. If some recipients failed, a second message
 * listing them is sent back to the sender. To and Attachments must be set first, since SendMail
 * iterates both lists.
 */
namespace MINONO.Shared
{
    using System;
    using System.Text;
    using System.Windows;
    using System.Net;
    using System.Net.Mail;
    using System.Collections.Generic;
    using System.Data;

    class MailManager
    {
        List<String> lstAttachments;

        /// <summary>
        /// Standard SMTP port; the Port property overrides it.
        /// </summary>
        int intPort								= 25;	
        string strTo							= "";
        string strCC							= "";
        string strBCC							= "";
        string strSubject						= "";
        string strMessage						= "";
        bool blnMailSent						= false;
        string strSMTPUser						= "";
        string strSMTPUserPwd					= "";
        string strFromName						= "";
        bool blnIsHtml							= false;
        bool blnUseDefaultCredentials			= true;
        bool blnDeleteAttachmentFiles			= false;
        string strUserName						= "";
        string strDefaultCompany				= "";
        string strSystemLocation				= "";
        Dictionary<string,string> dctSMTPHosts	= null;
        /// <summary>
        /// Built only by the To and CC setters. Setting either property to an empty string leaves
        /// the previous list in place.
        /// </summary>
        List<string> lstTo						= null;
        List<string> lstCC						= null;
        SmtpClient sptClient					= null;

        #region Properties
        
        public string UserName
        {
            get { return strUserName; }
            set { strUserName = value; }
        }

        public string DefaultCompany
        {
            get { return strDefaultCompany; }
            set { strDefaultCompany = value; }
        }

        public List<String> Attachments
        {
            get	{ return lstAttachments; }
            set	{ lstAttachments = value;}
        }

        public bool UseDefaultCredentials
        {
            get { return blnUseDefaultCredentials; }
            set { blnUseDefaultCredentials = value; }
        }

        public bool DeleteAttachmentFiles
        {
            get { return blnDeleteAttachmentFiles; }
            set { blnDeleteAttachmentFiles = value; }
        }

        public bool IsHtml
        {
            get { return blnIsHtml; }
            set { blnIsHtml = value; }
        }

        public string SMTPUser
        {
            get	{ return strSMTPUser; }
            set	{ strSMTPUser = value;}
        }

        public string SMTPUserPwd
        {
            get	{ return strSMTPUserPwd; }
            set	{ strSMTPUserPwd = value;}
        }

        public int Port
        {
            get	{ return intPort; }
            set	{ intPort = value;}
        }

        public string FromName
        {
            get	{ return strFromName; }
            set	{ strFromName = value;}
        }

        public string To
        {
            set
            {
                strTo = value;
                if(strTo != "")
                {
                    lstTo = null;
                    lstTo = new List<String>(strTo.Split(new char[]{',',';'}));
                }
            }
            get	{ return strTo; }
        }

        public string CC
        {
            get { return strCC; }
            set
            {
                strCC = value;
                if(strCC != "")
                {
                    lstCC = null;
                    lstCC = new List<String>(strCC.Split(new char[]{',',';'}));
                }
            }
        }

        /// <summary>
        /// Unlike To and CC, BCC is not split; SendMail passes the whole string to a single
        /// Bcc.Add.
        /// </summary>
        public string BCC
        {
            get	{ return strBCC; }
            set	{ strBCC = value;}
        }
        public bool MailSent
        {
            get	{ return blnMailSent; }
        }
        public string Subject
        {
            get	{ return strSubject; }
            set	{ strSubject = value;}
        }

        public string Message
        {
            get	{ return strMessage; }
            set	{ strMessage = value;}
        }

        #endregion Properties

        public MailManager()
        {
            sptClient								= new SmtpClient();
            strSystemLocation						= "MX1";
            dctSMTPHosts							= new Dictionary<string,string>();
            // Any key missing from appSettings is stored as null here, and that null becomes the
            // host at send time.
            dctSMTPHosts["MX1"]						= System.Configuration.ConfigurationManager.AppSettings.Get("smtpMX1");
            dctSMTPHosts["CN1"]						= System.Configuration.ConfigurationManager.AppSettings.Get("smtpCN1");
            dctSMTPHosts["IN1"]						= System.Configuration.ConfigurationManager.AppSettings.Get("smtpIN1");
        }

        /// <summary>
        /// The location code selects the SMTP host in SendMail; an unknown code falls back to the
        /// MX1 host.
        /// </summary>
        public MailManager(string strLocation): this()
        {
            strSystemLocation						= strLocation;
        }

        public void SendMail()
        {
            SendMail(false);
        }

        public void SendMail(bool TryAgainIfFails)
        {
            System.Net.Mail.MailAddress addrFrom;
            System.Net.Mail.MailMessage objMessage;
            System.Net.Mail.Attachment objAdjunto;

            string strFailedRecipients					= "";
            string strErrorMesssage						= "";
            
            if(sptClient == null)
                sptClient								= new SmtpClient();

            // An empty or unknown location uses the MX1 entry.
            if(strSystemLocation != "" && dctSMTPHosts.ContainsKey(strSystemLocation))
                sptClient.Host							= dctSMTPHosts[strSystemLocation];
            else
                sptClient.Host							= dctSMTPHosts["MX1"];
            sptClient.Port							= intPort;

            // Default credentials and the user's own address are used only when
            // UseDefaultCredentials is true and the user has no internal e-mail. Otherwise the
            // first row of the "COM" account for DefaultCompany supplies the login and the sender.
            // With no row, it falls back to default credentials and the user's address.
            if(blnUseDefaultCredentials && ! User.HaveInternalEmail(strUserName))
            {
                sptClient.UseDefaultCredentials		= true;
                sptClient.Credentials					= CredentialCache.DefaultNetworkCredentials; 
                addrFrom								= new MailAddress(User.GetEmailUser(strUserName.ToLower()));
            }
            else
            {
                sptClient.UseDefaultCredentials		= false;
                DataSet dsData							= Tools.GetEmailAccount("COM","",strDefaultCompany);
                if(dsData != null && dsData.Tables[0].Rows.Count > 0)
                {
                    sptClient.Credentials				= new NetworkCredential(dsData.Tables[0].Rows[0]["UserCode"].ToString(),dsData.Tables[0].Rows[0]["Pass"].ToString());
                    addrFrom							= new MailAddress(dsData.Tables[0].Rows[0]["Email"].ToString());
                } 
                else 
                {
                    sptClient.Credentials				= CredentialCache.DefaultNetworkCredentials; 
                    addrFrom							= new MailAddress(User.GetEmailUser(strUserName.ToLower()));
                }
                dsData									= null;
            }

            objMessage								= new System.Net.Mail.MailMessage();
            objMessage.From							= addrFrom;
            // lstTo must have been built through the To property; nothing is added when To was
            // only ever set to an empty string.
            foreach(string strAddress in lstTo)
                objMessage.To.Add(strAddress);

            if(strCC != "")
            {
                foreach(string strAddress in lstCC)
                    objMessage.CC.Add(strAddress);
            }

            if(strBCC != "")
                objMessage.Bcc.Add(strBCC);

            objMessage.Subject						= strSubject;
            string strAdjunto						= "";
            // Empty entries are skipped. Each file is attached as application/octet-stream under
            // its own name.
            foreach(string strFichero in lstAttachments)
            {
                strAdjunto							= strFichero;
                if(strAdjunto != "")
                {
                    objAdjunto							= new System.Net.Mail.Attachment(strAdjunto,"application/octet-stream");
                    objMessage.Attachments.Add(objAdjunto);
                }
            }
            objMessage.SubjectEncoding				= System.Text.Encoding.UTF8;
			
            // CRLF is replaced first so it becomes one <br /> rather than two: "a\r\nb" becomes
            // "a<br />b". The conversion is written back to strMessage, so Message then returns
            // the HTML text.
            if(blnIsHtml) 
                strMessage							= strMessage.Replace("\r\n","<br />").Replace("\r","<br />").Replace("\n","<br />"); 
            objMessage.Body							= strMessage;
            objMessage.BodyEncoding					= System.Text.Encoding.UTF8;
            objMessage.IsBodyHtml					= blnIsHtml;

            try
            {
                objMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                sptClient.Send(objMessage);
                blnMailSent							= true;		
            }
            catch (SmtpFailedRecipientsException exc)
            {
                foreach (SmtpFailedRecipientException failedRecipient in exc.InnerExceptions)
                    strFailedRecipients				+= strFailedRecipients.Length > 0?"," + failedRecipient.FailedRecipient:failedRecipient.FailedRecipient;
                strMessage							= exc.Message;
                blnMailSent							= false;
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
            catch (SmtpFailedRecipientException exc)
            {
                strFailedRecipients					= exc.FailedRecipient;
                strMessage							= exc.Message;
                blnMailSent							= false;
                System.Windows.Forms.MessageBox.Show(exc.InnerException != null ? exc.InnerException.Message : exc.Message);
            }
            catch (System.Exception excError)
            {
                // General failures set no failed recipients, so no notification message follows
                // them.
                strErrorMesssage					= excError.Message;
                blnMailSent							= false;
                System.Windows.Forms.MessageBox.Show(excError.InnerException != null ? excError.InnerException.Message : excError.Message);
            }
            finally
            {
                try
                {
                    // Attachments hold their files open, so they are disposed before any file is
                    // deleted. Cleanup errors are ignored, leaving the send result as recorded.
                    foreach(System.Net.Mail.Attachment objAttachment in objMessage.Attachments)
                    {
                        objAttachment.Dispose();
                    }
                    if(DeleteAttachmentFiles)
                    {
                        foreach(string strFichero in lstAttachments)
                        {
                            strAdjunto	= strFichero;
                            if(strAdjunto != "")
                                Tools.DeleteFile(strAdjunto);
                        }
                    }
                }
                catch{}

                if(objMessage!=null) objMessage.Dispose();
            }

            // Sent from the same sender to itself, listing the recipients that failed and the SMTP
            // error text; any error while sending it is ignored.
            if(strFailedRecipients != "")
            {
                /*Se notifica de error el envio de correo en caso que no haya sido posible en forma correcta*/
                MailMessage objNotificationMessage = new System.Net.Mail.MailMessage();
                objNotificationMessage.From				= addrFrom;
                objNotificationMessage.To.Add(addrFrom);
                objNotificationMessage.Subject			= "Failure notifications";
                objNotificationMessage.SubjectEncoding	= System.Text.Encoding.UTF8;
                objNotificationMessage.Body				= "The emails shown below could not be notified: \n\n" + strFailedRecipients;
                objNotificationMessage.Body				+= "\n\nThe mail client reports: " + strMessage;
                objNotificationMessage.BodyEncoding		= System.Text.Encoding.UTF8;
                try
                {
                    sptClient.Send(objNotificationMessage);
                }
                catch (System.Exception) {}
                finally
                {
                    if(objMessage!=null) objMessage.Dispose();
                    if(objNotificationMessage!=null) objNotificationMessage.Dispose();
                }
            }
        }
    }
}
