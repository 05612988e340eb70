/// <summary>
/// Represents an attribute that holds a raw byte value.
/// </summary>
internal sealed class AttributeBlob : Attribute3
{
	/// <summary>Stored raw bytes of the attribute.</summary>
	internal byte[] blob;

	/// <summary>
	/// Initializes a new instance with the given name and bytes.
	/// </summary>
	/// <param name="format">The value format passed to the base attribute.</param>
	/// <param name="key">The name of the attribute stored.</param>
	/// <param name="blob">The raw bytes to store.</param>
	public AttributeBlob(SampleFormat format, Aspose.Pcl.Creader.Attr.AttrName key, byte[] blob) : base(format)
	{
		gfnd = key;
		// The array is stored as given, not copied, so later changes by the caller show through
		// GetBlob.
		this.blob = blob;
	}

	/// <summary>
	/// Returns the stored attribute bytes.
	/// </summary>
	/// <returns>Byte array containing the attribute data.</returns>
	public byte[] GetBlob()
	{
		// Returns the same array instance, so changing it alters the attribute.
		return blob;
	}

	/// <summary>
	/// Replaces the stored attribute bytes.
	/// </summary>
	/// <param name="blob">New byte array containing the attribute value.</param>
	public void SetBlob(byte[] blob)
	{
		this.blob = blob;
	}
}
