/*
 * Reads an XML stream in two passes over the same data. The first pass collects base64 text from
 * elements keyed by an integer id attribute and hands each decoded block to the content handler,
 * but only when the handler also implements IByteWriter2. The second pass walks the whole document
 * and turns elements, text, whitespace and end tags into calls on the content handler. Both passes
 * set XmlResolver to null, and both report an exception's message to the error listener, when one
 * is set, before rethrowing. ReadDocument calls the content handler directly, so it must be set
 * before loading.
 */
using System;
using System.IO;
using System.Xml;

internal sealed class XmlDocumentLoader
{
    private IXmlLoader contentHandler;
    private ILinkSetter errorListener;
    public void SetErrorListener(ILinkSetter listener)
    {
        errorListener = listener;
    }
    public void SetContentHandler(IXmlLoader handler)
    {
        contentHandler = handler;
    }
    public void LoadFromStream(Stream stream)
    {
        // Saves the position and seeks back to it after the first pass, so the stream has to
        // support seeking and both passes start at the same point.
        long position = stream.Position;
        ReadBinaryData(new XmlTextReader(stream) { XmlResolver = null });
        stream.Position = position;
        ReadDocument(new XmlTextReader(stream) { XmlResolver = null });
    }
    private void ReadBinaryData(XmlReader reader)
    {
        byte[] data = null;
        var id = -1;
        // Without a byte-writing handler there is nothing to store, so the binary pass is skipped
        // entirely.
        var writer = (contentHandler is IByteWriter2) ? (contentHandler as IByteWriter2) : null;
        if (writer == null)
        {
            return;
        }
        try
        {
            while (reader.Read())
            {
                string name;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        name = reader.Name;
                        // On this element the reader moves one node forward and then skips
                        // siblings until one has the second name; if none is found the pass ends.
                        if (name == StringDecoder2.GetString(1581164605))
                        {
                            if (reader.Read() && !reader.ReadToNextSibling(StringDecoder2.GetString(1580206073)))
                            {
                                return;
                            }
                        }
                        else if (name == StringDecoder2.GetString(1581223298))
                        {
                            // A parsable id attribute starts a new block and clears earlier data;
                            // a missing or non-numeric one sets id to -1, so the block is ignored.
                            if (reader.MoveToAttribute(StringDecoder2.GetString(1580722801)) && int.TryParse(reader.Value, out id))
                            {
                                data = null;
                            }
                            else
                            {
                                id = -1;
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        name = reader.Name;
                        // Closing this element ends the binary pass.
                        if (name == StringDecoder2.GetString(1580206073))
                        {
                            return;
                        }
                        if (name == StringDecoder2.GetString(1581223298))
                        {
                            // A block is written only when both a valid id and some text were
                            // seen.
                            if (id != -1 && data != null)
                            {
                                writer.WriteBinary(id, data);
                            }
                        }
                        break;
                    case XmlNodeType.Text:
                        // Every text node is decoded as base64, and the last one before the
                        // closing tag wins; bad base64 throws into the catch below.
                        data = Convert.FromBase64String(reader.Value);
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            if (errorListener != null)
            {
                errorListener.SetTarget(ex.Message);
            }
            throw;
        }
    }
    public void ReadDocument(XmlTextReader reader)
    {
        var repeat = false;
        XmlNodeType nodeType;
        string name;
        try
        {
            while (reader.Read())
            {
                nodeType = reader.NodeType;
                // The inner loop lets one reader position be handled more than once, so a node
                // reached by Skip, or a synthetic end tag, is processed without another Read.
                do
                {
                    repeat = false;
                    switch (nodeType)
                    {
                        case XmlNodeType.Element:
                            name = reader.Name;
                            if (name == StringDecoder2.GetString(1581164605))
                            {
                                contentHandler.ClearCurrent();
                            }
                            else
                            {
                                contentHandler.ReadElement(reader);
                            }
                            // Empty elements have no end tag of their own, so an EndElement is
                            // dispatched for them right away to keep handler calls paired.
                            if (reader.IsEmptyElement)
                            {
                                nodeType = XmlNodeType.EndElement;
                                repeat = true;
                            }
                            else if (name == StringDecoder2.GetString(1580206073))
                            {
                                // The element whose end closes the binary pass is skipped whole
                                // here. The node the reader lands on is processed in this same
                                // iteration, because the outer Read would otherwise step past it.
                                reader.Skip();
                                nodeType = reader.NodeType;
                                repeat = true;
                            }
                            break;
                        case XmlNodeType.Text:
                            contentHandler.WriteText(reader.Value);
                            if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.EndElement)
                            {
                                nodeType = reader.NodeType;
                                repeat = true;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            name = reader.Name;
                            // This element's end maps to StartNode, pairing with the ClearCurrent
                            // call made at its start.
                            if (name == StringDecoder2.GetString(1581164605))
                            {
                                contentHandler.StartNode();
                            }
                            else
                            {
                                contentHandler.EndElement(reader);
                            }
                            break;
                        // Whitespace is passed on as text, so indentation also reaches the
                        // handler.
                        case XmlNodeType.Whitespace:
                            contentHandler.WriteText(reader.Value);
                            break;
                    }
                }
                while (repeat);
            }
        }
        catch (Exception ex)
        {
            if (errorListener != null)
            {
                errorListener.SetTarget(ex.Message);
            }
            throw;
        }
    }
}
