/*
 * Holds a list of paragraph items and a kind value, and turns them into descriptor arrays. The
 * kind defaults to NullValue. Its Description attributes give each value's text form.
 */
using System.Collections.Generic;
using System.ComponentModel;

internal sealed class ValueSelector : IResources
{
	public ItemDescriptor4[] BuildLinkEntries()
	{
		ParagraphWriter paragraph = default(ParagraphWriter);
		List<ItemDescriptor4> list = new List<ItemDescriptor4>();
		// Each item gets a descriptor with the same label and is passed as IResources. An empty
		// list yields an empty array.
		List<ParagraphWriter>.Enumerator enumerator = this.GetItems().GetEnumerator();
		while (enumerator.MoveNext())
		{
			paragraph = enumerator.Current;
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716535), (IResources)paragraph));
		}
		return list.ToArray();
	}

	/// <summary>
	/// Does nothing; the container and catalog are ignored.
	/// </summary>
	internal void ApplyContext(RtfContainer container, StyleCatalog2 catalog)
	{
	}

	public ItemDescriptor2[] BuildEntries()
	{
		// Always returns exactly one entry, which describes the current kind.
		return new ItemDescriptor2[]
		{
			ItemDescriptor2.CreateDescribed<ValueSelector.WTypeValue>(StringDecoder2.GetString(1580698809), this.GetKind())
		};
	}

	public List<ParagraphWriter> GetItems()
	{
		return this.items;
	}

	public void SetItems(List<ParagraphWriter> newItems)
	{
		this.items = newItems;
	}

	public ValueSelector.WTypeValue GetKind()
	{
		return this.kind;
	}

	public void SetKind(ValueSelector.WTypeValue newKind)
	{
		this.kind = newKind;
	}

	private List<ParagraphWriter> items = new List<ParagraphWriter>();

	private ValueSelector.WTypeValue kind = ValueSelector.WTypeValue.NullValue;

	internal enum WTypeValue
	{
		[Description("even")]
		Even,
		[Description("odd")]
		Odd,
		[Description("first")]
		First,
		[Description("null value")]
		NullValue
	}
}
