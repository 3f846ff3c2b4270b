/*
 * Serializes objects to SOAP XML and reads them back against a fixed list of allowed types.
 * DeSerialize first checks that the root element is a SOAP envelope. It then walks the whole
 * document with an ExportedTypesBinder, which throws on any CLR type named there that is not on
 * its list. Only after that pass completes is the stream rewound and given to a SoapFormatter that
 * uses the same binder.
 */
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
        // The stream is returned positioned at its end, so a caller must set Position to 0 before
        // reading it.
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
        ExportedTypesBinder binder = new ExportedTypesBinder();
        binder.BindDocumentTypes(reader);
        // This rewinds to where reading began, because the checking pass has consumed the stream;
        // the stream therefore has to be seekable.
        stream.Position = start;
        SoapFormatter f = new SoapFormatter();
        f.Binder = binder;
        return f.Deserialize(stream);
    }

    /// <summary>
    /// 只解析导出文件中的类型, 文件不能让格式化器创建其他对象
    /// </summary>
    private sealed class ExportedTypesBinder : SerializationBinder
    {
        private const string ClrNamespace = "http://schemas.microsoft.com/clr/";

        private static readonly System.Type[] exportedTypes = { typeof(System.Collections.ArrayList),
            typeof(System.Data.DataSet), typeof(System.Version),
            typeof(BRATALOR.CMS.Model.CMS_FieldDefinition), typeof(BRATALOR.CMS.Model.CMS_FieldLookup) };

        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // An empty assembly name stands for mscorlib. Otherwise only the simple name is
            // compared, so a full name starting "System.Data," matches the DataSet entry whatever
            // version, culture or key follow.
            string assembly = assemblyName == "" ? "mscorlib" : new System.Reflection.AssemblyName(assemblyName).Name;
            foreach (System.Type type in exportedTypes)
            {
                if (type.FullName == typeName && type.Assembly.GetName().Name == assembly)
                    return type;
            }
            throw new SerializationException("not an exported type: " + typeName);
        }

        /// <summary>
        /// Mono's SoapFormatter asks the binder only for types outside mscorlib, so every type that the
        /// document names (element names, xsi:type, SOAP-ENC:arrayType) is bound here first.
        /// </summary>
        public void BindDocumentTypes(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;
                BindXmlType(reader.NamespaceURI, reader.LocalName);
                foreach (string qualifiedName in new string[] {
                    reader.GetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance"),
                    reader.GetAttribute("arrayType", "http://schemas.xmlsoap.org/soap/encoding/") })
                {
                    if (qualifiedName == null)
                        continue;
                    int colon = qualifiedName.IndexOf(':');
                    // This keeps the part after the prefix and before any '['; for an arrayType of
                    // "a1:Item[3]" it yields "Item", with prefix "a1".
                    string localName = qualifiedName.Substring(colon + 1).Split('[')[0];
                    // A name without a colon uses the default namespace, which is looked up with
                    // the empty prefix.
                    BindXmlType(reader.LookupNamespace(colon < 0 ? "" : qualifiedName.Substring(0, colon)), localName);
                }
            }
        }

        private void BindXmlType(string xmlNamespace, string localName)
        {
            // Names outside the CLR namespace, such as SOAP or XML Schema names, are skipped.
            if (xmlNamespace == null || !xmlNamespace.StartsWith(ClrNamespace))
                return;
            string typeNamespace, assemblyName;
            System.Runtime.Remoting.SoapServices.DecodeXmlNamespaceForClrTypeNamespace(xmlNamespace, out typeNamespace, out assemblyName);
            // DecodeName undoes the XML escaping of characters in the local name before the full
            // type name is checked against the list.
            BindToType(assemblyName ?? "", typeNamespace + "." + XmlConvert.DecodeName(localName));
        }
    }

}
