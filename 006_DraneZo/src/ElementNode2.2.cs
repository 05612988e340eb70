/// <summary>
/// Node whose constructor sets a fixed name. WriteContent writes shared header and child output,
/// then four name-value pairs between dfxy and dfxz: three taken from this node and one fixed.
/// </summary>
internal sealed class ElementNode2 : ccn
{
	public ElementNode2(bbn owner, ccn parent, brt context)
		: base(owner, parent, context)
	{
		axxi(StringDecoder.cnxq(-1297909941));
	}

	public override void WriteContent(seb writer)
	{
		axwy(writer);
		writer.eyef(this);
		writer.dfxy();
		axxa(writer);
		writer.dfya(StringDecoder.cnxq(-1297909926), axxd().evhq());
		writer.dfya(StringDecoder.cnxq(-1297919028), axxe().evhq());
		writer.dfya(StringDecoder.cnxq(-1297919386), axxh());
		writer.dfya(StringDecoder.cnxq(-1297919352), StringDecoder.cnxq(-1297909984));
		writer.dfxz();
		writer.eyeg();
	}
}
