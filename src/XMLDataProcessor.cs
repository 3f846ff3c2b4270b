using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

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
        // Mono's SoapFormatter never returns on a document that is not a SOAP envelope.
        long start = stream.Position;
        XmlReader reader = XmlReader.Create(stream);
        reader.MoveToContent();
        if (reader.LocalName != "Envelope" || reader.NamespaceURI != "http://schemas.xmlsoap.org/soap/envelope/")
            throw new SerializationException("not a SOAP envelope");
        stream.Position = start;
        SoapFormatter f = new SoapFormatter();
        return f.Deserialize(stream);
    }

}
