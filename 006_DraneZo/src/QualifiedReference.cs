/*
 * Splits a dotted qualified name into namespace and simple name at construction. It also carries a
 * Tag2 scope, a culture and an optional property dictionary, which the nested Builder2 can
 * assemble. FullName rejoins the parts with a decoded separator.
 */
using System;

internal sealed class QualifiedReference : ValueHolder19
{
	private string namespaceName;

	private string name;

	private Tag2 scope;

	private System.Globalization.CultureInfo culture;

	private System.Collections.Generic.Dictionary<string, object> properties;

	public QualifiedReference(object owner, string qualifiedName, Tag2 scope, System.Globalization.CultureInfo culture, System.Collections.Generic.Dictionary<string, object> properties)
		: base(owner)
	{
		// Splits at the last dot, so qualifiedName must be non-null. With no dot, or a trailing
		// dot as in "A.B.", the whole string becomes the name and the namespace stays null.
		// Otherwise the text before the dot goes through StringSlicer.Slice to become the
		// namespace, and the text after it becomes the name, such as "C" from "A.B.C".
		int num = qualifiedName.LastIndexOf('.');
		if (num < 0 || num == qualifiedName.Length - 1)
		{
			name = qualifiedName;
		}
		else
		{
			namespaceName = StringSlicer.Slice(qualifiedName, 0, num);
			name = qualifiedName.Substring(num + 1);
		}
		SetScope(scope);
		this.culture = culture;
		this.properties = properties;
	}

	public string FullName()
	{
		// A null namespace means no split happened, so the name alone is the full name.
		if (namespaceName == null)
		{
			return name;
		}
		return namespaceName + StringDecoder2.GetString(1580704052) + name;
	}

	public string Namespace()
	{
		return namespaceName;
	}

	public string Name()
	{
		return name;
	}

	public Tag2 GetScope()
	{
		return scope;
	}

	public void SetScope(Tag2 id)
	{
		scope = id;
	}

	public System.Globalization.CultureInfo GetCulture()
	{
		return culture;
	}

	public object GetProperty(string key)
	{
		if (properties == null)
		{
			return null;
		}
		// When a dictionary is present, the indexer throws KeyNotFoundException for an absent key;
		// only a missing dictionary yields null.
		return properties[key];
	}

	public System.Collections.Generic.Dictionary<string, object> GetProperties()
	{
		return properties;
	}

	public static QualifiedReference.Builder2 CreateBuilder()
	{
		return new QualifiedReference.Builder2();
	}

	internal sealed class Builder2
	{
		private System.Collections.Generic.Dictionary<string, object> properties;

		public QualifiedReference.Builder2 Add(string key, object value)
		{
			// The dictionary is created on the first Add, so Build returns null if Add was never
			// called, and a duplicate key makes Add throw ArgumentException.
			if (properties == null)
			{
				properties = new System.Collections.Generic.Dictionary<string, object>();
			}
			properties.Add(key, value);
			return this;
		}

		public System.Collections.Generic.Dictionary<string, object> Build()
		{
			return properties;
		}
	}
}
