/*
 * Binds one named attribute of an SVG owner to a typed value, converting between attribute text
 * and TValue with the type's TypeConverter under Resources2.Culture. Reads flow GetTypedValue to
 * GetAttributeValue to Parse, and writes store value.ToString() through SetAttributeValue. The
 * constructor subscribes the binding to the owner's QualifiedName notifications, which run the
 * OnAttributeChanged hook when a notification's NamespaceUri() equals the attribute name, and
 * Dispose releases that subscription.
 */
using System;
using System.ComponentModel;

internal class AttributeBinding<TOwner, TValue> : System.IDisposable, IValueObserver<QualifiedName> where TOwner : SvgElement
{
	private TOwner owner;
	private string attributeName;

	private string defaultValue;
	private System.IDisposable subscription;

	protected AttributeBinding(TOwner owner, string attributeName, string defaultValue)
	{
		this.owner=owner;
		this.attributeName=attributeName;
		this.defaultValue=defaultValue;
		// The subscription is taken during construction, so the binding gets notifications from
		// the moment it exists until Dispose runs.
		subscription=owner.Subscribe(this);
	}

	internal virtual string GetAttributeName()
	{
		return attributeName;
	}

	internal virtual string GetAttributeValue()
	{
		// The cast throws InvalidCastException when the owner is not an Element6.
		Element6 element=(Element6)owner;
		return element.GetAttribute(GetAttributeName());
	}

	internal virtual void SetAttributeValue(string value)
	{
		Element6 element=(Element6)owner;
		element.SetAttribute(GetAttributeName(), value);
	}

	internal virtual TValue GetTypedValue()
	{
		string input=GetAttributeValue();
		return Parse(input, defaultValue);
	}

	internal virtual void SetTypedValue22222222222222222222222222222222222222(TValue value)
	{
		SetAttributeValue(value.ToString());
	}

	internal TOwner GetOwner()
	{
		return owner;
	}

	protected string GetDefaultValue()
	{
		return defaultValue;
	}

	/// <summary>
	/// Null or empty input, or input the converter rejects, falls back to converting the default
	/// string; a failure while converting the default is not caught and propagates.
	/// </summary>
	private static TValue Parse(string value, string fallback)
	{
		TypeConverter converter= TypeDescriptor.GetConverter(typeof(TValue));
		try
		{
			if(!string.IsNullOrEmpty(value))
			{
				return (TValue) converter.ConvertFromString(null, Resources2.Culture, value);
			}
		}
		catch
		{
		}
		return (TValue) converter.ConvertFromString(null, Resources2.Culture, fallback);
	}

	protected virtual void OnAttributeChanged()
	{
	}

	public void OnNext(QualifiedName name)
	{
		string namespaceUri=name.NamespaceUri();
		if(namespaceUri.Equals(attributeName))
		{
			OnAttributeChanged();
		}
	}

	public void OnError(Exception error)
	{
		throw error;
	}

	public void OnCompleted()
	{
	}

	public void Dispose()
	{
		Dispose5(true);
System.GC.SuppressFinalize(this);
	}

	protected virtual void Dispose5(bool
	disposing)
	{
		// Clearing the field after disposing makes a second Dispose call do nothing.
		if(disposing &&
		subscription != null)
		{
			subscription.Dispose();
			subscription = null;
		}
	}
}
