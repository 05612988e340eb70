/// <summary>
/// Builds a path renderer from a container's geometry through Platform2, feeds it the matrix, and
/// moves to the matrix's E/F offsets. When the context is an IElementBuilder, each bounds item is
/// then forwarded to the builder according to its runtime type. Apply hands over the geometry
/// itself, while ApplyDirect hands over the result of Clone() cast to CloneableCollection.
/// </summary>
internal sealed class EffectApplier : EmitterBase
{
	internal override void Apply(AffineMatrix6 matrix, ShapeContainer container, ApplyContext context)
	{
		IPathRenderer2 shapeGenerator = Platform2.fkkd().fkki().__n563a87312bb1295ba2d94cd9(container.GetGeometry());
		EmitShapes(shapeGenerator, matrix, context);
	}

	internal override void ApplyDirect(AffineMatrix6 matrix, ShapeContainer container, ApplyContext context)
	{
		IPathRenderer2 shapeGenerator = Platform2.fkkd().fkki().__n563a87312bb1295ba2d94cd9(container.GetGeometry().Clone() as CloneableCollection);
		EmitShapes(shapeGenerator, matrix, context);
	}

	private void EmitShapes(IPathRenderer2 shapeGenerator, AffineMatrix6 matrix, ApplyContext context)
	{
		shapeGenerator.AddSegment(matrix);
		shapeGenerator.MoveTo(matrix.GetE(), matrix.GetF());
		IElementBuilder builder = context as IElementBuilder;
		if (builder != null)
		{
			foreach (ICloneableVector item in shapeGenerator.GetBounds().GetItems())
			{
				object fragment = item;
				Point2D3 section;
				Point2D2 row;
				Transform2D cell;
				// Items that match none of the four types are skipped. A plain Point2D only
				// triggers the builder's parameterless call.
				if ((section = fragment as Point2D3) != null)
				{
					builder.AddSection(section);
				}
				else if ((row = fragment as Point2D2) != null)
				{
					builder.AddRow(row);
				}
				else if ((cell = fragment as Transform2D) != null)
				{
					builder.AddCell(cell);
				}
				else if (fragment is Point2D)
				{
					builder.__n503909506a0734acbabc1e86();
				}
			}
		}
	}
}
