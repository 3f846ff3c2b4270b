<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_ChannelItemPage" MasterPageFile="~/BRATALOR/SystemWebApp/AppSystem/ExtSystem/XFCMS/Common/PageMaster.master" %>
<asp:Content ID="cntBody" ContentPlaceHolderID="cphBody" runat="server">
    <script type="text/javascript">
        // Checks or unchecks every check box of the grid like the header one.
        function CheckAll(gridId, checkAllId) {
            var grid = document.getElementById(gridId);
            var checkAll = document.getElementById(checkAllId);
            if (grid == null || checkAll == null)
                return;
            var inputs = grid.getElementsByTagName("input");
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].type == "checkbox" && inputs[i] != checkAll)
                    inputs[i].checked = checkAll.checked;
            }
        }
    </script>
    <table width="100%">
        <tr>
            <td>
                <b><asp:Label ID="lblInfoMaintain" runat="server"></asp:Label></b>
                &nbsp;&nbsp;
                <a href="FieldDefinitionMainPage.aspx?ChannelID=<%= Request.QueryString["NodeID"] %>"><asp:Label ID="lblFieldDef" runat="server"></asp:Label></a>
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblCurrentOperation" runat="server"></asp:Label>
                <asp:Panel ID="pnlOperations" runat="server"></asp:Panel>
            </td>
        </tr>
        <tr>
            <td>
                <asp:HyperLink ID="lnkAdd" runat="server" Visible="false"></asp:HyperLink>
                &nbsp;
                <asp:HyperLink ID="lnkImport" runat="server" Visible="false"></asp:HyperLink>
            </td>
        </tr>
        <tr>
            <td>
                <fieldset>
                    <legend><asp:Label ID="lblSearch" runat="server"></asp:Label></legend>
                    <asp:Table ID="table" runat="server"></asp:Table>
                    <asp:DropDownList ID="ddlSortBy" runat="server"></asp:DropDownList>
                    <asp:DropDownList ID="ddlOrderDirection" runat="server">
                        <asp:ListItem Value="asc" Text="asc"></asp:ListItem>
                        <asp:ListItem Value="desc" Text="desc"></asp:ListItem>
                    </asp:DropDownList>
                    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
                </fieldset>
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblCount" runat="server"></asp:Label>
            </td>
        </tr>
        <tr>
            <td>
                <asp:GridView ID="gvChnlItem" runat="server" AutoGenerateColumns="false" AllowPaging="true"
                    OnRowDataBound="gvChnlItem_RowDataBound" OnRowDeleting="gvChnlItem_RowDeleting"
                    OnPageIndexChanging="gvChnlItem_PageIndexChanging" OnDataBound="gvChnlItem_DataBound">
                    <Columns>
                        <asp:TemplateField>
                        </asp:TemplateField>
                        <asp:BoundField DataField="MetaDataID" />
                        <asp:TemplateField>
                            <HeaderTemplate>
                                <asp:CheckBox ID="checkAll" runat="server" />
                                <asp:Label ID="lblSelect" runat="server"></asp:Label>
                            </HeaderTemplate>
                            <ItemTemplate>
                                <asp:CheckBox ID="chkSelect" runat="server" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblBy" runat="server"></asp:Label>
                <asp:Panel ID="pnlCommands" runat="server"></asp:Panel>
            </td>
        </tr>
    </table>
</asp:Content>
