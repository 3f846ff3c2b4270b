using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// A field control of an item form or search: renders its Title, then its input. The input is
    /// created in the constructor, so Items and Value work before the control is on the page.
    /// </summary>
    public abstract class CCBase : WebControl, INamingContainer
    {
        private WebControl input;
        private string title;
        private int fieldSize;
        private int fieldHSize;
        private int fieldDefinitionID;
        private string columnName;
        private string refData;

        /// <param name="input">the input control (a TextBox or a ListControl), given a fixed ID here</param>
        protected CCBase(WebControl input)
        {
            this.input = input;
            input.ID = input is ListControl ? "lst" : "txt";
            Controls.Add(input);
        }

        /// <summary>
        /// The input control.
        /// </summary>
        protected WebControl Input
        {
            get { return input; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Disables the input as well.
        /// </summary>
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                input.Enabled = value;
            }
        }

        /// <summary>
        /// Width: the columns of a text box, in em for a list.
        /// </summary>
        public int FieldSize
        {
            get { return fieldSize; }
            set
            {
                fieldSize = value;
                if (value <= 0)
                    return;
                if (input is TextBox)
                    ((TextBox)input).Columns = value;
                else
                    input.Width = new Unit(value, UnitType.Em);
            }
        }

        /// <summary>
        /// Height: the rows of a multi-line text box or a list box.
        /// </summary>
        public int FieldHSize
        {
            get { return fieldHSize; }
            set
            {
                fieldHSize = value;
                if (value <= 0)
                    return;
                if (input is TextBox && ((TextBox)input).TextMode == TextBoxMode.MultiLine)
                    ((TextBox)input).Rows = value;
                else if (input is ListBox)
                    ((ListBox)input).Rows = value;
            }
        }

        public int FieldDefinitionID
        {
            get { return fieldDefinitionID; }
            set { fieldDefinitionID = value; }
        }

        /// <summary>
        /// The CMS_MetaData column of the field.
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public string RefData
        {
            get { return refData; }
            set { refData = value; }
        }

        /// <summary>
        /// The items of a list input; null for a text input.
        /// </summary>
        public ListItemCollection Items
        {
            get { return input is ListControl ? ((ListControl)input).Items : null; }
        }

        /// <summary>
        /// The text, or the selected values joined with ','; "" when empty, never null. Setting
        /// selects every item whose value is among the ','-separated values.
        /// </summary>
        public string Value
        {
            get
            {
                if (input is TextBox)
                    return ((TextBox)input).Text ?? "";
                List<string> values = new List<string>();
                foreach (ListItem item in Items)
                {
                    if (item.Selected)
                        values.Add(item.Value);
                }
                return string.Join(",", values.ToArray());
            }
            set
            {
                string text = value ?? "";
                if (input is TextBox)
                {
                    ((TextBox)input).Text = text;
                    return;
                }
                ListControl list = (ListControl)input;
                bool multiple = list is CheckBoxList
                    || (list is ListBox && ((ListBox)list).SelectionMode == ListSelectionMode.Multiple);
                List<string> values = new List<string>(multiple ? text.Split(',') : new string[] { text });
                list.ClearSelection();
                foreach (ListItem item in list.Items)
                {
                    if (values.Contains(item.Value))
                    {
                        item.Selected = true;
                        if (!multiple)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// True for free text, searched with LIKE; false for lists.
        /// </summary>
        public bool IsBlur
        {
            get { return input is TextBox; }
        }

        /// <summary>
        /// The title, then the input. The input is rendered unindented: Mono writes the indentation
        /// after a text area's opening line break, and a browser would post it back as text.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<span class=\"ccTitle\" style=\"display:inline-block;width:10em;vertical-align:top\">");
            writer.Write(HttpUtility.HtmlEncode(title));
            writer.Write("</span>");
            int indent = writer.Indent;
            writer.Indent = 0;
            RenderChildren(writer);
            writer.Indent = indent;
        }
    }
}
