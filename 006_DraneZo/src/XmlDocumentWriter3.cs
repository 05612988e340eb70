/*
 * Builds an in-memory XmlDocument from a sequence of parser-style callbacks and writes it to the
 * given stream when the document ends. OnStartDocument must come first, since it creates the
 * document and makes it the current node. An element start appends a child and descends into it,
 * and text, whitespace and entity callbacks append nodes under the current node. Validation
 * messages go to the console, not into the document.
 */
using System.IO;
using System.Xml;

internal sealed class XmlDocumentWriter3 : DefaultEventSink
{
private XmlDocument xmlDocument;
private XmlNode currentNode;
private readonly Stream toStream;

    public XmlDocumentWriter3(Stream toStream)
    {
        this.toStream = toStream;
    }

    public override void OnStartDocument()
    {
        xmlDocument = new XmlDocument();
        currentNode = xmlDocument;
    }

    public override void OnEndDocument()
    {
        xmlDocument.Save(toStream);
    }

    public override void OnElementStart(string namespaceUri, string localName, string qualifiedName, IStringTable attributes)
    {
        var num = default(int);
        var xmlElement = xmlDocument.CreateElement(qualifiedName, namespaceUri);
        // Each attribute is created with the element's namespace URI, because no separate
        // attribute namespace is passed in.
        for (num = 0; num < attributes.GetCount(); num++)
        {
            var attributeName = attributes.GetLabel(num);
            var value = attributes.GetTranslation(num);
            var xmlAttribute = xmlDocument.CreateAttribute(attributeName, namespaceUri);
            xmlAttribute.Value = value;
            xmlElement.SetAttributeNode(xmlAttribute);
        }

        currentNode.AppendChild(xmlElement);
        currentNode = xmlElement;
    }

    public override void OnProcessingInstruction(string namespaceUri, string localName, string qualifiedName)
    {
        // Moving back to the parent node closes the current element, so later content is appended
        // beside it rather than inside it.
        currentNode = currentNode.ParentNode;
    }

    public override void OnCharacters(char[] buffer, int start, int length)
    {
        var value = new string(buffer, start, length);
        var xmlText = xmlDocument.CreateTextNode(value);
        currentNode.AppendChild(xmlText);
    }

    public override void OnWhitespace(char[] buffer, int start, int length)
    {
        var value = new string(buffer, start, length);
        var xmlText = xmlDocument.CreateTextNode(value);
        currentNode.AppendChild(xmlText);
    }

    public override void OnEntityReference(string target, string data)
    {
        // Entity references are stored as processing-instruction nodes built from the target and
        // data arguments.
        var xmlProcessingInstruction = xmlDocument.CreateProcessingInstruction(target, data);
        currentNode.AppendChild(xmlProcessingInstruction);
    }

    public override void OnError(ValidationError3 error)
    {
        System.Console.Out.WriteLine(StringDecoder2.GetString(1579565764) + error.GetTitle() + StringDecoder2.GetString(1579565799) + error.GetHint());
    }

    public override void OnFatalError(ValidationError3 error)
    {
        System.Console.Out.WriteLine(StringDecoder2.GetString(1579565816) + error.GetHint());
    }

    public override void OnWarning(ValidationError3 error)
    {
        System.Console.Out.WriteLine(StringDecoder2.GetString(1579565697) + error.GetHint());
    }
}
