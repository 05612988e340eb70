/*
 * Adds one extra cell, NoQuickDrag, on top of the geometry row reader. The cell is read through a
 * handler registered by method name. It is written as an attribute on a separate element placed
 * after the base geometry output.
 */
using Aspose.Diagram;

/// <summary>
/// Reads and writes a Geom section together with its NoQuickDrag attribute
/// </summary>
internal sealed class GeometryWriter : GeometryRowReader {
	private Geom geom;
	private DisposableBase2 options;

	public GeometryWriter(Geom g, DisposableBase2 o) : base(g, o) {
		geom = g;
		options = o;
	}

	/// <summary>
	/// The base handlers are registered first. Then one handler, looked up by method name, is
	/// registered under the same key that WriteGeometry uses for NoQuickDrag.
	/// </summary>
	protected override void RegisterHandlers() {
		base.RegisterHandlers();
		HandlerRegistry registry = GetHandlerRegistry();
		string name = StringTable.GetString2(-231466043);
		MethodInvoker[] handlers = new MethodInvoker[1];
		handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231466369));
		registry.Register(name, handlers);
	}

	public override void ReadGeometry() {
		base.ReadGeometry();
	}

	/// <summary>
	/// Write content of element
	/// </summary>
	public override void WriteGeometry() {
		// A skipped context writes nothing. The second element, carrying the saved attributes and
		// NoQuickDrag, appears only when NoQuickDrag is not default.
		if (!GetContext().IsSkipped()) {
			base.WriteGeometry();
			if (!geom.NoQuickDrag.IsDefault) {
				GetWriter().WriteStartElement(GetContext().GetElementName(), WriteMode.Attribute);
				SaveAttributes();
				WriteNoQuickDrag(StringTable.GetString2(-231466043));
				GetWriter().WriteEndElement();
			}
		}
	}

	public void WriteNoQuickDrag2() {
		this.ProcessCell(geom.NoQuickDrag);
	}

	public void WriteNoQuickDrag(string name) {
		this.ProcessCell(name, geom.NoQuickDrag, WriteMode.Attribute);
	}
}
