/*
 * Defines an animated boolean that clones itself with a new value and function. It also defines a
 * style applier that converts each entry of an item list and applies the result to the list, and a
 * four-part lookup key with value equality and a matching hash.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using DraneZo;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedBoolean")]
[Scope(ElementKind.All)]
internal sealed partial class BoolPredicate : AnimatedValue<bool>
{
	/// <summary>
	/// Produces a new instance with the given value and function and leaves the current instance as
	/// it is.
	/// </summary>
	internal override object CloneWith(bool value, Func<bool, bool> function)
	{
		return new BoolPredicate(value, function);
	}

	public override string ToString()
	{
		return SerializerRegistry.Serialize(this);
	}
}

internal sealed class ChildrenVisitor : StyleApplier3
{
	private readonly IConverter converter;

	public ChildrenVisitor(ScriptWriter context, IConverter liveAttributes)
		: base(context)
	{
		converter = liveAttributes;
	}

	/// <summary>
	/// The context must be an ItemListener; any other ParseResult makes the cast throw
	/// InvalidCastException. Each entry is converted, but the converted object is applied to the
	/// whole context, not to the entry.
	/// </summary>
	public override void Apply(ParseResult context)
	{
		ValidationHelpers.ThrowIfNull(context, StringDecoder2.GetString(1580711787));
		ItemListener attrMap = (ItemListener)(object)context;
		for (int i = 0; i < attrMap.GetCount(); i++)
		{
			ParseResult attrInfo = attrMap[i];
			converter.Convert(attrInfo).Apply(context);
		}
	}

	public override void ApplyTo(ParseResult context)
	{
		// Applying to a single entry is not supported, so this always throws.
		throw new InvalidOperationException(StringDecoder2.GetString(1580711909));
	}
}

internal sealed class LookupKey : IEquatable<LookupKey>
{
	private string name;

	private NamedSet? version;

	private string category;

	private string tag;

	/// <summary>
	/// The parameters are stored in order into name, version, category and tag.
	/// </summary>
	public LookupKey(string namespaceUri, NamedSet? prefix, string localName, string name)
	{
		SetName(namespaceUri);
		SetVersion(prefix);
		SetCategory(localName);
		SetTag(name);
	}

	internal string GetName()
	{
		return name;
	}

	private void SetName(string value)
	{
		name = value;
	}

	internal NamedSet? GetVersion()
	{
		return version;
	}

	private void SetVersion(NamedSet? value)
	{
		version = value;
	}

	internal string GetCategory()
	{
		return category;
	}

	private void SetCategory(string value)
	{
		category = value;
	}

	internal string GetTag()
	{
		return tag;
	}

	private void SetTag(string value)
	{
		tag = value;
	}

	/// <summary>
	/// Two keys are equal when all four parts match. Strings compare by value, and a null version
	/// equals only another null version.
	/// </summary>
	public bool Equals(LookupKey other)
	{
		if (other == null)
		{
			return false;
		}
		if ((object)this == other)
		{
			return true;
		}
		return GetName() == other.GetName() && Nullable.Equals(GetVersion(), other.GetVersion()) && GetCategory() == other.GetCategory() && GetTag() == other.GetTag();
	}

	public override bool Equals(object obj)
	{
		LookupKey other = obj as LookupKey;
		// Checks reference identity first, then falls back to the typed comparison.
		if ((object)this != obj)
		{
			if (other != null)
			{
				return Equals(other);
			}
			return false;
		}
		return true;
	}

	public override int GetHashCode()
	{
		// Combines the parts with the 397 multiplier. A null string counts as 0, and a null
		// version's GetHashCode also gives 0, so equal keys hash alike.
		int hash = ((GetName() != null) ? GetName().GetHashCode() : 0) * 397;
		hash = (hash ^ GetVersion().GetHashCode()) * 397;
		hash = (hash ^ ((GetCategory() != null) ? GetCategory().GetHashCode() : 0)) * 397;
		return hash ^ ((GetTag() != null) ? GetTag().GetHashCode() : 0);
	}
}
