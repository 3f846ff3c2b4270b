<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_CheckDuplicatePage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>检查重复 / Check duplicates</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvDuplicate" runat="server" AutoGenerateColumns="false"
            EmptyDataText="没有重复的记录 / No duplicates">
            <Columns>
                <asp:BoundField DataField="MetaDataID" HeaderText="MetaDataID" />
                <asp:BoundField DataField="ChannelID" HeaderText="ChannelID" />
                <asp:BoundField DataField="Title" HeaderText="Title" />
                <asp:BoundField DataField="Creator" HeaderText="Creator" />
                <asp:BoundField DataField="Source" HeaderText="Source" />
                <asp:BoundField DataField="StatusCode" HeaderText="StatusCode" />
            </Columns>
        </asp:GridView>
        <p><input type="button" value="关闭 / Close" onclick="window.close();" /></p>
    </form>
</body>
</html>
