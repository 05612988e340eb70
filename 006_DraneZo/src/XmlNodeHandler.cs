/*
 * Forwards XML reading events into a ScopedValueReader. Each element start pushes a scope with its
 * attributes, plus the handler the reader finds under that name, if any. Each element end pops a
 * scope. Text goes to the reader and binary parts to its context. StartNode captures the reader's
 * current result.
 */
using System;
using System.Xml;

internal sealed class XmlNodeHandler : IByteWriter2, IXmlLoader, IDisposable
{
	private readonly ScopedValueReader reader;

	private Node5 current;

	public XmlNodeHandler(ScopedValueReader reader)
	{
		this.reader = reader;
	}

	public Node5 GetCurrent()
	{
		return current;
	}

	public void ClearCurrent()
	{
		current = null;
	}

	public void StartNode()
	{
		current = reader.GetResult();
	}

	public void ReadElement(XmlTextReader xmlReader)
	{
		string name = xmlReader.Name;
		HttpMessageHandler handler = reader.FindItemByName(name);
		NamedRegistry attributes = ReadAttributes(xmlReader);
		if (handler != null)
		{
			reader.PushScope(name, attributes, handler);
		}
		else
		{
			reader.PushScope(name, attributes);
		}
	}

	public void EndElement(XmlTextReader xmlReader)
	{
		reader.PopScope();
	}

	public void WriteText(string text)
	{
		reader.SetRawText(text);
	}

	public void WriteBinary(int id, byte[] data)
	{
		reader.GetContext().AddPartWithId(id, data);
	}

	private NamedRegistry ReadAttributes(XmlTextReader xmlReader)
	{
		NamedRegistry registry = new NamedRegistry();
		while (xmlReader.MoveToNextAttribute())
		{
			StringPair4 item = new StringPair4(xmlReader.LocalName, xmlReader.Value);
			registry.Register(item);
		}
		// Moves back from the last attribute to the element node, so that reading carries on from
		// the element.
		xmlReader.MoveToElement();
		return registry;
	}

	public void Dispose()
	{
		// Disposing this handler also disposes the wrapped reader.
		reader.Dispose();
	}
}
