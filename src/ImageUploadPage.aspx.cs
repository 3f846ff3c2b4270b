using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class System_ImageUploadPage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        //during the following steps, if error occurs, cancel the operation!!!
        if (flUpload.PostedFile != null && flUpload.PostedFile.ContentLength > 0)
        {
            //Get the save path
            string savePath = System.Configuration.ConfigurationSettings.AppSettings["UserDataPath"] + "\\Upload\\";

            //Generate the file name
            string fileName = System.Guid.NewGuid().ToString("N");

            //Get the file type
            string fullName = flUpload.PostedFile.FileName;
            // A name without a dot gives an empty type, which the image list below rejects.
            int dotIndex = fullName.LastIndexOf(".");
            string fileType = dotIndex >= 0 ? fullName.Substring(dotIndex) : "";
            //only image files are kept: a page or script would run when its URL is requested
            if (System.Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp" }, fileType.ToLower()) < 0)
            {
                // Marking the validator invalid shows this message in the validation summary and
                // skips saving.
                cvPage.ErrorMessage = "请选择图片文件";
                cvPage.IsValid = false;
                return;
            }

            //Save the file
            flUpload.PostedFile.SaveAs(savePath + fileName + fileType);

            // The URL mirrors the save path: the same Upload folder and file name, under
            // UserDataUrl.
            string url = System.Configuration.ConfigurationSettings.AppSettings["UserDataUrl"]+ "/Upload/";

            // Both values sit inside quoted script strings, so both are JavaScript-encoded; the
            // opener's field named by fieldName receives the URL, then the window closes.
            Response.Write("<script language='javascript'>window.opener.aspnetForm['" + HttpUtility.JavaScriptStringEncode(Request.QueryString["fieldName"]) + "'].value = '" + HttpUtility.JavaScriptStringEncode(url + fileName + fileType) +  "';window.close();</script>");
        }
        else
        {
            cvPage.ErrorMessage = "请选择上传文件";
            cvPage.IsValid = false;
        }
    }
}
