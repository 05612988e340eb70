/// <summary>
/// The constructor passes a table string to the base. WriteTo emits the base parts around the
/// writer's paired begin and end calls, then writes three named values from this object and the
/// table.
/// </summary>
internal sealed class ElementWriter:IBlock{public ElementWriter(DocumentContext5 context,IBlock parent,DataTarget target):base(context,parent,target){bpjx(StringTable5.Lookup(-845087266));}public override void WriteTo(AttributeWriter writer){bpjl(writer);writer.dvyu(this);writer.fjjm();bpjn(writer);writer.fjjo(StringTable5.Lookup(-845089502),bpjt().gqpn());bpkg(writer);writer.fjjo(StringTable5.Lookup(-845089540),bpjw());writer.fjjo(StringTable5.Lookup(-845089562),StringTable5.Lookup(-845081484));writer.fjjn();writer.dvyv();}}
