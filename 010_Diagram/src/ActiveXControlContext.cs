/// <summary>
/// Holds per-shape state for one ActiveX control and fetches its data on demand. GetControlData
/// returns null at once for the Forms.ImageControl.1 kind; otherwise it asks
/// ActiveXControlParser.LoadControlData to fill the control field, but only while that field is
/// still null, then returns the control's Data or null. CreateControl runs a fresh parser's
/// ResolveControl and returns whatever the control field holds afterwards. HasNoParent tests
/// StyleName for null.
/// </summary>
internal sealed class ActiveXControlContext : TextStyleInfo
{
	internal string name;
	internal string kind;
	internal string guid;
	internal string label;
	internal string source;
	internal Aspose.Diagram.ActiveXControls.ActiveXControl control;
	internal int revision = 1;
	internal Aspose.Diagram.Shape shape;


	internal ActiveXControlContext(bool isOle) : base(isOle) { }

	internal ActiveXControlContext(Aspose.Diagram.Shape targetShape, bool isOle) : base(isOle)
	{
		// Initialize the shape being processed
		shape = targetShape;
	}

	internal bool IsNullKind()
	{
		return kind == "Forms.ImageControl.1";
	}

	internal byte[] GetControlData(Aspose.Diagram.Shape targetShape, Aspose.Diagram.Diagram diagram)
	{
		if (IsNullKind())
		{
			// Image Controls do not contain picture
			return null;
		}
		if (control == null)
		{
			ActiveXControlParser.LoadControlData(this, targetShape, diagram);
		}
		if (control != null)
		{
			return control.Data;
		}
		return null;
	}

	internal Aspose.Diagram.ActiveXControls.ActiveXControl CreateControl(Aspose.Diagram.Shape targetShape, Aspose.Diagram.Diagram diagram)
	{
		var formControlFactory = new ActiveXControlParser();
		formControlFactory.ResolveControl(this, targetShape, diagram);
		return control;
	}

	internal bool HasNoParent()
	{
		return StyleName == null;
	}
}
