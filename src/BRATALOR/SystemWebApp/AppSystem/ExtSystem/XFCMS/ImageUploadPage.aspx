<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_ImageUploadPage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>上传图片</title>
</head>
<body>
    <form id="fileUploadForm" runat="server" enctype="multipart/form-data">
        <asp:ValidationSummary ID="vsPage" runat="server" />
        <asp:CustomValidator ID="cvPage" runat="server" Display="None"></asp:CustomValidator>
        <div>
            <input type="file" id="flUpload" runat="server" />
            <asp:Button ID="btnUpload" runat="server" Text="上传 / Upload" OnClick="btnUpload_Click" />
        </div>
    </form>
</body>
</html>
