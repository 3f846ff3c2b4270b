using System;
using System.Collections;

namespace BRATALOR.CMS.Model
{
    /// <summary>
    /// A choice of a list field, or a node of a tree lookup: one row of CMS_FieldLookup.
    /// </summary>
    [Serializable]
    public class CMS_FieldLookup
    {
        private int fieldLookupID;
        private int fieldDefinitionID;
        private int parentID;
        private int lookupOrder;
        private string lookupText;
        private string lookupValue;
        private IList childNotes;

        public int FieldLookupID
        {
            get { return fieldLookupID; }
            set { fieldLookupID = value; }
        }

        public int FieldDefinitionID
        {
            get { return fieldDefinitionID; }
            set { fieldDefinitionID = value; }
        }

        /// <summary>
        /// The parent lookup; 0 for a top-level one.
        /// </summary>
        public int ParentID
        {
            get { return parentID; }
            set { parentID = value; }
        }

        public int LookupOrder
        {
            get { return lookupOrder; }
            set { lookupOrder = value; }
        }

        public string LookupText
        {
            get { return lookupText; }
            set { lookupText = value; }
        }

        public string LookupValue
        {
            get { return lookupValue; }
            set { lookupValue = value; }
        }

        /// <summary>
        /// Child lookups; the DAO leaves it null (the tree is kept through ParentID).
        /// </summary>
        public IList ChildNotes
        {
            get { return childNotes; }
            set { childNotes = value; }
        }
    }
}
