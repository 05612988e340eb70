/// <summary>
/// For each paragraph from shape.auhj(), attaches it to the builder context and then appends Word
/// paragraph sprms for the shape's left, top and width. It also appends fixed one-byte settings and
/// calls dumf after all the sprms are added.
/// </summary>
internal sealed class ShapePropertyWriter
{
	public void WriteShapeProperties(FloatingShape shape, BuilderContext context)
	{
		foreach (EmptyParagraph item in shape.auhj())
		{
			item.Attach(context);
			Paragraphs2 paragraphs = context.gtyi().eaqi().asxz();
			// Each converted coordinate is cast to short, so it has to fit in a 16-bit sprm
			// operand.
			paragraphs.duma().Add(Sprm.Create(SprmCode.sprmPDxaAbs, (short)UnitConverter2.cgcc(shape.auhk().Left)));
			paragraphs.duma().Add(Sprm.Create(SprmCode.sprmPDyaAbs, (short)UnitConverter2.cgcc(shape.auhk().Top)));
			paragraphs.duma().Add(Sprm.Create(SprmCode.sprmPDxaWidth, (short)UnitConverter2.cgcc(shape.auhk().Width)));
			paragraphs.duma().Add(Sprm.Create(SprmCode.sprmPPc, new byte[1] { 240 }));
			paragraphs.duma().Add(Sprm.Create(SprmCode.sprmPFWidowControl, new byte[1]));
			paragraphs.duma().Add(Sprm.Create(SprmCode.sprmPFAutoSpaceDE, new byte[1]));
			paragraphs.duma().Add(Sprm.Create(SprmCode.sprmPFAutoSpaceDN, new byte[1]));
			paragraphs.duma().Add(Sprm.Create(SprmCode.sprmPFAdjustRight, new byte[1]));
			paragraphs.dumf();
		}
	}
}
