/*
 * CreateDefaultValue returns NextItem(); ConvertItem maps an item to whatever the IObjectStore in
 * gdir returns from GetCopy.
 */
#nullable disable
#pragma warning disable

internal sealed class DelegatingValueProvider : ItemSequence5<object>
{
	public object CreateDefaultValue()
	{
		return NextItem();
	}

	protected override object ConvertItem(object a)
	{
		IObjectStore store = this.gdir;
		return store.GetCopy(a);
	}
}
