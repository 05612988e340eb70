/*
 * Exposes a style rule object to script: DefineProperties registers a read-only rule type, a
 * read/write CSS text, and read-only parent sheet and parent rule. The text setter converts the
 * incoming value to a string. The parent getters wrap a DomNode2 with the current context, or
 * return null when the parent is absent or not a DomNode2.
 */
using System;

internal sealed class ItemProviderBinding : BindingBase<ItemProvider>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTypeName()
	{
		return StringTable.Get(-74799231);
	}

	/// <summary>
	/// The rule-type entry reuses the same name key as the input element binding's type property.
	/// </summary>
	protected override void DefineProperties(BindingContext<ItemProvider>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.Get(-74876735), ValueKind.Read, new Func<ItemProvider, BindingValue>(this.GetRuleType), null);
		builder.AddProperty(StringTable.Get(-74799560), ValueKind.ReadWrite, new Func<ItemProvider, BindingValue>(this.GetCssText), new Action<ItemProvider, BindingValue>(this.SetCssText));
		builder.AddProperty(StringTable.Get(-74799574), ValueKind.Read, new Func<ItemProvider, BindingValue>(this.GetParentSheet), null);
		builder.AddProperty(StringTable.Get(-74799523), ValueKind.Read, new Func<ItemProvider, BindingValue>(this.GetParentRule), null);
	}

	private BindingValue GetRuleType(ItemProvider provider)
	{
		return this.CreateValue(provider.Type);
	}

	private BindingValue GetCssText(ItemProvider provider)
	{
		return this.CreateValue(provider.CSSText);
	}

	private void SetCssText(ItemProvider provider, BindingValue value)
	{
		// A null value converts to a null string and is assigned as such.
		provider.CSSText = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetParentSheet(ItemProvider provider)
	{
		DomNode2 node = (object)provider.GetParentStyleSheet() as DomNode2;
		if (node != null)
		{
			return ValueConverter.Create(node, GetContext()).ToBindingValue();
		}
		return null;
	}

	private BindingValue GetParentRule(ItemProvider provider)
	{
		DomNode2 node = (object)provider.ParentRule as DomNode2;
		if (node != null)
		{
			return ValueConverter.Create(node, GetContext()).ToBindingValue();
		}
		return null;
	}
}
