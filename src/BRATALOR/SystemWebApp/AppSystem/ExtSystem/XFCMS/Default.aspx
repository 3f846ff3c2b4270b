<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>内容管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="lbHeader" runat="server" Text="内容管理"></asp:Label></h2>
        <p><asp:Label ID="Label2" runat="server" Text="请在频道树中选择一个频道。"></asp:Label></p>
        <p><asp:Label ID="lbDescription" runat="server" Text="选择频道后可以维护该频道的信息并定义其字段。"></asp:Label></p>
    </form>
</body>
</html>
