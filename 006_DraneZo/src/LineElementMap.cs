/// <summary>
/// Exposes the four coordinate nodes X1, Y1, X2 and Y2 of a tgt line to script as read-only
/// properties, under a StringTable name and namespace, each converted from DomNode2 through
/// ValueConverter.
/// </summary>
internal sealed class LineElementMap: BindingBase<tgt>
{
	public override string LocalName
	{
		get
		{
			return StringTable.xmn(-74619327);
		}
	}

	public override string NamespaceUri
	{
		get
		{
			return StringTable.xmn(-74619404);
		}
	}

	protected override void DefineMappings(BindingContext<tgt>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74619302), ValueKind.ReadOnly, delegate(tgt line)
										{
											DomNode2 x1 = line.X1;
											// Each getter returns null for an absent node, and
											// null is passed in the setter position, so the
											// coordinates cannot be assigned through this binding.
											if (x1 == null)
											return null;
											return  ValueConverter.cill(x1, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74619309), ValueKind.ReadOnly, delegate(tgt line)
										{
											DomNode2 y1 = line.Y1;
											if (y1 == null)
											return null;
											return  ValueConverter.cill(y1, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74890032), ValueKind.ReadOnly, delegate(tgt line)
										{
											DomNode2 x2 = line.X2;
											if (x2 == null)
											return null;
											return  ValueConverter.cill(x2, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74619320), ValueKind.ReadOnly, delegate(tgt line)
										{
											DomNode2 y2 = line.Y2;
											if (y2 == null)
											return null;
											return  ValueConverter.cill(y2, bybm()).cilj();
										}, null);
	}
}
