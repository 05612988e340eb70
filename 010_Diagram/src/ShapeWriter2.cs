/*
 * Writes one shape entry to a StringTableWriter: its row, a fixed set of attributes, its bounds,
 * and the index keys of its props writer and page writer. The props writer's own output follows
 * the entry. The IAttributeWriter path ignores the attribute dictionary and delegates to Write.
 */
using System.Drawing;

internal sealed class ShapeWriter2 : SectionNode, IAttributeWriter
{
	internal ShapeWriter2(BlockContext context, RectangleF bounds, PageContentWriter pageWriter) : base(context)
	{
		this.bounds = bounds;
		this.propsWriter = new dp(context);
		this.pageWriter = pageWriter;
	}

	internal dp GetPropsWriter()
	{
		return this.propsWriter;
	}

	void IAttributeWriter.WriteAttributes(StringTableWriter writer, System.Collections.IDictionary attributes)
	{
		this.Write(writer);
	}

	public override void Write(StringTableWriter writer)
	{
		// The entry is opened with the row and closed by WriteEnd. Only after that is the props
		// writer's own content emitted, while its index key is recorded inside this entry.
		writer.mos(this.GetRow());
		writer.AddEntry(this);
		writer.mow();
		writer.mov("Aspose.HTMLDefinitionList", "Aspose.HTours");
		writer.mov("0ps78o24nusvj2z3wm3", "NaN");
		writer.mov("3e50nblwymu2fm6qg5y4", "tgevzvOscn3FFtesJI8JNiatyHoTE4RKrNoHFCjcRzQhucZa");
		writer.mov("3qf5aanzrktx1dyu5kar", "bfkKyaUtI4sOeP5H2oB21ARQhUB1HAxdXeiGx6fauW4OnqdN");
		writer.mos("2162aj2b2dwuu6htzpxj", 132);
		writer.mos("2583b9i69vsxo69r40ut", this.bounds);
		writer.mov("3ucvduqiiamgepn2s3dh", this.propsWriter.GetIndexKey());
		writer.mov("2abOAB86oqErPbgjWN2pwGL", this.pageWriter.GetIndexKey());
		writer.mot("3kx3xutnxa3vey3b7ty39zrw", "NaNNaNNaN");
		writer.mox();
		writer.WriteEnd();
		this.propsWriter.Write(writer);
	}

	private readonly RectangleF bounds = RectangleF.Empty;

	private readonly dp propsWriter;

	private readonly PageContentWriter pageWriter;
}
