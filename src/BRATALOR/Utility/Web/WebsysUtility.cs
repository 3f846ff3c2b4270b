using System.Collections;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BRATALOR.Utility.Tree;

namespace BRATALOR.Utility.Web
{
    /// <summary>
    /// Helpers for web controls, requests and responses.
    /// </summary>
    public static class WebsysUtility
    {
        /// <summary>
        /// Binds a list control to data, showing textField and keeping valueField.
        /// </summary>
        public static void BindListControl(ListControl control, IList data, string textField, string valueField)
        {
            control.DataSource = data;
            control.DataTextField = textField;
            control.DataValueField = valueField;
            control.DataBind();
        }

        /// <summary>
        /// Clears the selection and selects the item with the given value, if there is one.
        /// </summary>
        public static void SetListControlIndex(ListControl control, string value)
        {
            control.ClearSelection();
            ListItem item = control.Items.FindByValue(value);
            if (item != null)
                item.Selected = true;
        }

        /// <summary>
        /// Replaces the tree view's nodes with the set's nodes: Text = name, Value = id.
        /// With a url each node links to url + id in target; with "" it selects with a postback.
        /// </summary>
        public static void FillTreeView(TreeView treeView, TreeSet treeSet, string url, string target)
        {
            treeView.Nodes.Clear();
            foreach (int id in treeSet.GetRootIds())
                treeView.Nodes.Add(CreateTreeNode(treeSet, id, url, target));
        }

        private static TreeNode CreateTreeNode(TreeSet treeSet, int id, string url, string target)
        {
            TreeNode node = new TreeNode(treeSet.GetName(id), id.ToString());
            if (string.IsNullOrEmpty(url))
            {
                node.SelectAction = TreeNodeSelectAction.Select;
            }
            else
            {
                node.NavigateUrl = url + id;
                node.Target = target;
            }
            foreach (int childId in treeSet.GetChildIds(id))
                node.ChildNodes.Add(CreateTreeNode(treeSet, childId, url, target));
            return node;
        }

        /// <summary>
        /// Sends the stream to the browser as an attachment named fileName and ends the response.
        /// </summary>
        public static void DownLoadFile(HttpResponse response, MemoryStream stream, string fileName)
        {
            response.Clear();
            response.ContentType = "application/octet-stream";
            response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
            response.BinaryWrite(stream.ToArray());
            response.End();
        }

        /// <summary>
        /// scheme://host:port plus the application path, without a trailing slash.
        /// </summary>
        public static string GetAppBaseURL(HttpRequest request)
        {
            return request.Url.Scheme + "://" + request.Url.Host + ":" + request.Url.Port
                + request.ApplicationPath.TrimEnd('/');
        }

        /// <summary>
        /// The text of the TextBox a BoundField cell holds in edit mode; "" when there is none.
        /// </summary>
        public static string GetCellItemTextValue(TableCell cell)
        {
            foreach (Control control in cell.Controls)
            {
                TextBox textBox = control as TextBox;
                if (textBox != null)
                    return textBox.Text;
            }
            return "";
        }

        /// <summary>
        /// The text of the first TextBox among a template cell's controls, at any depth; "" when there is none.
        /// </summary>
        public static string GetCellItemTextBoxValue(TableCell cell)
        {
            TextBox textBox = FindTextBox(cell);
            return textBox == null ? "" : textBox.Text;
        }

        private static TextBox FindTextBox(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                TextBox textBox = control as TextBox;
                if (textBox == null)
                    textBox = FindTextBox(control);
                if (textBox != null)
                    return textBox;
            }
            return null;
        }
    }
}
