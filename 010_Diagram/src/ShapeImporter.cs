/*
 * Imports shapes into a ShapeCollection. OnEnd walks the remaining tokens, and for each token with
 * a particular name CopyShape builds a new Shape and fills it with ShapeImporter2. It then adds
 * the shape and rewrites its formulas and names.
 */
using Aspose.Diagram;

internal sealed class ShapeImporter : ProcessorBase
{
	private ShapeCollection shapes;

	private Diagram diagram;

	private Shape parentShape;

	/// <summary>
	/// Position of the next shape among those copied by this importer, starting at zero; it is
	/// passed to ShapeImporter2 and increased after each copy.
	/// </summary>
	private int index;

	public ShapeImporter(Shape parent, Diagram diagram, ShapeCollection shapes, DisposableBase owner)
		: base(shapes.GetOwnerContext(), owner)
	{
		parentShape = parent;
		this.shapes = shapes;
		this.diagram = diagram;
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.SetName(string.Empty);
		while (source.ReadNext(reader, GetOwner().GetReader()))
		{
			if (reader.GetName() == StringTable.GetString2(-231364930))
			{
				CopyShape();
			}
		}
	}

	protected void RegisterEvent()
	{
		GetOptions().Register(StringTable.GetString2(-231364930), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231277395)) });
	}

	public void CopyShape()
	{
		Shape shape = new Shape(GetOwner());
		new ShapeImporter2(parentShape, index, diagram, shape, GetSource()).Run();
		shapes.Add(shape);
		if (shape != null && shape.Layout != null)
		{
			shape.Layout.Relationships.Ufe.F = ShapeFormulaUpdater.ReplaceShapeReferences(shape, shape.Layout.Relationships.Ufe.F);
		}
		ShapeFormulaUpdater.SetDefaultNames(shape);
		index++;
	}
}
