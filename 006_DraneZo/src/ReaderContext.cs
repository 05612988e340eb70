/*
 * Bundles the inputs a reader needs: the model, an image handler, the parts, and custom and
 * metadata properties. The constructor rejects any null argument, so every getter returns non-null
 * afterwards. Setters are private and run only from the constructor. GetSingle picks the one part
 * of a requested type.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

internal sealed class ReaderContext
{
	private IDispatcher<IVisitorHost> root;
	
	private IHandler2 options;
	
	private ValueTypeHandler settings;
	
	private IEnumerable<IConverterContext> items;
	
	private readonly IEnumerable<IDispatcher<ComponentContext>> parts;
	
	public ReaderContext(IDispatcher<IVisitorHost> model, IHandler2 image, IEnumerable<IDispatcher<ComponentContext>> parts, IEnumerable<IConverterContext> customDocumentProperties, ValueTypeHandler metadataProperties)
	{
		// Arguments are checked in parameter order. The first null one throws
		// ArgumentNullException, and the later ones go unchecked.
		if (model != null)
		{
			SetRoot(model);
		}
		else
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579432290));
		}
		if (image != null)
		{
			SetOptions(image);
		}
		else
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579432311));
		}
		if (parts != null)
		{
			// The enumerables are stored as given, not copied.
			this.parts = parts;
		}
		else
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579432200));
		}
		if (customDocumentProperties != null)
		{
			SetItems(customDocumentProperties);
		}
		else
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579432221));
		}
		if (metadataProperties != null)
		{
			SetSettings(metadataProperties);
		}
		else
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579432214));
		}
	}
	
	internal IDispatcher<IVisitorHost> GetRoot()
	{
		return root;
	}
	
	private void SetRoot(IDispatcher<IVisitorHost> value)
	{
		root = value;
	}
	
	internal IHandler2 GetOptions()
	{
		return options;
	}
	
	private void SetOptions(IHandler2 value)
	{
		options = value;
	}
	
	internal ValueTypeHandler GetSettings()
	{
		return settings;
	}
	
	private void SetSettings(ValueTypeHandler value)
	{
		settings = value;
	}
	
	internal IEnumerable<IConverterContext> GetItems()
	{
		return items;
	}
	
	private void SetItems(IEnumerable<IConverterContext> value)
	{
		items = value;
	}
	
	/// <summary>
	/// OfType filters by runtime type. Single throws InvalidOperationException when zero or several
	/// parts match. parts is enumerated again on every call.
	/// </summary>
	public T GetSingle<T>() where T : IDispatcher<ComponentContext>
	{
		return parts.OfType<T>().Single();
	}
}
