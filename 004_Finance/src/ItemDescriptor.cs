/*
 * Plain holder for an owner PropertyBag, a label and an enabled flag, with its ItemBase kind code
 * fixed at 1.
 */
using System.Security.Cryptography;

internal sealed class ItemDescriptor : ItemBase
{
	private PropertyBag owner;

	private string label;

	/// <summary>
	/// False until SetEnabled is called.
	/// </summary>
	private bool enabled;

	public ItemDescriptor()
	{
	}

	public PropertyBag GetOwner()
	{
		return this.owner;
	}

	public void SetOwner(PropertyBag value)
	{
		this.owner = value;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}

	public bool IsEnabled()
	{
		return this.enabled;
	}

	public void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	public override byte GetKindCode()
	{
		return 1;
	}
}
