namespace BRATALOR.CMS.Model
{
    /// <summary>
    /// A step of the item process: one row of CMS_ProcessNode.
    /// </summary>
    public class ProcessNodeModel
    {
        private string nodeCode;
        private string nodeName;
        private int orderNumber;

        public string NodeCode
        {
            get { return nodeCode; }
            set { nodeCode = value; }
        }

        public string NodeName
        {
            get { return nodeName; }
            set { nodeName = value; }
        }

        /// <summary>
        /// OrderNumber + 2 is the opUserName/opDate pair the node writes.
        /// </summary>
        public int OrderNumber
        {
            get { return orderNumber; }
            set { orderNumber = value; }
        }
    }
}
