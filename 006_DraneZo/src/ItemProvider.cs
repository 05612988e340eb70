using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Looks up elements in a model by this rule's tag string and treats each one as a FormControl. An
/// element is reported when either of two attributes on it, or on any of its options, contains a
/// marker string. Each match is wrapped as an EncodingSource carrying this rule's description.
/// </summary>
sealed class ItemProvider : ProviderBase3, IRule
{
	public ItemProvider() : base(StringDecoder2.GetString(1580444003), StringDecoder2.GetString(1580444021)) { SetTitle(StringDecoder2.GetString(1580443906)); SetTags(new[]{StringDecoder2.GetString(1580487058)}); }
	internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 model)
	{
		System.Collections.Generic.List<EncodingSource> r = new System.Collections.Generic.List<EncodingSource>();
		HtmlCollection elements = model.epvq(StringDecoder2.GetString(1580487058));
		var l = from i in (IEnumerable<Element6>)elements select i as FormControl;
		foreach(FormControl x in l)
		{
			ContentWrapper2 wrapper = new ContentWrapper2(x);
			// The checks short-circuit, so once the element or an option matches, the later checks
			// are skipped.
			bool noKnownValue = false;
			if(x.GetAttribute(StringDecoder2.GetString(1580490061)) != null)
			{
				noKnownValue = x.GetAttribute(StringDecoder2.GetString(1580490061)).Contains(StringDecoder2.GetString(1580443997));
			}
			if (x.GetAttribute(StringDecoder2.GetString(1580443986)) != null && !noKnownValue)
			{
				noKnownValue = x.GetAttribute(StringDecoder2.GetString(1580443986)).Contains(StringDecoder2.GetString(1580443997));
			}
			// Options are examined only when the element has them. An option counts if either
			// attribute holds the marker, and the first attribute is tested across all options
			// before the second.
			if (x.Options != null && !noKnownValue)
			{
				noKnownValue = ((IEnumerable<Element6>)x.Options).Where(o => o.HasAttribute(StringDecoder2.GetString(1580490061))).Any(o => o.GetAttribute(StringDecoder2.GetString(1580490061)).Contains(StringDecoder2.GetString(1580443997)));
				if(((IEnumerable<Element6>)x.Options).Where(o => o.HasAttribute(StringDecoder2.GetString(1580443986))).Where(o => o.GetAttribute(StringDecoder2.GetString(1580443986)).Contains(StringDecoder2.GetString(1580443997))).Any() && !noKnownValue)
				{
					noKnownValue = true;
				}
			}
			if(noKnownValue)
			{
				r.Add(new EncodingSource(this, GetDescription(), wrapper));
			}
		}
		return r;
	}
}
