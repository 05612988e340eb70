using System;
using System.Collections;
using System.IO;

/// <summary>
/// Parses markup text or bytes into a ParsedDocument tree of StyledNode objects. LoadCore reads
/// tokens one by one and keeps a stack whose top is the current parent. Elements are appended to
/// that parent and pushed unless they are empty, certain end tokens pop it, and comments,
/// declarations and processing instructions become caption nodes. Attribute tables are filled from
/// the reader, and a style attribute is also split into key-value pairs by ParseKeyValues.
/// </summary>
internal sealed class DocumentFactory
{

    /// <summary>
    /// Splits text on four delimiters, then splits each entry on one more. Entries with fewer than
    /// two parts are skipped, any parts after the second are ignored, and a repeated key keeps its
    /// last value.
    /// </summary>
    public static void ParseKeyValues(Hashtable table, string text)
    {
        string key = string.Empty;
        string[] parts = (string[])null;
        string value = string.Empty;
        foreach (string entry in GeometryHelper.SplitTextByDelimiters(text, new string[] { StringTable.xjd(-301351693), StringTable.xjd(-301432539), StringTable.xjd(-301373166), StringTable.xjd(-301253294) }))
        {
            parts = GeometryHelper.SplitTextByDelimiters(entry, new string[] { StringTable.xjd(-301351153) });
            if (parts.Length >= 2)
            {
                key = parts[0].Trim();
                value = parts[1].Trim();
                if (table.ContainsKey(key))
                {
                    table.Remove(key);
                }
                table.Add(key, value);
            }
        }
    }

    public static ParsedDocument Load(string text, bool isPlainXml)
    {
		return LoadCore(text, isPlainXml, (byte[])null, false);
    }

    public static ParsedDocument Load(byte[] data)
    {
        return LoadCore(string.Empty, false, data, false);
    }

	public static ParsedDocument Load(byte[] data, bool throwOnError)
	{
		return LoadCore(string.Empty, false, data, throwOnError);
	}
    
    
	private static ParsedDocument LoadCore(string text, bool isPlainXml, byte[] data, bool throwOnError)
	{
		XmlTokenReader reader = null;
		if(data == null)
		{
			if(!isPlainXml)
			{
				// Non-plain text is rewritten, then cut from the first start marker to six
				// characters past the end marker's index. This runs outside the try block, so a
				// missing marker throws whatever throwOnError is.
				text = text.Replace(StringTable.xjd(-301288522), StringTable.xjd(-301943529));
				text = text.Substring(text.IndexOf(StringTable.xjd(-301943545)), text.IndexOf(StringTable.xjd(-301253663)) - text.IndexOf(StringTable.xjd(-301943545)) + 6);
			}
			reader = new XmlTokenReader(text, isPlainXml);
		}
		else
		{
			reader = new XmlTokenReader(new MemoryStream(data));
		}

		ParsedDocument document = new ParsedDocument();
		try
		{
			// The synthetic root becomes the viewport and the bottom of the parent stack.
			StyledNode root = new StyledNode(StringTable.xjd(-301273690), new System.Collections.Hashtable(), null);
			document.SetViewport(root);
			Stack stack = new Stack();
			stack.Push(root);
			while(reader.Read())
			{
				Hashtable attributes = new Hashtable();
				if(reader.HasAttributes())
				{
					string styleText = string.Empty;
					for(int index = 0; index < reader.attributeCount; index++)
					{
						reader.MoveToNextAttribute();
						if(reader.GetPrefix() == StringTable.xjd(-301943529))
						{
							attributes.Add(StringTable.xjd(-301288522), reader.ReadValueString());
						}
						else if (reader.GetPrefix() == StringTable.xjd(-301208447))
						{
							styleText = reader.ReadValueString();
							attributes.Add(reader.GetPrefix(), styleText);
						}
						else
						{
							attributes.Add(reader.GetPrefix(), reader.ReadValueString());
						}
					}
					if (!string.IsNullOrEmpty(styleText))
					{
						ParseKeyValues(attributes, styleText);
					}
					reader.ResetToRoot();
				}
				if((reader.GetNodeType() == NodeKind2.Comment) || (reader.GetNodeType() == NodeKind2.DeclarationNode) || (reader.GetNodeType() == NodeKind2.ProcessingInstruction))
				{
					StyledNode commentNode = new StyledNode(StringTable.xjd(-300945191), attributes, (StyledNode) stack.Peek(), ((StyledNode) stack.Peek()).GetChildren().Count);
					commentNode.SetCaption(reader.ReadValueString());
					// Caption nodes whose prefix matches one fixed string are built but not
					// attached.
					if(reader.GetPrefix() == null || !reader.GetPrefix().Equals(StringTable.xjd(-301400933)))
					{
						if(((StyledNode) stack.Peek()) != null)
						{
							((StyledNode) stack.Peek()).GetChildren().Add(((StyledNode) stack.Peek()).GetChildren().Count, commentNode);
						}
					}
				}
				if(reader.GetNodeType() == NodeKind2.Element)
				{
					StyledNode element = null;
					if(reader.GetPrefix() == StringTable.xjd(-301286114))
					{
						element = new PathShape(reader.GetQualifiedName(), reader.GetPrefix(), attributes, (StyledNode) stack.Peek());
					}
					else
					{
						element = new StyledNode(reader.GetQualifiedName(), reader.GetPrefix(), attributes, (StyledNode) stack.Peek(), ((StyledNode) stack.Peek()).GetChildren().Count);
					}
					// For this element name, an attribute whose value is one of two keywords has
					// its setting looked up. The scan stops there unless throwOnError is set and
					// the setting differs from the expected one, in which case loading fails. The
					// zoom counter rises once for each such element that passes.
					if(element.GetText().ToLower() == StringTable.xjd(-301400933))
					{
						foreach(object key in element.GetAttributes().Keys)
						{
							string attributeValue = (string) element.GetAttributes()[key];
							if((attributeValue == StringTable.xjd(-301380479)) || (attributeValue == StringTable.xjd(-301943428)))
							{
								string setting = element.GetAttributes()[attributeValue].ToString();
								if(!(setting != StringTable.xjd(-301285984) & throwOnError))
								{
									break;
								}
								throw new System.Exception(string.Format(StringTable.xjd(-301943444), attributeValue, setting));
							}
						}
						document.SetZoom(document.GetZoom() + 1);
					}
                    ((StyledNode)stack.Peek()).GetChildren().Add(((StyledNode)stack.Peek()).GetChildren().Count, element);
					if(!reader.IsEmptyElement())
					{
						stack.Push(element);
					}
				}
				if(reader.GetNodeType() == NodeKind2.EndElement)
				{
					// Only end tokens with a null prefix or a null name pop the stack; other end
					// tokens leave the current parent in place.
					if((reader.GetPrefix() == null) || (reader.GetQualifiedName() == null))
					{
						stack.Pop();
					}
				}
			}
		}
		catch(System.Exception)
		{
			// Without throwOnError any failure is swallowed and the partly built document is
			// returned.
			if(throwOnError)
			{
				throw;
			}
		}
		return document;
	}
}
