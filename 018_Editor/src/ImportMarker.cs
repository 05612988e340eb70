/// <summary>
/// Two-state attribute value built on one bool. Enabled and Disabled are its only named instances,
/// default(ImportMarker) equals Disabled, and IsDefault is true for that disabled state. Both
/// serializers write the name behind GetTagName's resolver id, with the text that GetMarkerText
/// picks for the flag.
/// </summary>
internal struct ImportMarker : ICssProperty, IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<ImportMarker>
{
	[System.Runtime.CompilerServices.SpecialName]
	public string GetTagName()
	{
		return StringResolver.GetString(-1069183767);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetMarkerText()
	{
		if (!enabled)
		{
			return StringResolver.GetString(-1069183752);
		}
		return StringResolver.GetString(-1069110262);
	}

	public bool IsDefault
	{
		get
		{
			return !enabled;
		}
	}

	public string Serialize(ISerializationOptions options)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069183767), GetMarkerText(), options);
	}

	public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
	{
		MarkupWriter.WriteAttribute(StringResolver.GetString(-1069183767), GetMarkerText(), options, writer);
	}

	public bool Equals(ImportMarker other)
	{
		return enabled == other.enabled;
	}

	bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		return Equals((object)other);
	}

	/// <summary>
	/// Returns false when ValueValidator2.IsNull reports the argument as null, and for anything
	/// that is not an ImportMarker, including other IOptionalValue types reached through the
	/// interface Equals.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (ValueValidator2.IsNull(obj))
		{
			return false;
		}
		return obj is ImportMarker && Equals((ImportMarker)obj);
	}

	public override int GetHashCode()
	{
		return enabled.GetHashCode();
	}

	public static bool operator ==(ImportMarker left, ImportMarker right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(ImportMarker left, ImportMarker right)
	{
		return !left.Equals(right);
	}

	private ImportMarker(bool enabled)
	{
		this.enabled = enabled;
	}

	public const string Name = "-aw-import";

	internal static readonly ImportMarker Disabled = new ImportMarker(false);

	internal static readonly ImportMarker Enabled = new ImportMarker(true);

	private readonly bool enabled;
}
