/*
 * Scriptable settings object holding five formatter helpers and an enabled flag, all created by
 * InitializeMembers. SetField and GetField dispatch on integer member ids and fall back to the
 * base class for unknown ids. One id stands for a method: reading it gives a PropertyAccessor, and
 * calling it through InvokeMethod runs BuildDescriptor.
 */
#pragma warning disable CS1574,CS1584
internal class DocumentSettings : ScriptableObject
{
	public DiagnosticFormatter Layout;

	public TextFormatter2 Theme;

	public BuildStamp Margins;

	public PathComposer Metadata;

	public ValueFormatter Fonts;

	public bool IsEnabled;

	public DocumentSettings()
		: base(BaseArgs.None)
	{
		DocumentSettings.InitializeMembers(this);
	}

	/// <summary>
	/// Resets the base flags before replacing every member, so IsEnabled starts true and each
	/// helper is a new instance.
	/// </summary>
	protected static void InitializeMembers(DocumentSettings A_0)
	{
		ScriptableObject.ResetFlags(A_0);
		A_0.Layout = new DiagnosticFormatter();
		A_0.Theme = new TextFormatter2();
		A_0.Margins = new BuildStamp();
		A_0.Metadata = new PathComposer();
		A_0.Fonts = new ValueFormatter();
		A_0.IsEnabled = true;
	}

	public virtual PropertyBag3 BuildDescriptor(CompareOptions2 A_1)
	{
		PropertyBag3 obj = new PropertyBag3();
		// The first two entries share the same group key; the third has its own.
		obj.AddEntry(StringTable5.Lookup(-843945823), StringTable5.Lookup(-843945807), this.Layout.FormatDiagnostic(A_1), null);
		obj.AddEntry(StringTable5.Lookup(-843945823), StringTable5.Lookup(-843945661), this.Margins.BuildTimestamp(), null);
		obj.AddEntry(StringTable5.Lookup(-843945644), StringTable5.Lookup(-845000376), this.Metadata.GetKindPrefix(A_1), null);
		return obj;
	}

	/// <summary>
	/// Members are cast straight from A_3, so a value of the wrong type throws
	/// InvalidCastException; only IsEnabled goes through ValueConverter2. The original A_3 is
	/// returned, not the converted value.
	/// </summary>
	public override object SetField(string A_1, int A_2, object A_3, bool A_4)
	{
		switch (A_2)
		{
		case 1262937491:
			this.Theme = (TextFormatter2)A_3;
			return A_3;
		case 1103412575:
			this.Margins = (BuildStamp)A_3;
			return A_3;
		case 4848801:
			this.Layout = (DiagnosticFormatter)A_3;
			return A_3;
		case 260472329:
			this.Fonts = (ValueFormatter)A_3;
			return A_3;
		case 1269257466:
			this.Metadata = (PathComposer)A_3;
			return A_3;
		case 1519815392:
			this.IsEnabled = ValueConverter2.ToBoolean(A_3);
			return A_3;
		default:
			return base.SetField(A_1, A_2, A_3, A_4);
		}
	}

	public override object GetField(string A_1, int A_2, bool A_3, bool A_4, bool A_5)
	{
		switch (A_2)
		{
		case 1262937491:
			return this.Theme;
		case 1103412575:
			return this.Margins;
		// Reading the method id gives an accessor bound to this object and the same id, which
		// InvokeMethod later resolves.
		case 1852372012:
			return new PropertyAccessor(this, StringTable5.Lookup(-843945625), 1852372012);
		case 4848801:
			return this.Layout;
		case 260472329:
			return this.Fonts;
		case 1269257466:
			return this.Metadata;
		case 1519815392:
			return this.IsEnabled;
		default:
			return base.GetField(A_1, A_2, A_3, A_4, A_5);
		}
	}

	public override object InvokeMethod(string A_1, int A_2, object[] A_3)
	{
		if (A_2 == 1852372012)
		{
			// The first argument must be a CompareOptions2.
			return this.BuildDescriptor((CompareOptions2)A_3[0]);
		}
		return base.InvokeMethod(A_1, A_2, A_3);
	}

	public override void ListProperties(ElementList3<string> A_1)
	{
		A_1.Add(StringTable5.Lookup(-843741788));
		A_1.Add(StringTable5.Lookup(-843945602));
		A_1.Add(StringTable5.Lookup(-844734449));
		A_1.Add(StringTable5.Lookup(-844418087));
		A_1.Add(StringTable5.Lookup(-843945726));
		A_1.Add(StringTable5.Lookup(-843945698));
		// Base names follow after the six listed here.
		base.ListProperties(A_1);
	}
}
