/*
 * Models a communication result as XML, with four string fields, each serialized as a child
 * element named after its field.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// With no name given, the root element takes the class name, CommResult.
    /// </summary>
    [XmlRoot]
    public class CommResult
    {
        #region 结果节点
        [XmlElement]
        public string ErrorCategory;//错误分类
        [XmlElement]
        public string ConnectionLevel;//错误级别
        [XmlElement]
        public string ErrorCode;//错误值
        [XmlElement]
        public string Diagnostics;//诊断
        #endregion
    }
}
