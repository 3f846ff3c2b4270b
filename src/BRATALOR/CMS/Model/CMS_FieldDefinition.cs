using System;
using System.Collections;

namespace BRATALOR.CMS.Model
{
    /// <summary>
    /// A custom field of a channel: one row of CMS_FieldDefinition, with its lookups.
    /// Plain fields behind the properties, so SoapFormatter writes readable names.
    /// </summary>
    [Serializable]
    public class CMS_FieldDefinition
    {
        private int fieldDefinitionID;
        private int channelID;
        private int fieldSize;
        private int fieldHSize;
        private int fieldOrder;
        private string fieldDisplayName;
        private string fieldDbColumnName;
        private string fieldDisplayTypeCode;
        private string subTypeCode;
        private string isSearchable;
        private string isSortable;
        private string isShown;
        private string isGenerated;
        private string refData;
        private IList fieldLookups;

        public int FieldDefinitionID
        {
            get { return fieldDefinitionID; }
            set { fieldDefinitionID = value; }
        }

        public int ChannelID
        {
            get { return channelID; }
            set { channelID = value; }
        }

        /// <summary>
        /// Width of the control (text box columns).
        /// </summary>
        public int FieldSize
        {
            get { return fieldSize; }
            set { fieldSize = value; }
        }

        /// <summary>
        /// Height of the control (rows).
        /// </summary>
        public int FieldHSize
        {
            get { return fieldHSize; }
            set { fieldHSize = value; }
        }

        public int FieldOrder
        {
            get { return fieldOrder; }
            set { fieldOrder = value; }
        }

        public string FieldDisplayName
        {
            get { return fieldDisplayName; }
            set { fieldDisplayName = value; }
        }

        /// <summary>
        /// The CMS_MetaData column the field maps to.
        /// </summary>
        public string FieldDbColumnName
        {
            get { return fieldDbColumnName; }
            set { fieldDbColumnName = value; }
        }

        /// <summary>
        /// TEXTBOX, HTMLBOX, DROPDOWN, LISTBOX, OPTIONBOX, TREELOOKUP, DOCUMENT or IMAGE.
        /// </summary>
        public string FieldDisplayTypeCode
        {
            get { return fieldDisplayTypeCode; }
            set { fieldDisplayTypeCode = value; }
        }

        /// <summary>
        /// SL/ML for text and list boxes, RB/CB for option boxes, "N/A" otherwise.
        /// </summary>
        public string SubTypeCode
        {
            get { return subTypeCode; }
            set { subTypeCode = value; }
        }

        /// <summary>"Y" or "N".</summary>
        public string IsSearchable
        {
            get { return isSearchable; }
            set { isSearchable = value; }
        }

        /// <summary>"Y" or "N".</summary>
        public string IsSortable
        {
            get { return isSortable; }
            set { isSortable = value; }
        }

        /// <summary>"Y" or "N".</summary>
        public string IsShown
        {
            get { return isShown; }
            set { isShown = value; }
        }

        /// <summary>"Y" or "N": the field goes into the Word export.</summary>
        public string IsGenerated
        {
            get { return isGenerated; }
            set { isGenerated = value; }
        }

        /// <summary>
        /// The referenced channel of a DOCUMENT field; may be null.
        /// </summary>
        public string RefData
        {
            get { return refData; }
            set { refData = value; }
        }

        /// <summary>
        /// The field's CMS_FieldLookup rows (an ArrayList).
        /// </summary>
        public IList FieldLookups
        {
            get { return fieldLookups; }
            set { fieldLookups = value; }
        }
    }
}
