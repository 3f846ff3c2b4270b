using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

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
            string VideoTakeDate = Request.Form["TakeDate"].ToString();
            //节目名称
            string VideoName = Request.Form["VideoName"].ToString();
            //节目结束日期
            string VideoDeadLine = Request.Form["DeadLine"].ToString();
            //投稿人的电子邮件地址
            string EmailFrom = Request.Form["Email"].ToString();
            //投稿人姓名
            string FromName = Request.Form["FullName"].ToString();
 
        }
    }
}
