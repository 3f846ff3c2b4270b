<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRATALOR.SystemWebApp.AppSystem.StakePage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>StakePage</title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:TextBox ID="tbTest" runat="server" Width="300px"></asp:TextBox>
            <asp:Button ID="Button1" runat="server" Text="Button" />
        </div>
        <div>
            <asp:Button ID="btnInit" runat="server" Text="Init" OnClick="btnInit_Click" />
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
        </div>
    </form>
</body>
</html>
