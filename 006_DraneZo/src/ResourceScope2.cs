/// <summary>
/// Wraps a resource dictionary and stores named entries in it.
/// </summary>
internal sealed class ResourceScope2
{
	/// <summary>
	/// Document object.
	/// </summary>
	private readonly TaggedPdfBuilder builder;

	/// <summary>
	/// The dictionary.
	/// </summary>
	private IStreamObject resource;

	/// <summary>
	/// The resources.
	/// </summary>
	private IChannelState resources;

	/// <summary>
	/// The annotation.
	/// </summary>
	private readonly INamedValue fallback;

	internal ResourceScope2(TaggedPdfBuilder owner, INamedValue annotation, IStreamObject dictionary)
	{
		builder = owner;
		fallback = annotation;
		resource = dictionary;
		// Which branch runs decides whether resources is set; the numeric branch leaves it null.
		if (dictionary is IChannelState)
		{
			resources = dictionary.GetWav();
			resource = resources;
		}
		else if (dictionary is INamedValueMap)
		{
			resources = PdfObjectFactory.CreateDictionaryWithParent(builder.GetCatalog(), builder.GetCatalog().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, dictionary.__na9da9eac0c02df734c1add76());
			resource = resources;
		}
		else if (dictionary == null)
		{
			INamedValueMap stream = new DictionaryNode(builder.GetCatalog());
			resources = PdfObjectFactory.CreateDictionaryWithParent(builder.GetCatalog(), builder.GetCatalog().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, stream);
			resource = resources;
		}
		else if (dictionary is INumericValue)
		{
			resources = null;
			resource = dictionary.GetSm();
		}
		// The fallback is registered under a fixed name whenever a dictionary exists, which
		// includes one newly created for a null input.
		if (resources != null)
		{
			resources.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1580725613), fallback);
		}
	}

	/// <summary>
	/// Gets document object.
	/// </summary>
	internal TaggedPdfBuilder Owner()
	{
		return builder;
	}

	/// <summary>
	/// Gets the dictionary.
	/// </summary>
	internal IStreamObject Resource()
	{
		return resource;
	}

	/// <summary>
	/// Sets the dictionary.
	/// </summary>
	internal void Resource(IStreamObject value)
	{
		resource = value;
	}

	/// <summary>
	/// Gets the resources.
	/// </summary>
	internal IChannelState Dictionary()
	{
		return resources;
	}

	/// <summary>
	/// Gets the appearance.
	/// </summary>
	internal INamedValueMap Store()
	{
		// Null here makes every Find and Set method throw, since they call Store without checking.
		if (resources == null)
		{
			return null;
		}
		return resources.__na9da9eac0c02df734c1add76();
	}

	/// <summary>
	/// Gets an annotation.
	/// </summary>
	internal INamedValue Fallback()
	{
		return fallback;
	}

	/// <summary>
	/// Gets a resource.
	/// </summary>
	/// <param name="name">Resource name.</param>
	internal IChannelState FindResource(string name)
	{
		IChannelState found = null;
		// A missing name gives null rather than throwing.
		if (Store().ContainsKey(name))
		{
			found = Store()[name].GetWav();
		}
		return found;
	}

	/// <summary>
	/// Sets a resource.
	/// </summary>
	/// <param name="name">Resource name.</param>
	/// <param name="value">The resource.</param>
	internal void SetResource(string name, IChannelState value)
	{
		// Calls AddChild on the store, so the behaviour for an existing name is whatever AddChild
		// does.
		Store().AddChild(name, value);
	}

	/// <summary>
	/// Gets a form.
	/// </summary>
	/// <param name="name">Form name.</param>
	internal INamedValue FindValue(string name)
	{
		INamedValue form = null;
		if (Store().ContainsKey(name))
		{
			form = Store()[name].GetYuv();
		}
		return form;
	}

	/// <summary>
	/// Sets a form.
	/// </summary>
	/// <param name="name">Form name.</param>
	/// <param name="form">Form data.</param>
	internal void SetValue(string name, INamedValue form)
	{
		Store().AddChild(name, form);
	}

	/// <summary>
	/// Gets a text.
	/// </summary>
	/// <param name="name">Text name.</param>
	internal string FindString(string name)
	{
		string text = null;
		if (Store().ContainsKey(name))
		{
			text = ExpressionHelper.ToStringOrDefault(Store()[name], null);
		}
		return text;
	}

	/// <summary>
	/// Sets a text.
	/// </summary>
	/// <param name="name">Text name.</param>
	/// <param name="text">Text data.</param>
	internal void SetString(string name, string text)
	{
		// The text is wrapped as a text string object owned by the catalog.
		Store().AddChild(name, new EncodedText2(builder.GetCatalog(), text, ImageFormat2.TextString));
	}
}
