/*
 * Resolve sets eisd in up to three steps: it starts from the constructor's default, switches to
 * the application path when StringMatcher.dqdk accepts the marker against that path wrapped in one
 * delimiter, and switches to a FontLookup result when the path equals one fixed string. Apply does
 * nothing.
 */
using System;

internal sealed class FontNameResolver : NamedObjectBase
{
	string marker = StringTable.bcuv(515943653);

	public FontNameResolver(string applicationPath, DocumentInfo2 documentInfo)
	{
		eisc = applicationPath;
		eisa = documentInfo;
		eisb = StringTable.bcuv(516014735);
		eisf = false;
		eish = false;
	}

	public override void Resolve()
	{
		eisd = this.eisb;
		if (StringMatcher.dqdk(this.marker, StringTable.bcuv(516005746) + this.eisc + StringTable.bcuv(516005746), true))
		{
			eisd = this.eisc;
		}
		// This test runs after the marker test, so its result overrides the earlier one.
		if (this.eisc.Equals(StringTable.bcuv(516014740)))
		{
			eisd = FontLookup.daxi(this.eisa.dmyh, StringTable.bcuv(515943284));
		}
	}

	public override void Apply(DocumentInfo2 documentInfo)
	{
	}
}
