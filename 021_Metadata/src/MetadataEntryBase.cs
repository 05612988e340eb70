/*
 * Base for metadata entries carrying an id, flags, a name, raw bytes and a PropertyDefinition, all
 * set once by the constructor through private setters.
 */
using GalnoRas.Metadata.Common;

internal abstract class MetadataEntryBase
{
	protected MetadataEntryBase(int a, int b, string l, byte[] x, PropertyDefinition y)
	{
		this.SetId(a);
		this.SetFlags(b);
		this.SetName(l);
		this.SetData(x);
		this.SetDefinition(y);
	}

	public PropertyDefinition GetDefinition()
	{
		return this.definition;
	}

	private void SetDefinition(PropertyDefinition a)
	{
		this.definition = a;
	}

	public int GetId()
	{
		return this.id;
	}

	private void SetId(int a)
	{
		this.id = a;
	}

	public int GetFlags()
	{
		return this.flags;
	}

	private void SetFlags(int a)
	{
		this.flags = a;
	}

	public string GetName()
	{
		return this.name;
	}

	private void SetName(string a)
	{
		this.name = a;
	}

	/// <summary>
	/// This base class never assigns propertyValue, so the method returns null until a subclass
	/// fills the protected field.
	/// </summary>
	public PropertyValue GetValue()
	{
		return this.propertyValue;
	}

	internal byte[] GetData()
	{
		return this.data;
	}

	/// <summary>
	/// Data is the only value that can be replaced after construction, and only from inside the
	/// assembly.
	/// </summary>
	internal void SetData(byte[] a)
	{
		this.data = a;
	}

	protected PropertyValue propertyValue;

	private PropertyDefinition definition;

	private int id;

	private int flags;

	private string name;

	private byte[] data;
}
