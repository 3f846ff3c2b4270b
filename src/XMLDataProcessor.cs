using System.Runtime.Serialization.Formatters.Soap;
using System.IO;

/// <summary>
/// XML数据处理基类
/// </summary>
public abstract class XMLDataProcessor
{
    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="data">数据集</param>
    /// <returns>XML流</returns>
    public static MemoryStream Serialize(object data)
    {
        SoapFormatter f = new SoapFormatter();
        MemoryStream s = new MemoryStream();
        f.Serialize(s, data);
        return s;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="stream">XML流</param>
    /// <returns>数据集</returns>
    public static object DeSerialize(Stream stream)
    {
        SoapFormatter f = new SoapFormatter();
        return f.Deserialize(stream);
    }

}
