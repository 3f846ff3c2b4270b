/*
 * Turns a submitted contribution form into an e-mail. Page_Load reads the program name, start
 * date, end date, sender address and sender name from posted fields. It builds a UTF-8 message to
 * a fixed recipient with a fixed reply-to address and sends it through an SmtpClient that takes
 * its delivery method and pickup directory from the mailSettings section. A request without an
 * Email field sends nothing and writes nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;

namespace BRATALOR.SystemWebApp.Pub
{
    public partial class TestPubPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //收件人回复联系的地址
            string ReceivePubEmails = "contact@publisher.example" ;
			//实际收件人的邮件地址
	        string SavePubEmails = "contact@publisher.example";
	
	
            //节目上档日期
            string VideoTakeDate = Request.Form["TakeDate"] ?? "";
            //节目名称
            string VideoName = Request.Form["VideoName"] ?? "";
            //节目结束日期
            string VideoDeadLine = Request.Form["DeadLine"] ?? "";
            //投稿人的电子邮件地址
            string EmailFrom = Request.Form["Email"] ?? "";
            //投稿人姓名
            string FromName = Request.Form["FullName"] ?? "";
            //没有投稿表单(如直接打开本页)时不发送邮件
            if (EmailFrom == "")
                return;
 
            //发送投稿邮件(SMTP 设置取自 Web.config 的 mailSettings)
            using (MailMessage mail = new MailMessage())
            {
                // The sender's own address becomes From, so a value that MailAddress cannot parse
                // throws here, before anything is sent.
                mail.From = new MailAddress(EmailFrom, FromName);
                mail.To.Add(SavePubEmails);
                mail.ReplyToList.Add(ReceivePubEmails);
                //Mono 写投递目录文件时不输出 ReplyToList, 另设邮件头
                mail.Headers["Reply-To"] = ReceivePubEmails;
                mail.SubjectEncoding = System.Text.Encoding.UTF8;
                mail.BodyEncoding = System.Text.Encoding.UTF8;
                mail.Subject = "节目投稿：" + VideoName;
                // Missing fields were turned into empty strings above, so the body always has all
                // five labelled lines, though some may be blank after the label.
                mail.Body = "节目名称：" + VideoName + "\r\n"
                    + "上档日期：" + VideoTakeDate + "\r\n"
                    + "结束日期：" + VideoDeadLine + "\r\n"
                    + "投稿人姓名：" + FromName + "\r\n"
                    + "投稿人邮件：" + EmailFrom + "\r\n";
                using (SmtpClient client = new SmtpClient())
                {
                    //Mono 的 SmtpClient 不读取投递方式与投递目录, 按配置设置
                    System.Net.Configuration.SmtpSection smtp = (System.Net.Configuration.SmtpSection)
                        System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                    if (smtp != null)
                    {
                        client.DeliveryMethod = smtp.DeliveryMethod;
                        // The pickup location is copied whatever delivery method is configured.
                        client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                    }
                    client.Send(mail);
                }
            }

            // This line runs only after Send returns; if sending throws, Page_Load exits and no
            // thank-you is written.
            Response.Write("<p>" + HttpUtility.HtmlEncode(FromName) + "，感谢您的投稿！</p>");
        }
    }
}
