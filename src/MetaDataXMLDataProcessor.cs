/*
 * ConvertToXml ignores the DataSet it is given and returns a new, empty XmlDocument.
 */
using System.Data;
using System.Xml;

public class MetaDataXMLDataProcessor
{

    /// <summary>
    /// 将数据编程XML
    /// </summary>
    /// <param name="data">数据集</param>
    /// <returns>XML文档</returns>
    public static XmlDocument ConvertToXml(DataSet data)
    {
        XmlDocument doc = new XmlDocument();
        return doc;
    }
}
