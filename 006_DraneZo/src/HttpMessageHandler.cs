/*
 * Template for turning Node5 messages into session output and back. Subclasses supply the type
 * name, a CanHandle test, their own payload writing and node creation. Apply writes the name, an
 * optional node name, the subclass payload and then the resources. BuildMessage reverses this,
 * reading the node name and the resource dictionary under the same keys.
 */
#nullable enable

internal abstract class HttpMessageHandler
{
	public abstract bool CanHandle(Node5 node);

	protected abstract void ConfigureResponse(Node5 node, StreamHandler handler);

	protected abstract Node5? CreateMessage(ScopedValueReader reader);

	protected abstract string Name();

	public void Apply(Node5 node, StreamHandler handler)
	{
		HeaderCollection session = handler.GetSession();
		// The type name is opened before any property, so the subclass payload and resources are
		// written inside that named section.
		session.BeginName(Name());
		if (!string.IsNullOrEmpty(node.GetName()))
		{
			handler.GetSession().WriteProperty(StringDecoder2.GetString(1580722801), node.GetName());
		}
		ConfigureResponse(node, handler);
		handler.GetSession().WriteItems(node.GetResources());
	}

	public bool MatchesName(string name)
	{
		return name.Equals(Name());
	}

	public Node5? BuildMessage(ScopedValueReader reader)
	{
		Node5? message = CreateMessage(reader);
		// A null from CreateMessage is returned as is, skipping the name and resource copying.
		if (message != null)
		{
			string? text;
			if (reader.TryGetText(StringDecoder2.GetString(1580722801), out text))
			{
				if (!string.IsNullOrEmpty(text))
				{
					message.SetName(text);
				}
			}
			System.Collections.Generic.Dictionary<string, string>? values;
			if (reader.TryGetDictionary(StringDecoder2.GetString(1580887552), out values))
			{
				foreach (System.Collections.Generic.KeyValuePair<string, string> entry in values)
				{
					message.GetResources().eqvu(entry.Key, entry.Value);
				}
			}
		}
		return message;
	}
}
