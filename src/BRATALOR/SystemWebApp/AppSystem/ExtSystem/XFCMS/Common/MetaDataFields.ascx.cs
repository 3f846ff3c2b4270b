/// <summary>
/// Lists the CMS_MetaData columns that a field definition can map to.
/// </summary>
public partial class System_Common_MetaDataFields : System.Web.UI.UserControl
{
}
