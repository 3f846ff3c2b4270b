<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_ExportToWordPage" EnableViewState="false" %>
<html xmlns:o="urn:schemas-microsoft-com:office:office" xmlns:w="urn:schemas-microsoft-com:office:word" xmlns="http://www.w3.org/TR/REC-html40">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>Exportfiles</title>
</head>
<body>
    <asp:Table ID="table" runat="server" Width="100%" BorderWidth="1" GridLines="Both" CellPadding="3">
    </asp:Table>
</body>
</html>
