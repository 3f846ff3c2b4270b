<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_FieldDefinitionMainPage" MasterPageFile="~/BRATALOR/SystemWebApp/AppSystem/ExtSystem/XFCMS/Common/PageMaster.master" %>
<asp:Content ID="cntBody" ContentPlaceHolderID="cphBody" runat="server">
    <asp:ValidationSummary ID="vsPage" runat="server" />
    <asp:CustomValidator ID="cvPage" runat="server" Display="None"></asp:CustomValidator>
    <table width="100%">
        <tr>
            <td>
                <asp:Label ID="lblSelectFile" runat="server"></asp:Label>
                <asp:FileUpload ID="flUpload" runat="server" />
                <asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:GridView ID="gvData" runat="server" AutoGenerateColumns="false" DataKeyNames="FieldDefinitionID"
                    OnRowEditing="gvData_RowEditing" OnRowDeleting="gvData_RowDeleting"
                    OnRowDataBound="gvData_RowDataBound" OnDataBound="gvData_DataBound">
                    <Columns>
                        <asp:BoundField DataField="FieldDefinitionID" />
                        <asp:BoundField DataField="FieldDisplayName" />
                        <asp:BoundField DataField="FieldDbColumnName" />
                        <asp:BoundField DataField="FieldDisplayTypeCode" />
                        <asp:BoundField DataField="FieldOrder" />
                        <asp:BoundField DataField="IsShown" />
                        <asp:BoundField DataField="IsSearchable" />
                        <asp:BoundField DataField="IsSortable" />
                        <asp:BoundField DataField="IsGenerated" />
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CausesValidation="false"
                                    Text='<%# Resources.CMSResourceManager.GetInstance().GetLocaleString("TXT_LBL_EDIT") %>'></asp:LinkButton>
                                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Delete" CausesValidation="false"
                                    Text='<%# Resources.CMSResourceManager.GetInstance().GetLocaleString("TXT_BTN_DELETE") %>'></asp:LinkButton>
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </td>
        </tr>
        <tr>
            <td>
                <asp:Button ID="btnNew" runat="server" OnClick="btnNew_Click" />
                <asp:Button ID="btnExport" runat="server" OnClick="btnExport_Click" />
            </td>
        </tr>
    </table>
</asp:Content>
