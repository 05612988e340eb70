/*
 * Reads XML with XmlTextReader and replays it as a sequence of ITextEmitter callbacks, reporting
 * the reader's line and column before each node. Namespace declarations on an element go to the
 * emitter as mappings and stay on a stack until that element ends, when each is handed back in
 * reverse order. SetWriter must be called before any Dispatch overload. On failure the error goes
 * to the listener set through SetErrorSink, or the exception propagates if none was set.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

internal sealed class XmlEventDispatcher
{
    private ITextEmitter textEmitter;

    private IListener errorListener;

    public void SetErrorSink(IListener listener)
    {
        errorListener = listener;
    }

    public void SetWriter(ITextEmitter emitter)
    {
        textEmitter = emitter;
    }

    public void Dispatch(string path)
    {
        var xmlTextReader = new XmlTextReader(path);
        // A null resolver keeps the reader from fetching external DTDs or entities, and the DTD is
        // skipped, so only predefined and character entities are expanded.
        xmlTextReader.XmlResolver = null;
        xmlTextReader.DtdProcessing = DtdProcessing.Ignore;
        xmlTextReader.EntityHandling = EntityHandling.ExpandEntities;
        xmlTextReader.Normalization = true;
        try
        {
            this.Dispatch(xmlTextReader);
        }
        finally
        {
            xmlTextReader.Close();
        }
    }

    public void Dispatch(Stream stream)
    {
        // Unlike the path overload, this one does not close the reader, leaving the stream for the
        // caller to close.
        var xmlTextReader = new XmlTextReader(stream);
        xmlTextReader.XmlResolver = null;
        xmlTextReader.DtdProcessing = DtdProcessing.Ignore;
        xmlTextReader.EntityHandling = EntityHandling.ExpandEntities;
        xmlTextReader.Normalization = true;
        this.Dispatch(xmlTextReader);
    }

    public void Dispatch(XmlTextReader reader)
    {
        var textElementAndContent = default(string);
        var exclusionCheck = new ValidationError3();
        var stack = new Stack<string>();
        // One OriginHolder is reused for every node and updated with the current line and position
        // before SetLocation.
        var position = new OriginHolder();
        try
        {
            // The string is atomized in the reader's name table. Attributes whose namespace URI
            // equals it are treated as namespace declarations rather than as ordinary attributes.
            var namespaceUri = reader.NameTable.Add(StringDecoder2.GetString(1580375926));
            textEmitter.OnStartDocument();
            while (reader.Read())
            {
                position.SetOriginX(reader.LineNumber);
                position.SetOriginY(reader.LinePosition);
                textEmitter.SetLocation(position);
                // Node types with no case, such as comments, declarations and significant
                // whitespace, produce no callback.
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // A null sentinel marks where this element's declared prefixes begin, so
                        // the end tag pops only its own.
                        stack.Push(default(string));
                        var records = new RecordTable();
                        while (reader.MoveToNextAttribute())
                        {
                            if (reader.NamespaceURI.Equals(namespaceUri.ToString()))
                            {
                                var prefix = string.Empty;
                                // A prefixed declaration maps its local name; any other
                                // declaration maps the empty prefix.
                                if (reader.Prefix == StringDecoder2.GetString(1580712287))
                                {
                                    prefix = reader.LocalName;
                                }

                                stack.Push(prefix);
                                textEmitter.OnNamespaceMapping(prefix, reader.Value);
                            }
                            else
                            {
                                var propertyValues = new PropertyValues();
                                propertyValues.Value1 = reader.Name;
                                propertyValues.Value2 = reader.NamespaceURI;
                                propertyValues.Value4 = reader.LocalName;
                                propertyValues.Value3 = reader.Value;
                                records.Records.Add(propertyValues);
                            }
                        }

                        // Moves the reader back from the last attribute to the element, so the
                        // names that follow describe the element itself.
                        reader.MoveToElement();
                        textEmitter.OnElementStart(reader.NamespaceURI, reader.LocalName, reader.Name,
                            records.Trim());
                        // An empty element produces no separate end node, so its end handling runs
                        // right away.
                        if (reader.IsEmptyElement)
                        {
                            goto case XmlNodeType.EndElement;
                        }

                        break;
                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    {
                        var chars = reader.Value.ToCharArray();
                        if (chars.Length != 0)
                        {
                            textEmitter.OnCharacters(chars, 0, chars.Length);
                        }

                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            goto case XmlNodeType.Element;
                        }

                        if (reader.NodeType != XmlNodeType.EndElement)
                        {
                            break;
                        }

                        goto case XmlNodeType.EndElement;
                    }
                    case XmlNodeType.Attribute:
                    case XmlNodeType.EntityReference:
                        break;
                    // Entity nodes pass their name to OnCData, and processing instructions pass
                    // their target and data to OnEntityReference.
                    case XmlNodeType.Entity:
                        textEmitter.OnCData(reader.Name);
                        break;
                    case XmlNodeType.ProcessingInstruction:
                        textEmitter.OnEntityReference(reader.Name, reader.Value);
                        break;
                    case XmlNodeType.Whitespace:
                    {
                        var chars2 = reader.Value.ToCharArray();
                        if (chars2.Length == 0)
                        {
                            break;
                        }

                        textEmitter.OnWhitespace(chars2, 0, chars2.Length);
                        break;
                    }
                    case XmlNodeType.EndElement:
                        textEmitter.OnProcessingInstruction(reader.NamespaceURI, reader.LocalName, reader.Name);
                        // For example, an element declaring prefix x and then the default pushes
                        // null, "x" and "". Its end pops "" and then "x", calling OnComment for
                        // each, and stops at null.
                        textElementAndContent = stack.Pop();
                        while (textElementAndContent != null)
                        {
                            textEmitter.OnComment(textElementAndContent);
                            textElementAndContent = stack.Pop();
                        }

                        break;
                }
            }

            textEmitter.OnEndDocument();
        }
        catch (Exception ex)
        {
            // The error record takes the current line number as its title, an empty detail, and
            // the base exception text as its hint.
            exclusionCheck.SetTitle(reader.LineNumber.ToString());
            exclusionCheck.SetDetail(string.Empty);
            exclusionCheck.SetHint(ex.GetBaseException().ToString());
            // When a listener is set, the error is swallowed after it is reported, and
            // OnEndDocument is not called.
            if (errorListener != null)
            {
                errorListener.ReportError(exclusionCheck);
            }
            else
            {
                throw;
            }
        }
    }
}
