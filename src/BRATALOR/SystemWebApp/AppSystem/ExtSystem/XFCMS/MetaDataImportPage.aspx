<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_MetaDataImportPage" MasterPageFile="~/BRATALOR/SystemWebApp/AppSystem/ExtSystem/XFCMS/Common/PageMaster.master" %>
<asp:Content ID="cntBody" ContentPlaceHolderID="cphBody" runat="server">
    <table>
        <tr>
            <td>
                <asp:Label ID="lblSelectFile" runat="server"></asp:Label>
                <asp:FileUpload ID="flUpload" runat="server" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:Button ID="btnConfirm" runat="server" OnClick="btnConfirm_Click" />
                <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
            </td>
        </tr>
    </table>
</asp:Content>
