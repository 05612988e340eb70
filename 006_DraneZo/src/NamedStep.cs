/// <summary>
/// Ignores incoming change events; Apply copies the name held in gncy into gncz.
/// </summary>
internal sealed class NamedStep : NamedStepBase {
	public NamedStep(string name, ChangeEvent changeEvent) {
		gncy = name;
		gncw = changeEvent;
	}

	public override void Accept(ChangeEvent changeEvent) {}
	public override void Apply() { gncz = gncy; }
}
