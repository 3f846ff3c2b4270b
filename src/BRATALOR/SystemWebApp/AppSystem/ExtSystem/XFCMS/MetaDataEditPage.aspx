<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="System_MetaDataEditPage" MasterPageFile="~/BRATALOR/SystemWebApp/AppSystem/ExtSystem/XFCMS/Common/PageMaster.master" %>
<asp:Content ID="cntBody" ContentPlaceHolderID="cphBody" runat="server">
    <asp:Table ID="table" runat="server"></asp:Table>
    <table>
        <tr>
            <td>
                <asp:Label ID="lblStatus" runat="server"></asp:Label>
                <asp:TextBox ID="txtStatus" runat="server" ReadOnly="true"></asp:TextBox>
            </td>
        </tr>
        <tr>
            <td>
                <asp:Button ID="btnCheck" runat="server" Visible="false" OnClick="btnCheck_Click" />
                <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
                <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
            </td>
        </tr>
    </table>
</asp:Content>
