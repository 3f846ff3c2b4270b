<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_ImportMetaDataPage" MasterPageFile="~/BRATALOR/SystemWebApp/AppSystem/ExtSystem/XFCMS/Common/PageMaster.master" %>
<asp:Content ID="cntBody" ContentPlaceHolderID="cphBody" runat="server">
    <asp:ValidationSummary ID="vsPage" runat="server" />
    <asp:CustomValidator ID="cvPage" runat="server" Display="None"></asp:CustomValidator>
    <table>
        <tr>
            <td>
                <asp:Label ID="lblSelectChannel" runat="server"></asp:Label>
                <asp:TreeView ID="tvChannel" runat="server"></asp:TreeView>
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblUploadFile" runat="server"></asp:Label>
                <input type="file" id="flUpload" runat="server" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" />
            </td>
        </tr>
    </table>
</asp:Content>
