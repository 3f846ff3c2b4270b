<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_FieldDefinitionEditPage" MasterPageFile="~/BRATALOR/SystemWebApp/AppSystem/ExtSystem/XFCMS/Common/PageMaster.master" %>
<%@ Register TagPrefix="uc" TagName="MetaDataFields" Src="Common/MetaDataFields.ascx" %>
<asp:Content ID="cntBody" ContentPlaceHolderID="cphBody" runat="server">
    <asp:ValidationSummary ID="vsPage" runat="server" />
    <asp:CustomValidator ID="cvPage" runat="server" Display="None"></asp:CustomValidator>
    <table>
        <tr>
            <td><asp:Label ID="lblTitle" runat="server"></asp:Label></td>
            <td><asp:TextBox ID="txtDisplayName" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDBField" runat="server"></asp:Label></td>
            <td><asp:TextBox ID="txtColumnName" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblType" runat="server"></asp:Label></td>
            <td>
                <asp:DropDownList ID="ddlDisplayType" runat="server" AutoPostBack="true"
                    OnSelectedIndexChanged="ddlDisplayType_SelectedIndexChanged">
                    <asp:ListItem Value="TEXTBOX" Text="文本框 / TextBox"></asp:ListItem>
                    <asp:ListItem Value="HTMLBOX" Text="HTML编辑框 / HTML box"></asp:ListItem>
                    <asp:ListItem Value="DROPDOWN" Text="下拉列表 / Drop-down list"></asp:ListItem>
                    <asp:ListItem Value="LISTBOX" Text="列表框 / List box"></asp:ListItem>
                    <asp:ListItem Value="OPTIONBOX" Text="选项框 / Option box"></asp:ListItem>
                    <asp:ListItem Value="TREELOOKUP" Text="树形选择 / Tree lookup"></asp:ListItem>
                    <asp:ListItem Value="DOCUMENT" Text="关联文档 / Document"></asp:ListItem>
                    <asp:ListItem Value="IMAGE" Text="图片 / Image"></asp:ListItem>
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblIfMulti" runat="server"></asp:Label></td>
            <td>
                <asp:RadioButtonList ID="rdIfMulti" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="SL" Text="单行 / Single" Selected="True"></asp:ListItem>
                    <asp:ListItem Value="ML" Text="多行 / Multiple"></asp:ListItem>
                </asp:RadioButtonList>
                <asp:RadioButtonList ID="rdBoxType" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="RB" Text="单选 / Radio buttons" Selected="True"></asp:ListItem>
                    <asp:ListItem Value="CB" Text="多选 / Check boxes"></asp:ListItem>
                </asp:RadioButtonList>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblSize" runat="server"></asp:Label></td>
            <td>
                <asp:TextBox ID="txtSize" runat="server"></asp:TextBox>
                <asp:Label ID="lblHeight" runat="server"></asp:Label>
                <asp:TextBox ID="txtHeight" runat="server"></asp:TextBox>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblOrder" runat="server"></asp:Label></td>
            <td><asp:TextBox ID="txtOrder" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRefChannel" runat="server"></asp:Label></td>
            <td>
                <asp:TextBox ID="txtRefData" runat="server"></asp:TextBox>
                <asp:DropDownList ID="ddlRefChannel" runat="server" Visible="false"></asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblIfSearchable" runat="server"></asp:Label></td>
            <td>
                <asp:RadioButtonList ID="rdoIsSearchable" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="Y" Text="是 / Yes"></asp:ListItem>
                    <asp:ListItem Value="N" Text="否 / No" Selected="True"></asp:ListItem>
                </asp:RadioButtonList>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblIfSortable" runat="server"></asp:Label></td>
            <td>
                <asp:RadioButtonList ID="rdoIsSortable" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="Y" Text="是 / Yes"></asp:ListItem>
                    <asp:ListItem Value="N" Text="否 / No" Selected="True"></asp:ListItem>
                </asp:RadioButtonList>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblIfInResult" runat="server"></asp:Label></td>
            <td>
                <asp:RadioButtonList ID="rdoIsShown" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="Y" Text="是 / Yes"></asp:ListItem>
                    <asp:ListItem Value="N" Text="否 / No" Selected="True"></asp:ListItem>
                </asp:RadioButtonList>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblIfInWord" runat="server"></asp:Label></td>
            <td>
                <asp:RadioButtonList ID="rdoIsGenerated" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="Y" Text="是 / Yes"></asp:ListItem>
                    <asp:ListItem Value="N" Text="否 / No" Selected="True"></asp:ListItem>
                </asp:RadioButtonList>
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <asp:Button ID="btnSaveDefinition" runat="server" OnClick="btnSaveDefinition_Click" />
                <asp:Button ID="btnBack" runat="server" CausesValidation="false" OnClick="btnBack_Click" />
            </td>
        </tr>
    </table>

    <uc:MetaDataFields ID="ucMetaDataFields" runat="server" />

    <asp:Panel ID="pnlDetail" runat="server">
        <hr />
        <asp:Label ID="lblPreview" runat="server"></asp:Label>
        <div>
            <asp:DropDownList ID="ddlReview" runat="server"></asp:DropDownList>
            <asp:ListBox ID="lstReview" runat="server"></asp:ListBox>
            <asp:RadioButtonList ID="rblReview" runat="server"></asp:RadioButtonList>
            <asp:CheckBoxList ID="cblReview" runat="server"></asp:CheckBoxList>
        </div>
        <asp:GridView ID="gvLookup" runat="server" AutoGenerateColumns="false" DataKeyNames="FieldLookupID"
            OnRowEditing="gvLookup_RowEditing" OnRowDeleting="gvLookup_RowDeleting"
            OnRowCancelingEdit="gvLookup_RowCancelingEdit" OnRowUpdating="gvLookup_RowUpdating"
            OnRowDataBound="gvLookup_RowDataBound" OnDataBound="gvLookup_DataBound">
            <Columns>
                <asp:BoundField DataField="LookupText" />
                <asp:BoundField DataField="LookupValue" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblLookupOrder" runat="server" Text='<%# Eval("LookupOrder") %>'></asp:Label>
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtLookupOrderEdit" runat="server" Text='<%# Eval("LookupOrder") %>'></asp:TextBox>
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CausesValidation="false"
                            Text='<%# Resources.CMSResourceManager.GetInstance().GetLocaleString("TXT_LBL_EDIT") %>'></asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Delete" CausesValidation="false"
                            Text='<%# Resources.CMSResourceManager.GetInstance().GetLocaleString("TXT_BTN_DELETE") %>'></asp:LinkButton>
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update"
                            Text='<%# Resources.CMSResourceManager.GetInstance().GetLocaleString("TXT_BTN_UPDATE") %>'></asp:LinkButton>
                        <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" CausesValidation="false"
                            Text='<%# Resources.CMSResourceManager.GetInstance().GetLocaleString("TXT_BTN_CANCEL") %>'></asp:LinkButton>
                    </EditItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <table>
            <tr>
                <td colspan="2"><asp:Label ID="lblAddNewItem" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblItemText" runat="server"></asp:Label></td>
                <td><asp:TextBox ID="txtLookupText" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblItemValue" runat="server"></asp:Label></td>
                <td><asp:TextBox ID="txtLookupValue" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblItemOrder" runat="server"></asp:Label></td>
                <td><asp:TextBox ID="txtLookupOrder" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td colspan="2"><asp:Button ID="btnSaveLookup" runat="server" OnClick="btnSaveLookup_Click" /></td>
            </tr>
        </table>
    </asp:Panel>

    <asp:Panel ID="pnlTree" runat="server">
        <hr />
        <asp:TreeView ID="tvReview" runat="server" OnSelectedNodeChanged="tvReview_SelectedNodeChanged"></asp:TreeView>
        <div>
            <asp:Button ID="btnExport" runat="server" CausesValidation="false" OnClick="btnExport_Click" />
            <asp:FileUpload ID="flUpload" runat="server" />
            <asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" />
        </div>
        <table>
            <tr>
                <td><asp:Label ID="lblParentNode" runat="server"></asp:Label></td>
                <td><asp:DropDownList ID="ddlParent" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblNodeCode" runat="server"></asp:Label></td>
                <td><asp:TextBox ID="txtNodeValue" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblNodeName" runat="server"></asp:Label></td>
                <td><asp:TextBox ID="txtNodeText" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblNodeOrder" runat="server"></asp:Label></td>
                <td><asp:TextBox ID="txtNodeOrder" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td colspan="2">
                    <asp:Button ID="btnEditNode" runat="server" OnClick="btnEditNode_Click" />
                    <asp:Button ID="btnAddNode" runat="server" OnClick="btnAddNode_Click" />
                    <asp:Button ID="btnDeleteNode" runat="server" CausesValidation="false" OnClick="btnDeleteNode_Click" />
                </td>
            </tr>
        </table>
    </asp:Panel>
</asp:Content>
