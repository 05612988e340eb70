/// <summary>
/// Holds an XmlNode through a getter and setter and answers whether it holds a given node.
/// </summary>
internal interface IXmlNodeHolder {
    System.Xml.XmlNode Node();
    void Node(System.Xml.XmlNode node);
    bool HasNode(System.Xml.XmlNode node);
}
