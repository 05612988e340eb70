internal sealed partial class ChartHost : BaseNode {
	/// <summary>
	/// The HostPanel must be created before endBuffer, because endBuffer holds the value
	/// GetHostPanel returns. The panel gets this host as an argument. startBuffer holds the empty
	/// value as fixed, and endBuffer is marked computed.
	/// </summary>
	public ChartHost(Context context, ExecutionAgent agent, ArrayFunctions prototype, FunctionLibrary2 library) : base(context, agent, hostKind) {
		owner = prototype;
		SetHostPanel(new HostPanel(context, agent, this, library));
		startBuffer = new CellValue((Value)ValueFactory.Empty, BindingMode.Fixed);
		endBuffer = new CellValue((Value)GetHostPanel(), BindingMode.Computed);
	}

	static ChartHost() {
		// The static hostKind is set once per type, before any constructor passes it to the base.
		hostKind = new StringValue2(StringTable.Get(620525839));
	}

	internal HostPanel GetHostPanel() {
		return hostPanel;
	}

	void SetHostPanel(HostPanel panel) => hostPanel = panel;

	static HostBrush CreateBrush(Context context, ExecutionAgent agent, object state) {
		return new HostBrush(context);
	}

	/// <summary>
	/// Reaches the panel through the host of the given frame.
	/// </summary>
	static ScriptObject GetFramePanel(Frame frame) {
		HostPanel panel = frame.GetHost().GetHostPanel();
		return panel;
	}

	static void UpdateBrush(HostBrush brush, Value name, Value value) { }
}
