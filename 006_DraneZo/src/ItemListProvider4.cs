/*
 * Rule that gathers elements matching any of its configured tags and returns each qualifying one,
 * wrapped, as an EncodingSource in the rule's category.
 */
using System.Collections.Generic;
using System.Linq;
internal sealed class ItemListProvider4 : ProviderBase3, IHtmlRule
{
    public ItemListProvider4() : base(StringDecoder2.GetString(1580442561), StringDecoder2.GetString(1580442586)) {
		this.SetCategory(StringDecoder2.GetString(1580442621));
		this.SetTags(new string[]
		{
			StringDecoder2.GetString(1580442198),
			StringDecoder2.GetString(1580442218)
		});
    }
	internal override IList<EncodingSource> GetChildren(Document8 fined) {
		List<EncodingSource> list = new List<EncodingSource>();
		// The tags are joined with a separator into one selector string, so a single query covers
		// all of them.
		IEnumerable<Node4> enumerable = fined.QuerySelectorAll(string.Join(StringDecoder2.GetString(1580704150), this.GetTags()));
		using (IEnumerator<DomElement> enumerator = (from obj in enumerable
		select obj as DomElement).GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				DomElement mtext = enumerator.Current;
				// An element counts only if it has at least one descendant with the given tag
				// name, carries one attribute and lacks another.
				if (mtext.GetElementsByTagName(StringDecoder2.GetString(1580442238)).Any<Element6>() && mtext.HasAttribute(StringDecoder2.GetString(1580442125)) && !mtext.HasAttribute(StringDecoder2.GetString(1580442114)))
				{
					list.Add(new EncodingSource(this, this.GetCategory(), new ContentWrapper2(mtext)));
				}
			}
		}
		return list;
	}
}
