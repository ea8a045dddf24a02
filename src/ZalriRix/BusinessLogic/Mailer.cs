/*
 * Sends mail through the configured SMTP server using System.Web.Mail, with the server, port,
 * sender login, password and SSL flag passed as CDO configuration fields. SendRevenueOverview
 * builds an HTML overview for a date and sends it through SendMail. Both methods catch exceptions,
 * show the message in a message box and return false. SendMail also returns false without sending
 * when the mailer is inactive. JobSchedule uses the return value to decide whether the day's mail
 * counts as sent.
 */
using System;
using System.Windows.Forms;
using System.Net.Mail;
using ZalriRix.DBController;
using System.Web.Mail;
using ZalriRix.UI;

namespace ZalriRix.BusinessLogic
    {
        public class Mailer
        {
            public Mailer()
            {}

            //Simple mailer
            public bool SendMail(string Subject, string Body)
            {
                if (Settings.mailerIsActive)
                {
                    System.Web.Mail.MailMessage anEmail = new System.Web.Mail.MailMessage();
                    try
                    {
                        anEmail.From = Settings.MailFromAddress;
                        anEmail.To = Settings.MailToAddress;
                        // HTML format, because the revenue overview body is an HTML document.
                        anEmail.BodyFormat = MailFormat.Html;
                        anEmail.Subject = Subject;
                        anEmail.Body = Body;

                        //smtp server and authentication options
                        anEmail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", Settings.MailSMTPServer);
                        // In CDO, sendusing 2 means sending to the SMTP server over the network,
                        // and smtpauthenticate 1 means basic authentication with the user name and
                        // password given below.
                        anEmail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing", 2);
                        anEmail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", 1);
                        // The sender address is also used as the login name.
                        anEmail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", Settings.MailFromAddress);
                        anEmail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", Settings.MailSMTPPort);
                        anEmail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", Settings.MailSenderPassword);
                        anEmail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpusessl", Settings.MailerUsesSSL);

                        SmtpMail.Send(anEmail);
                        return true;
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message.ToString());
                        return false;
                    }
                }
                else
                    return false;

            }
            public bool SendRevenueOverview(DateTime revenueDate)
            {
                try
                {
                    SummaryReport summaryReport = new SummaryReport();
                    string aHTML = summaryReport.prepareRevenueOverviewHTML(revenueDate);
                    return SendMail("Revenue Overview " + revenueDate.ToShortDateString(), aHTML);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    return false;
                }
            }
        }
    }
