/// <summary>
/// Binds a formula evaluator under one string key and a configurable tag attribute, owned by the
/// library passed to the constructor; both tables are filled when RegisterSettings runs.
/// </summary>
internal sealed class CacheSettingsBinder : BaseSetFunction
{
	private readonly FormulaEvaluator pageSource;

	public CacheSettingsBinder(Context context, ExecutionAgent agent, FormulaEvaluator evaluator, FunctionLibrary2 library) : base(context, agent)
	{
		owner = library;
		pageSource = evaluator;
	}

	protected override void RegisterSettings()
	{
		BindingTable properties = new BindingTable(2, false);
		properties[StringTable.Get(618869798)] = new CellValue(pageSource, true, false, true);
		SetBindings(properties);

		AttributeList attributes = new AttributeList(1);
		attributes[AttributeKeys.Tag] = new CellValue(StringTable.Get(620520378), BindingMode.Configurable);
		SetAttributes(attributes);
	}
}
