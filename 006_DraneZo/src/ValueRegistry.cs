/// <summary>
/// Stores objects by key and looks them up with fallback to a parent. The lookup returns the local
/// entry when the key is present, even if the stored value is null; otherwise it asks the parent
/// provider's page bag. It returns null for a null key, or when there is no parent or no page.
/// Store ignores null keys and replaces existing values.
/// </summary>
internal class ValueRegistry : IPropertyBag3
{
	
	private IPageProvider parent;
	
	private System.Collections.Generic.Dictionary<object, object> values = new System.Collections.Generic.Dictionary<object, object>();
	
	public ValueRegistry()
	{
	}

    public object __nade7c629b3a50b968ddf0daa(object key)
    {
        if (key == null)
        {
            return null;
        }
        object result = null;
        if (this.values.ContainsKey(key))
        {
            result = this.values[key];
        }
        else if (this.GetParent() != null)
        {
            IPropertyBag3 parentBag = this.GetParent().GetPage();
            if (parentBag != null)
            {
                return parentBag.__nade7c629b3a50b968ddf0daa(key);
            }
        }
        return result;
    }

    public void Store(object key, object value)
	{
		if (key == null)
		{
			return;
		}
		values[key] = value;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public IPageProvider GetParent()
	{
		return parent;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public void SetParent(IPageProvider value)
	{
		parent = value;
	}
}
