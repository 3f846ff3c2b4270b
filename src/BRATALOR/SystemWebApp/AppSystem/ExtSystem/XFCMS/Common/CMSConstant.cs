/*
 * Holds shared constants for the CMS pages: the module code that pages assign to moduleCode, the
 * grid page size, and two database column names.
 */
using System.Web;

/// <summary>
/// 功能：常量
/// 版本：3.0
/// 创建日期：2006-11-1
/// </summary>
/// 
namespace BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common
{
    public class CMSConstant
    {
        public const string CMS_MODULE_CODE = "XFCMS";

        public const int PAGE_SIZE = 10; 

    //  database table field
        public const string OPERATION_USER = "opUserName";
        public const string OPERATION_DATE = "opDate";
     
    }
     
}
