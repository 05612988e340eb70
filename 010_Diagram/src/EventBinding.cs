/// <summary>
/// Routes the named cells of an Aspose.Diagram.Event to the inherited ApplyFormulaError.
/// DispatchEvent compares a name against six keys, calls the matching handler and ignores unknown
/// names. BuildEventMenu registers the same six keys with MethodInvoker entries that name those
/// handlers, so the two lists must stay in step.
/// </summary>
internal sealed class EventBinding : ProcessorBase
{
	private Aspose.Diagram.Event shapeEvent;

	/// <summary>
	/// shapeEvent.adqq() is evaluated for the base constructor call, so a null event fails before
	/// the field is set.
	/// </summary>
	public EventBinding(Aspose.Diagram.Event shapeEvent, DisposableBase owner) : base(shapeEvent.adqq(), owner)
	{
		this.shapeEvent = shapeEvent;
	}

	public void DispatchEvent(string name)
	{
		if (name == StringTable.GetString2(-231451296))
		{
			OnTheData();
		}
		else if (name == StringTable.GetString2(-231451274))
		{
			OnTheText();
		}
		else if (name == StringTable.GetString2(-231451324))
		{
			OnDoubleClick();
		}
		else if (name == StringTable.GetString2(-231451312))
		{
			OnXfMod();
		}
		else if (name == StringTable.GetString2(-231451359))
		{
			OnDrop();
		}
		else if (name == StringTable.GetString2(-231451343))
		{
			OnMultiDrop();
		}
	}

	protected void BuildEventMenu()
	{
		GetOptions().Register(StringTable.GetString2(-231451296), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451362)) });
		GetOptions().Register(StringTable.GetString2(-231451274), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451160)) });
		GetOptions().Register(StringTable.GetString2(-231451324), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451142)) });
		GetOptions().Register(StringTable.GetString2(-231451312), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451198)) });
		GetOptions().Register(StringTable.GetString2(-231451359), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451217)) });
		GetOptions().Register(StringTable.GetString2(-231451343), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451205)) });
	}

	/// <summary>
	/// Each handler passes one property of the stored event (TheData, TheText, EventDblClick,
	/// EventXFMod, EventDrop or EventMultiDrop) to ApplyFormulaError.
	/// </summary>
	public void OnTheData()
	{
		ApplyFormulaError(shapeEvent.TheData);
	}

	public void OnTheText()
	{
		ApplyFormulaError(shapeEvent.TheText);
	}

	public void OnDoubleClick()
	{
		ApplyFormulaError(shapeEvent.EventDblClick);
	}

	public void OnXfMod()
	{
		ApplyFormulaError(shapeEvent.EventXFMod);
	}

	public void OnDrop()
	{
		ApplyFormulaError(shapeEvent.EventDrop);
	}

	public void OnMultiDrop()
	{
		ApplyFormulaError(shapeEvent.EventMultiDrop);
	}
}
