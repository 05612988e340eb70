internal sealed partial class PanelController : BaseNode {
	/// <summary>
	/// The PanelHandle must exist before endBuffer, because endBuffer holds the value GetOwnerPanel
	/// returns. startBuffer holds the empty value as fixed, and endBuffer is marked computed.
	/// </summary>
	public PanelController(Context context, ExecutionAgent agent, ArrayFunctions prototype, FunctionLibrary2 library) : base(context, agent, panelKind) {
		owner = prototype;
		SetOwnerPanel(new PanelHandle(context, agent, this, library));
		startBuffer = new CellValue((Value)ValueFactory.Empty, BindingMode.Fixed);
		endBuffer = new CellValue((Value)GetOwnerPanel(), BindingMode.Computed);
	}

	/// <summary>
	/// The static panelKind is set once per type, before any constructor passes it to the base.
	/// </summary>
	static PanelController() { panelKind = new StringValue2(StringTable.Get(620525942)); }
	internal PanelHandle GetOwnerPanel() {
		return ownerPanel;
	}

	void SetOwnerPanel(PanelHandle panel) => ownerPanel = panel;
}
