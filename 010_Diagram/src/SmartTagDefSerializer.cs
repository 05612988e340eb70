/// <summary>
/// Reads and writes the cells of a smart tag definition.
/// </summary>
internal sealed class SmartTagDefSerializer : ElementBase
{
	/// <summary>
	/// The SmartTagDef whose cells and identity attributes this class reads and writes.
	/// </summary>
	private Aspose.Diagram.SmartTagDef node;

	public SmartTagDefSerializer(Aspose.Diagram.SmartTagDef el, DisposableBase2 h)
		: base(el.afrv(), h)
	{
		node = el;
	}

	#region ReadSection Implementation
	/// <summary>
	/// Registers nine cell names, each with two MethodInvokers named by table strings. The same
	/// nine names appear in ParseAttributes and WriteDefaults, so a cell added in one place must be
	/// added to all three.
	/// </summary>
	protected override void RegisterNodes()
	{
		abar().Register(StringTable.GetString2(-231420291), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231420299)),
			new MethodInvoker(this, StringTable.GetString2(-231420343)) });
		abar().Register(StringTable.GetString2(-231420323), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231420331)),
			new MethodInvoker(this, StringTable.GetString2(-231420375)) });
		abar().Register(StringTable.GetString2(-231418991), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231419289)),
			new MethodInvoker(this, StringTable.GetString2(-231419279)) });
		abar().Register(StringTable.GetString2(-231412771), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231279165)),
			new MethodInvoker(this, StringTable.GetString2(-231279186)) });
		abar().Register(StringTable.GetString2(-231412820), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231279175)),
			new MethodInvoker(this, StringTable.GetString2(-231279228)) });
		abar().Register(StringTable.GetString2(-231412829), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231467743)),
			new MethodInvoker(this, StringTable.GetString2(-231467600)) });
		abar().Register(StringTable.GetString2(-231419325), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231419348)),
			new MethodInvoker(this, StringTable.GetString2(-231419335)) });
		abar().Register(StringTable.GetString2(-231419060), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231419069)),
			new MethodInvoker(this, StringTable.GetString2(-231419090)) });
		abar().Register(StringTable.GetString2(-231412947), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231457413)),
			new MethodInvoker(this, StringTable.GetString2(-231279209)) });
	}
	/// <summary>
	/// Reads tokens while eyo returns true. A token with a null name is skipped, and names that
	/// match none of the nine cells are ignored.
	/// </summary>
	protected override void ParseAttributes()
	{
		TokenReader token = new TokenReader();
		while (abap().eyo(token, StringTable.GetString2(-231388713)))
		{
			string trg = token.ooh();
			if (trg != null)
			{
				if (trg == StringTable.GetString2(-231420291))
					WriteX();
				else if (trg == StringTable.GetString2(-231420323))
					WriteY();
				else if (trg == StringTable.GetString2(-231418991))
					WriteTagName();
				else if (trg == StringTable.GetString2(-231412771))
					WriteXJustify();
				else if (trg == StringTable.GetString2(-231412820))
					WriteYJustify();
				else if (trg == StringTable.GetString2(-231412829))
					WriteDisplayMode();
				else if (trg == StringTable.GetString2(-231419325))
					WriteButtonFace();
				else if (trg == StringTable.GetString2(-231419060))
					WriteDisabled();
				else if (trg == StringTable.GetString2(-231412947))
					WriteDescription();
			}
		}
	}
	#endregion ReadSection Implementation

	#region WriteSection Implementation
	/// <summary>
	/// Writes all nine cells in a fixed order, passing each cell's name to its Attribute method.
	/// </summary>
	protected override void WriteDefaults()
	{
		WriteXAttribute(StringTable.GetString2(-231420291));
		WriteYAttribute(StringTable.GetString2(-231420323));
		WriteTagNameAttribute(StringTable.GetString2(-231418991));
		WriteXJustifyAttribute(StringTable.GetString2(-231412771));
		WriteYJustifyAttribute(StringTable.GetString2(-231412820));
		WriteDisplayModeAttribute(StringTable.GetString2(-231412829));
		WriteButtonFaceAttribute(StringTable.GetString2(-231419325));
		WriteDisabledAttribute(StringTable.GetString2(-231419060));
		WriteDescriptionAttribute(StringTable.GetString2(-231412947));
	}
	protected override void ReadIdentity()
	{
		// Each of the four identity attributes is read by name, with the node's current value
		// passed in alongside.
		node.Del = abap().eyo(StringTable.GetString2(-231419205), node.Del);
		node.Name = abap().eyo(StringTable.GetString2(-231419173), node.Name);
		node.NameU = abap().eyo(StringTable.GetString2(-231419218), node.NameU);
		node.ID = abap().eyo(StringTable.GetString2(-231419230), node.ID);
	}
	protected override void WriteIdentity()
	{
		// Writes the same four identity attributes in the same order that ReadIdentity reads them.
		abaq().snw(StringTable.GetString2(-231419205), node.Del);
		abaq().snw(StringTable.GetString2(-231419173), node.Name);
		abaq().snw(StringTable.GetString2(-231419218), node.NameU);
		abaq().snw(StringTable.GetString2(-231419230), node.ID);
	}
	/// <summary>
	/// Plain cells are handed to fuq as they are.
	/// </summary>
	public void WriteX()
	{
		this.fuq(node.X);
	}
	public void WriteY()
	{
		this.fuq(node.Y);
	}
	public void WriteTagName()
	{
		this.fuq(node.TagName);
	}
	public void WriteXJustify()
	{
		this.fuq(node.XJustify.Ufe);
		// The integer from eyv() is cast to the enum without a range check, so a value outside the
		// enum's named members is stored as it is.
		node.XJustify.Value = (Aspose.Diagram.XJustifyValue)abap().eyv();
	}
	public void WriteYJustify()
	{
		this.fuq(node.YJustify.Ufe);
		node.YJustify.Value = (Aspose.Diagram.YJustifyValue)abap().eyv();
	}
	public void WriteDisplayMode()
	{
		this.fuq(node.DisplayMode.Ufe);
		node.DisplayMode.Value = (Aspose.Diagram.DisplayModeSmartTagDefValue)abap().eyv();
	}
	public void WriteButtonFace()
	{
		this.fuq(node.ButtonFace);
	}
	public void WriteDisabled()
	{
		this.fuq(node.Disabled);
	}
	public void WriteDescription()
	{
		this.fuq(node.Description);
	}
	#endregion WriteSection Implementation

	#region SetNeed
	/// <summary>
	/// These methods pair a cell name with the node's cell for fuq.
	/// </summary>
	public void WriteXAttribute(string ufe)
	{
		this.fuq(ufe, node.X);
	}
	public void WriteYAttribute(string ufe)
	{
		this.fuq(ufe, node.Y);
	}
	public void WriteTagNameAttribute(string ufe)
	{
		this.fuq(ufe, node.TagName);
	}
	public void WriteXJustifyAttribute(string ufe)
	{
		// Enum cells pass their Ufe and the enum value as an int, which matches the int that
		// WriteXJustify and its siblings cast back.
		this.fuq(ufe, node.XJustify.Ufe, (int)node.XJustify.Value);
	}
	public void WriteYJustifyAttribute(string ufe)
	{
		this.fuq(ufe, node.YJustify.Ufe, (int)node.YJustify.Value);
	}
	public void WriteDisplayModeAttribute(string ufe)
	{
		this.fuq(ufe, node.DisplayMode.Ufe, (int)node.DisplayMode.Value);
	}
	public void WriteButtonFaceAttribute(string ufe)
	{
		this.fuq(ufe, node.ButtonFace);
	}
	public void WriteDisabledAttribute(string ufe)
	{
		this.fuq(ufe, node.Disabled);
	}
	public void WriteDescriptionAttribute(string ufe)
	{
		this.fuq(ufe, node.Description);
	}
	#endregion SetNeed
}	// class SmartTagDefSerializer
