/*
 * Turns a display-type code, which is FieldDisplayTypeCode with an optional "_" and SubTypeCode,
 * into a new field control. Each call returns a new control.
 */
using System;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// Creates the field control for a display type code.
    /// </summary>
    public class CCFactory
    {
        /// <summary>
        /// The control for FieldDisplayTypeCode[_SubTypeCode], e.g. "TEXTBOX_SL" or "DROPDOWN".
        /// </summary>
        public static CCBase CreateControl(string code)
        {
            // Matching is exact and case-sensitive, so "textbox_sl", or "TEXTBOX" without its
            // sub-type, falls to the default.
            switch (code)
            {
                case "TEXTBOX_SL":
                    return new CCTextBox(false);
                case "TEXTBOX_ML":
                // An HTML field is edited as plain multi-line text.
                case "HTMLBOX":
                    return new CCTextBox(true);
                case "DROPDOWN":
                // A tree lookup is shown as a flat drop-down.
                case "TREELOOKUP":
                    return new CCDropDownList();
                case "LISTBOX_SL":
                    return new CCListBox(false);
                case "LISTBOX_ML":
                    return new CCListBox(true);
                case "OPTIONBOX_RB":
                    return new CCRadioButtonList();
                case "OPTIONBOX_CB":
                    return new CCCheckBoxList();
                case "DOCUMENT":
                    return new CCDocument();
                case "IMAGE":
                    return new CCImage();
                default:
                    // A null code also lands here, because no case matches it.
                    throw new ArgumentException("Unknown display type code: " + code, "code");
            }
        }
    }
}
