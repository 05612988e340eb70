/// <summary>
/// Reads and writes the property cells of diagram records and computes curve bounds.
/// CharacterWriter ties each character property to a name: RegisterChildren registers it,
/// ReadRecords reads tokens and routes each known name to its no-argument method, and WriteAll
/// hands every property to UnwrittenFormula under the same name. ForeignImageWriter2 and
/// SplineKnotRecord read cell values from fixed byte offsets, then in OnEndRead resolve each
/// formula against the matching cell of the master shape when one exists. RuleWriter emits a rule
/// as one XML element with attributes and optional filter and test children. CompressedStreamFilter
/// wraps a stream in a CompressionStream, and BezierBounds finds a cubic Bézier's bounding box from
/// its endpoints and its axis extrema.
/// </summary>
internal  sealed class  CharacterWriter:ElementBase
{
	/// <summary>
	/// Registers 23 property names, each bound to one or two methods of this object that are looked
	/// up by name string. ReadRecords and WriteAll use the same 23 names, so a property added here
	/// must be added there too.
	/// </summary>
	protected override void  RegisterChildren()
	{
		this.GetAttributes().Register(StringTable.GetString2(- 231422044), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422017)), new MethodInvoker(this, StringTable.GetString2(- 231422066))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422051), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422063)), new MethodInvoker(this, StringTable.GetString2(- 231422367))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422351), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422395)), new MethodInvoker(this, StringTable.GetString2(- 231422379))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422427), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422408)), new MethodInvoker(this, StringTable.GetString2(- 231422449))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422434), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422448)), new MethodInvoker(this, StringTable.GetString2(- 231422234))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422220), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422268)), new MethodInvoker(this, StringTable.GetString2(- 231422256))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422276), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422287))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422334), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422315)), new MethodInvoker(this, StringTable.GetString2(- 231422620))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422597), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422650)), new MethodInvoker(this, StringTable.GetString2(- 231422675))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422668), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422709)), new MethodInvoker(this, StringTable.GetString2(- 231422698))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422495), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422478)), new MethodInvoker(this, StringTable.GetString2(- 231422497))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422556), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422540)), new MethodInvoker(this, StringTable.GetString2(- 231422592))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422868), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422856))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422912), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422934)), new MethodInvoker(this, StringTable.GetString2(- 231422968))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422738), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422724)), new MethodInvoker(this, StringTable.GetString2(- 231422770))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422760), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231422806)), new MethodInvoker(this, StringTable.GetString2(- 231422800))});
		this.GetAttributes().Register(StringTable.GetString2(- 231422818), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231423128)), new MethodInvoker(this, StringTable.GetString2(- 231423114))});
		this.GetAttributes().Register(StringTable.GetString2(- 231423140), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231423187)), new MethodInvoker(this, StringTable.GetString2(- 231423174))});
		this.GetAttributes().Register(StringTable.GetString2(- 231423225), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231423209)), new MethodInvoker(this, StringTable.GetString2(- 231423005))});
		this.GetAttributes().Register(StringTable.GetString2(- 231423025), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231423017)), new MethodInvoker(this, StringTable.GetString2(- 231423045))});
		this.GetAttributes().Register(StringTable.GetString2(- 231423073), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231423382)), new MethodInvoker(this, StringTable.GetString2(- 231423375))});
		this.GetAttributes().Register(StringTable.GetString2(- 231423400), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231423456)), new MethodInvoker(this, StringTable.GetString2(- 231423484))});
		this.GetAttributes().Register(StringTable.GetString2(- 231420599), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231420578)), new MethodInvoker(this, StringTable.GetString2(- 231420625))});
	}
	
	/// <summary>
	/// Reads tokens until Read returns false, sending each named token to the matching method
	/// through a name-to-index table. Tokens with a null name, or with a name missing from the
	/// table, are skipped without error.
	/// </summary>
	protected override void  ReadRecords()
	{
		TokenReader token = new TokenReader();
		while (this.GetReader().Read(token, StringTable.GetString2(- 231422001)))
		{
			System.String nameU;
			if ((nameU = token.GetName()) != null)
			{
				// The table lives in a static field and is built only once, on the first named
				// token, with capacity 23 for its 23 entries. The indices 0 to 22 must stay in
				// step with the case labels below.
				if (LookupTables.LookupTable081 == null)
				{
					System.Collections.Generic.Dictionary<System.String, System.Int32> dictionary = new System.Collections.Generic.Dictionary<System.String, System.Int32>(23);
					dictionary.Add(StringTable.GetString2(- 231422044), 0);
					dictionary.Add(StringTable.GetString2(- 231422051), 1);
					dictionary.Add(StringTable.GetString2(- 231422351), 2);
					dictionary.Add(StringTable.GetString2(- 231422427), 3);
					dictionary.Add(StringTable.GetString2(- 231422434), 4);
					dictionary.Add(StringTable.GetString2(- 231422220), 5);
					dictionary.Add(StringTable.GetString2(- 231422276), 6);
					dictionary.Add(StringTable.GetString2(- 231422334), 7);
					dictionary.Add(StringTable.GetString2(- 231422597), 8);
					dictionary.Add(StringTable.GetString2(- 231422668), 9);
					dictionary.Add(StringTable.GetString2(- 231422495), 10);
					dictionary.Add(StringTable.GetString2(- 231422556), 11);
					dictionary.Add(StringTable.GetString2(- 231422868), 12);
					dictionary.Add(StringTable.GetString2(- 231422912), 13);
					dictionary.Add(StringTable.GetString2(- 231422738), 14);
					dictionary.Add(StringTable.GetString2(- 231422760), 15);
					dictionary.Add(StringTable.GetString2(- 231422818), 16);
					dictionary.Add(StringTable.GetString2(- 231423140), 17);
					dictionary.Add(StringTable.GetString2(- 231423225), 18);
					dictionary.Add(StringTable.GetString2(- 231423025), 19);
					dictionary.Add(StringTable.GetString2(- 231423073), 20);
					dictionary.Add(StringTable.GetString2(- 231423400), 21);
					dictionary.Add(StringTable.GetString2(- 231420599), 22);
					LookupTables.LookupTable081 = dictionary;
				}
				System.Int32 num;
				// A name missing from the table makes TryGetValue return false, so that token is
				// ignored.
				if (LookupTables.LookupTable081.TryGetValue(nameU, out num))
				{
					switch (num)
					{
						
						case 0: 
							WriteFont();
							break;
						
						case 1: 
							WriteColor();
							break;
						
						case 2: 
							WriteStyle();
							break;
						
						case 3: 
							WriteCase();
							break;
						
						case 4: 
							WritePos();
							break;
						
						case 5: 
							WriteFontScale();
							break;
						
						case 6: 
							WriteLocale();
							break;
						
						case 7: 
							WriteSize();
							break;
						
						case 8: 
							WriteDblUnderline();
							break;
						
						case 9: 
							WriteOverline();
							break;
						
						case 10: 
							WriteStrikethru();
							break;
						
						case 11: 
							WriteHighlight();
							break;
						
						case 12: 
							WritePerpendicular();
							break;
						
						case 13: 
							WriteDoubleStrikethrough();
							break;
						
						case 14: 
							WriteRtlText();
							break;
						
						case 15: 
							WriteUseVertical();
							break;
						
						case 16: 
							WriteLetterspace();
							break;
						
						case 17: 
							WriteColorTrans();
							break;
						
						case 18: 
							WriteAsianFont();
							break;
						
						case 19: 
							WriteComplexScriptFont();
							break;
						
						case 20: 
							WriteLocalizeFont();
							break;
						
						case 21: 
							WriteComplexScriptSize();
							break;
						
						case 22: 
							WriteLangId();
							break;
						}
				}
			}
		}
	}
	
	/// <summary>
	/// Calls the one-argument overload for every property in the same order as RegisterChildren.
	/// Each call passes the property's name together with the property, or with its Ufe and enum
	/// value, to UnwrittenFormula.
	/// </summary>
	protected override void  WriteAll()
	{
		this.WriteFont(StringTable.GetString2(- 231422044));
		this.WriteColor(StringTable.GetString2(- 231422051));
		this.WriteStyle(StringTable.GetString2(- 231422351));
		this.WriteCase(StringTable.GetString2(- 231422427));
		this.WritePos(StringTable.GetString2(- 231422434));
		this.WriteFontScale(StringTable.GetString2(- 231422220));
		this.WriteLocale(StringTable.GetString2(- 231422276));
		this.WriteSize(StringTable.GetString2(- 231422334));
		this.WriteDblUnderline(StringTable.GetString2(- 231422597));
		this.WriteOverline(StringTable.GetString2(- 231422668));
		this.WriteStrikethru(StringTable.GetString2(- 231422495));
		this.WriteHighlight(StringTable.GetString2(- 231422556));
		this.WritePerpendicular(StringTable.GetString2(- 231422868));
		this.WriteDoubleStrikethrough(StringTable.GetString2(- 231422912));
		this.WriteRtlText(StringTable.GetString2(- 231422738));
		this.WriteUseVertical(StringTable.GetString2(- 231422760));
		this.WriteLetterspace(StringTable.GetString2(- 231422818));
		this.WriteColorTrans(StringTable.GetString2(- 231423140));
		this.WriteAsianFont(StringTable.GetString2(- 231423225));
		this.WriteComplexScriptFont(StringTable.GetString2(- 231423025));
		this.WriteLocalizeFont(StringTable.GetString2(- 231423073));
		this.WriteComplexScriptSize(StringTable.GetString2(- 231423400));
		this.WriteLangId(StringTable.GetString2(- 231420599));
	}
	
	/// <summary>
	/// Each read passes the field's current value as the second argument and stores the result back
	/// into the field.
	/// </summary>
	protected override void  ReadFields()
	{
		localCharacter.IX = this.GetReader().Read(StringTable.GetString2(- 231419198), localCharacter.IX);
		localCharacter.Del = this.GetReader().Read(StringTable.GetString2(- 231419205), localCharacter.Del);
	}
	
	/// <summary>
	/// Writes the same two attribute names that ReadFields reads, so a value written here can be
	/// read back there.
	/// </summary>
	protected override void  WriteFields()
	{
		this.GetWriter().WriteAttribute(StringTable.GetString2(- 231419198), localCharacter.IX);
		this.GetWriter().WriteAttribute(StringTable.GetString2(- 231419205), localCharacter.Del);
	}
	
	private Aspose.Diagram.Char localCharacter;
	
	private Aspose.Diagram.Diagram diagram;
	
	/// <summary>
	/// The base class gets the character's GetLocalAtts result and the input object. The diagram is
	/// kept so WriteFont can look up fonts and add new ones.
	/// </summary>
	public   CharacterWriter(Aspose.Diagram.Char localCharacter, Aspose.Diagram.Diagram diagram, DisposableBase2 input):base(localCharacter.GetLocalAtts(), input)
	{
		this.diagram = diagram;
		this.localCharacter = localCharacter;
	}
	
	/// <summary>
	/// Sets the character's font from a name. If the name is empty, Font.Value keeps its old value.
	/// If the diagram has a font with that name, its ID is used. Otherwise a new font is added,
	/// unless the name contains a certain marker string. FontName always ends up as the StrValue,
	/// even when it is empty.
	/// </summary>
	public  void  WriteFont()
	{
		Aspose.Diagram.StrValue strValue = new Aspose.Diagram.StrValue(System.String.Empty);
		this.CacheUfeIndex(localCharacter.Font.Ufe);
		// The StrValue starts empty and is passed to CacheUfeIndex. Its Value is checked only
		// after this call.
		this.CacheUfeIndex(strValue);
		Aspose.Diagram.Font font = null;
		if (strValue.Value.Length > 0)
		{
			font = diagram.Fonts.GetFont(strValue.Value);
			// A new font is made only when the lookup fails and the name does not contain the
			// marker string. A name that contains it leaves font null, so Font.Value is kept.
			if (font == null && strValue.Value.IndexOf(StringTable.GetString2(- 231423256)) == - 1)
			{
				// The new font is built from the font that diagram.Fonts.GetFont() returns with no
				// argument, and then gets the new name.
				font = new Aspose.Diagram.Font(diagram.Fonts.GetFont());
				font.Name = strValue.Value;
				// The ID is the result of Add plus one. For example, if Add returns 4, the new
				// font's ID is 5.
				font.ID = diagram.Fonts.Add(font) + 1;
			}
		}
		// Font.Value is set to the found or added font's ID. When no font was found or made, it
		// keeps its current value.
		localCharacter.Font.Value = font != null?font.ID:localCharacter.Font.Value;
		localCharacter.FontName = strValue;
	}
	
	public  void  WriteColor()
	{
		this.CacheUfeIndex(localCharacter.Color);
	}
	
	/// <summary>
	/// Enum-backed properties (Style, Case, Pos, LocalizeFont) call CacheUfeIndex on their Ufe
	/// first. Then they read the enum from GetReader and cast it to the property's enum type.
	/// </summary>
	public  void  WriteStyle()
	{
		this.CacheUfeIndex(localCharacter.Style.Ufe);
		localCharacter.Style.Value = (Aspose.Diagram.StyleValue) this.GetReader().ReadEnum();
	}
	
	public  void  WriteCase()
	{
		this.CacheUfeIndex(localCharacter.Case.Ufe);
		localCharacter.Case.Value = (Aspose.Diagram.CaseValue) this.GetReader().ReadEnum();
	}
	
	public  void  WritePos()
	{
		this.CacheUfeIndex(localCharacter.Pos.Ufe);
		localCharacter.Pos.Value = (Aspose.Diagram.PosValue) this.GetReader().ReadEnum();
	}
	
	public  void  WriteFontScale()
	{
		this.CacheUfeIndex(localCharacter.FontScale);
	}
	
	public  void  WriteLocale()
	{
		this.CacheUfeIndex(localCharacter.Locale);
	}
	
	public  void  WriteSize()
	{
		this.CacheUfeIndex(localCharacter.Size);
	}
	
	public  void  WriteDblUnderline()
	{
		this.CacheUfeIndex(localCharacter.DblUnderline);
	}
	
	public  void  WriteOverline()
	{
		this.CacheUfeIndex(localCharacter.Overline);
	}
	
	public  void  WriteStrikethru()
	{
		this.CacheUfeIndex(localCharacter.Strikethru);
	}
	
	public  void  WriteHighlight()
	{
		this.CacheUfeIndex(localCharacter.Highlight);
	}
	
	public  void  WritePerpendicular()
	{
		this.CacheUfeIndex(localCharacter.Perpendicular);
	}
	
	public  void  WriteDoubleStrikethrough()
	{
		this.CacheUfeIndex(localCharacter.DoubleStrikethrough);
	}
	
	public  void  WriteRtlText()
	{
		this.CacheUfeIndex(localCharacter.RTLText);
	}
	
	public  void  WriteUseVertical()
	{
		this.CacheUfeIndex(localCharacter.UseVertical);
	}
	
	public  void  WriteLetterspace()
	{
		this.CacheUfeIndex(localCharacter.Letterspace);
	}
	
	public  void  WriteColorTrans()
	{
		this.CacheUfeIndex(localCharacter.ColorTrans);
	}
	
	public  void  WriteAsianFont()
	{
		this.CacheUfeIndex(localCharacter.AsianFont);
	}
	
	public  void  WriteComplexScriptFont()
	{
		this.CacheUfeIndex(localCharacter.ComplexScriptFont);
	}
	
	public  void  WriteLocalizeFont()
	{
		this.CacheUfeIndex(localCharacter.LocalizeFont.Ufe);
		localCharacter.LocalizeFont.Value = (Aspose.Diagram.LocalizeFontValue) this.GetReader().ReadEnum();
	}
	
	public  void  WriteComplexScriptSize()
	{
		this.CacheUfeIndex(localCharacter.ComplexScriptSize);
	}
	
	public  void  WriteLangId()
	{
		this.CacheUfeIndex(localCharacter.LangID);
	}
	
	public  void  WriteFont(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Font);
	}
	
	public  void  WriteColor(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Color);
	}
	
	/// <summary>
	/// Enum-backed properties pass their Ufe and the enum cast to Int32. The other properties pass
	/// the whole property object.
	/// </summary>
	public  void  WriteStyle(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Style.Ufe, (System.Int32) localCharacter.Style.Value);
	}
	
	public  void  WriteCase(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Case.Ufe, (System.Int32) localCharacter.Case.Value);
	}
	
	public  void  WritePos(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Pos.Ufe, (System.Int32) localCharacter.Pos.Value);
	}
	
	public  void  WriteFontScale(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.FontScale);
	}
	
	private void  WriteLocale(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Locale);
	}
	
	public  void  WriteSize(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Size);
	}
	
	public  void  WriteDblUnderline(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.DblUnderline);
	}
	
	public  void  WriteOverline(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Overline);
	}
	
	public  void  WriteStrikethru(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Strikethru);
	}
	
	public  void  WriteHighlight(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Highlight);
	}
	
	public  void  WritePerpendicular(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Perpendicular);
	}
	
	public  void  WriteDoubleStrikethrough(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.DoubleStrikethrough);
	}
	
	public  void  WriteRtlText(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.RTLText);
	}
	
	public  void  WriteUseVertical(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.UseVertical);
	}
	
	public  void  WriteLetterspace(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.Letterspace);
	}
	
	public  void  WriteColorTrans(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.ColorTrans);
	}
	
	public  void  WriteAsianFont(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.AsianFont);
	}
	
	public  void  WriteComplexScriptFont(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.ComplexScriptFont);
	}
	
	public  void  WriteLocalizeFont(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.LocalizeFont.Ufe, (System.Int32) localCharacter.LocalizeFont.Value);
	}
	
	public  void  WriteComplexScriptSize(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.ComplexScriptSize);
	}
	
	public  void  WriteLangId(System.String formulaName)
	{
		this.UnwrittenFormula(formulaName, localCharacter.LangID);
	}
}
/// <summary>
/// A labeled integer token whose TypeCode is always 122. It passes 1, a name string and a fixed
/// integer to its base class.
/// </summary>
internal  sealed class  RowTypeInfo:LabeledIntToken
{
	[System.Runtime.CompilerServices.SpecialName]
	protected override byte  TypeCode()
	{
		return 122;
	}
	
	public   RowTypeInfo():base(1, StringTable.GetString2(- 231465038), 1073741939)
	{
	}
}
/// <summary>
/// Reads four image cells (ImgOffsetX, ImgOffsetY, ImgWidth, ImgHeight) from a record of 62 bytes.
/// Each one is resolved against the master shape's Foreign when the master has one.
/// </summary>
internal  sealed class  ForeignImageWriter2:FormulaRecordReader
{
	
	private Aspose.Diagram.Foreign foreign;
	
	private byte[] data;
	
	/// <summary>
	/// Both constructors pass the same data to the base class and keep it in a field, so OnEndRead
	/// can read the flag word at offset 60.
	/// </summary>
	public   ForeignImageWriter2(DocumentContext2 rule, Aspose.Diagram.Foreign foreign, BlockSegment initialize):base(rule, initialize.GetData(), foreign.GetUfeIndexCount(), 62)
	{
		this.foreign = foreign;
		this.data = initialize.GetData();
	}
	
	public   ForeignImageWriter2(DocumentContext2 rule, Aspose.Diagram.Foreign foreign, byte[] data):base(rule, data, foreign.GetUfeIndexCount(), 62)
	{
		this.foreign = foreign;
		this.data = data;
	}
	
	protected override void  OnEndRead()
	{
		// A 16-bit value read at byte 60 holds one flag bit per cell. Cell indexes 0, 1, 2 and 3
		// use masks 1, 2, 4 and 8.
		int num = BinaryConverter.ReadInt16(data, 60);
		// The master's Foreign is used only when both the master shape and its Foreign are
		// non-null. Otherwise null is passed as each master Ufe.
		Aspose.Diagram.Foreign foreign = GetMasterShape() == null || GetMasterShape().Foreign == null?null:GetMasterShape().Foreign;
		ResolveUnitFormula(this.foreign.ImgOffsetX.Ufe, foreign == null?null:foreign.ImgOffsetX.Ufe, 0, num, 1);
		ResolveUnitFormula(this.foreign.ImgOffsetY.Ufe, foreign == null?null:foreign.ImgOffsetY.Ufe, 1, num, 2);
		ResolveUnitFormula(this.foreign.ImgWidth.Ufe, foreign == null?null:foreign.ImgWidth.Ufe, 2, num, 4);
		ResolveUnitFormula(this.foreign.ImgHeight.Ufe, foreign == null?null:foreign.ImgHeight.Ufe, 3, num, 8);
	}
	
	/// <summary>
	/// Each cell is read as a pair, its Ufe at offset n and its value at n+1. The pairs start at 0,
	/// 9, 18 and 27, 9 bytes apart.
	/// </summary>
	protected override void  ReadValues()
	{
		ReadImgOffsetX();
		ReadImgOffsetY();
		ReadImgWidth();
		ReadImgHeight();
	}
	
	private void  ReadImgOffsetX()
	{
		ReadValue(foreign.ImgOffsetX.Ufe, 0);
		ReadValue(foreign.ImgOffsetX, 1);
	}
	
	private void  ReadImgOffsetY()
	{
		ReadValue(foreign.ImgOffsetY.Ufe, 9);
		ReadValue(foreign.ImgOffsetY, 10);
	}
	
	private void  ReadImgWidth()
	{
		ReadValue(foreign.ImgWidth.Ufe, 18);
		ReadValue(foreign.ImgWidth, 19);
	}
	
	private void  ReadImgHeight()
	{
		ReadValue(foreign.ImgHeight.Ufe, 27);
		ReadValue(foreign.ImgHeight, 28);
	}
}
/// <summary>
/// Both constructors pass the same name string and integer code to the base class. One also takes a
/// byte array and a starting offset.
/// </summary>
internal  sealed class  ByteBlockRecord:NamedStringRecord
{
	public   ByteBlockRecord(byte[] data, int initOffset):base(data, initOffset, StringTable.GetString2(- 231465870), 1073742062)
	{
	}
	
	public   ByteBlockRecord():base(StringTable.GetString2(- 231465870), 1073742062)
	{
	}
}
/// <summary>
/// Applies one of three values from the ShapeFormat2 given to the constructor. HandleKeyword picks
/// the value by name, and RegisterKeywords binds the same three names to methods by name string.
/// </summary>
internal  sealed class  ChildRecordHandler:ProcessorBase
{
	
	private ShapeFormat2 lineCapInfo;
	
	public   ChildRecordHandler(ShapeFormat2 parentCell, DisposableBase info):base(parentCell.Container(), info)
	{
		// The ShapeFormat2 passed as parentCell is kept in lineCapInfo. Its Container() result is
		// also given to the base class.
		this.lineCapInfo = parentCell;
	}
	
	/// <summary>
	/// Compares the name with three fixed strings and calls the matching method. Any other name,
	/// including null, does nothing.
	/// </summary>
	public  void  HandleKeyword(System.String formulaName)
	{
		if (StringTable.GetString2(- 231450649).Equals(formulaName))
		{
			WriteFirstKeyword();
		}
		else if (StringTable.GetString2(- 231450633).Equals(formulaName))
		{
			WriteSecondKeyword();
		}
		else if (StringTable.GetString2(- 231450660).Equals(formulaName))
		{
			WriteThirdKeyword();
		}
	}
	
	protected void  RegisterKeywords()
	{
		this.GetOptions().Register(StringTable.GetString2(- 231450649), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231450669))});
		this.GetOptions().Register(StringTable.GetString2(- 231450633), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231450689))});
		this.GetOptions().Register(StringTable.GetString2(- 231450660), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(- 231450752))});
	}
	
	/// <summary>
	/// Each of the three methods calls EnsureGlow on the stored ShapeFormat2 and passes the first,
	/// second or third value to ApplyValue.
	/// </summary>
	public  void  WriteFirstKeyword()
	{
		this.ApplyValue(lineCapInfo.EnsureGlow().GetFirstValue());
	}
	
	public  void  WriteSecondKeyword()
	{
		this.ApplyValue(lineCapInfo.EnsureGlow().GetSecondValue());
	}
	
	public  void  WriteThirdKeyword()
	{
		this.ApplyValue(lineCapInfo.EnsureGlow().GetThirdValue());
	}
}
/// <summary>
/// Writes one Rule as an XML element through the given XmlStreamWriter. The writer is not opened or
/// closed here.
/// </summary>
internal  sealed class  RuleWriter
{
	
	private Aspose.Diagram.Rule rule;
	
	private XmlStreamWriter tools;
	
	internal   RuleWriter(Aspose.Diagram.Rule rule, XmlStreamWriter tools)
	{
		this.rule = rule;
		this.tools = tools;
	}
	
	/// <summary>
	/// The header attributes must come right after StartElement and before the filter and test
	/// children. In XML text, attributes can only appear before an element's content.
	/// </summary>
	internal  void  WriteRule()
	{
		tools.StartElement(StringTable.GetString2(- 231390674));
		WriteRuleHeader();
		WriteRuleFilter();
		WriteRuleTest();
		tools.EndEmptyOrFullElement();
	}
	
	/// <summary>
	/// ID, RuleTarget (as its Int32 value) and Ignored are always written. NameU, Category and
	/// Description go through WriteNonEmptyAttribute.
	/// </summary>
	internal  void  WriteRuleHeader()
	{
		tools.WriteAttribute(StringTable.GetString2(- 231419230), rule.ID);
		tools.WriteNonEmptyAttribute(StringTable.GetString2(- 231419218), rule.NameU);
		tools.WriteNonEmptyAttribute(StringTable.GetString2(- 231440195), rule.Category);
		tools.WriteNonEmptyAttribute(StringTable.GetString2(- 231412947), rule.Description);
		tools.WriteAttribute(StringTable.GetString2(- 231390687), (System.Int32) rule.RuleTarget);
		tools.WriteAttribute(StringTable.GetString2(- 231372740), rule.Ignored);
	}
	
	internal  void  WriteRuleFilter()
	{
		// The child element is skipped when Value equals String.Empty. Otherwise it holds the
		// Formula as an attribute, if non-empty, and the escaped Value as text.
		if (rule.RuleFilter.Value != System.String.Empty)
		{
			tools.StartElement(StringTable.GetString2(- 231390670));
			tools.WriteNonEmptyAttribute(StringTable.GetString2(- 231390717), rule.RuleFilter.Formula);
			tools.WriteEscapedText(rule.RuleFilter.Value);
			tools.EndEmptyOrFullElement();
		}
	}
	
	internal  void  WriteRuleTest()
	{
		if (rule.RuleTest.Value != System.String.Empty)
		{
			tools.StartElement(StringTable.GetString2(- 231418084));
			tools.WriteNonEmptyAttribute(StringTable.GetString2(- 231390717), rule.RuleTest.Formula);
			tools.WriteEscapedText(rule.RuleTest.Value);
			tools.EndEmptyOrFullElement();
		}
	}
}
/// <summary>
/// wrapAsStream wraps the given stream in a CompressionStream. initConverter passes two fixed
/// strings to the writer's Configure method.
/// </summary>
internal  sealed class  CompressedStreamFilter:StreamFilter
{
	
	public   CompressedStreamFilter()
	{
	}
	
	[ConditionalWrite(true)]
	internal override System.IO.Stream wrapAsStream(System.IO.Stream stream)
	{
		return new CompressionStream(stream);
	}
	
	internal override void  initConverter(StringTableWriter docType)
	{
		docType.Configure(StringTable.GetString2(- 231354581), StringTable.GetString2(- 231354567));
	}
}
/// <summary>
/// Reads the cells of one spline knot from a record of 28 bytes. X, Y and A are resolved against
/// the matching knot in the master shape's geometry when it exists.
/// </summary>
internal  sealed class  SplineKnotRecord:FormulaRecordReader
{
	
	private Aspose.Diagram.SplineKnot sourceKnot;
	
	private byte[] data;
	
	private Aspose.Diagram.Geom geometry;
	
	public   SplineKnotRecord(DocumentContext2 rule, Aspose.Diagram.Geom geometry, Aspose.Diagram.SplineKnot knot, BlockSegment initialize):base(rule, initialize.GetData(), knot.GetUfeIndexCount(), 28)
	{
		this.geometry = geometry;
		this.sourceKnot = knot;
		this.data = initialize.GetData();
	}
	
	protected override void  OnEndRead()
	{
		// The last byte of the 28-byte record holds the flag bits. X, Y and A use masks 1, 2 and
		// 4.
		int num = data[27];
		// Finds the master geometry by this geometry's IX, then the master knot by this knot's IX.
		// Any missing link yields null, and a null master Ufe is passed on.
		Aspose.Diagram.Geom geom = GetMasterShape() == null || GetMasterShape().Geoms == null?null:GetMasterShape().Geoms.GetGeom(geometry.IX);
		Aspose.Diagram.SplineKnot splineKnot = geom == null?null:geom.CoordinateCol.SplineKnotCol.GetSplineKnot(sourceKnot.IX);
		ResolveUnitFormula(sourceKnot.X.Ufe, splineKnot == null?null:splineKnot.X.Ufe, 0, num, 1);
		ResolveUnitFormula(sourceKnot.Y.Ufe, splineKnot == null?null:splineKnot.Y.Ufe, 1, num, 2);
		ResolveUnitFormula(sourceKnot.A.Ufe, splineKnot == null?null:splineKnot.A.Ufe, 2, num, 4);
	}
	
	protected override void  ReadValues()
	{
		ReadX();
		ReadY();
		ReadA();
	}
	
	/// <summary>
	/// X and Y are read as Ufe and value pairs at 0/1 and 9/10.
	/// </summary>
	private void  ReadX()
	{
		ReadValue(sourceKnot.X.Ufe, 0);
		ReadValue(sourceKnot.X, 1);
	}
	
	private void  ReadY()
	{
		ReadValue(sourceKnot.Y.Ufe, 9);
		ReadValue(sourceKnot.Y, 10);
	}
	
	/// <summary>
	/// A is read from a single offset, 18, as its value only.
	/// </summary>
	private void  ReadA()
	{
		ReadValue(sourceKnot.A, 18);
	}
}
/// <summary>
/// Computes the axis-aligned bounding box of a cubic Bézier curve. It sets the curve's derivative
/// to zero on each axis and keeps the roots that lie in [0, 1], then takes the box around the
/// endpoints and the curve points at those roots.
/// </summary>
internal  sealed class  BezierBounds
{
	
	/// <summary>
	/// pointCount and parameters are scratch state. CalculateBounds resets pointCount and refills
	/// parameters on each call.
	/// </summary>
	private int pointCount;
	
	/// <summary>
	/// Holds at most four parameters: up to two roots of the derivative for x and two for y.
	/// </summary>
	private double[] parameters = new double[4];
	
	public   BezierBounds()
	{
	}
	
	/// <summary>
	/// A null curve gives RectangleF.Empty. Otherwise the segment's four points go to the point
	/// overload.
	/// </summary>
	public  System.Drawing.RectangleF CalculateBounds(BezierSegment2 curve)
	{
		if (curve == null)
		{
			return System.Drawing.RectangleF.Empty;
		}
		BezierSegment segment = curve.GetSegment();
		return CalculateBounds(segment.GetStartPoint(), segment.GetControl1(), segment.GetControl2(), segment.GetEndPoint());
	}
	
	/// <summary>
	/// Example with P0=(0,0), P1=(0,1), P2=(1,1) and P3=(1,0). For x, the roots are t=0 and t=1.
	/// For y, t=0.5, where the curve reaches y=0.75. The result is x 0 to 1 and y 0 to 0.75.
	/// </summary>
	public  System.Drawing.RectangleF CalculateBounds(System.Drawing.PointF P0, System.Drawing.PointF P1, System.Drawing.PointF P2, System.Drawing.PointF P3)
	{
		// When all four points are equal, the result is a zero-size rectangle at P0 and no roots
		// are computed.
		if (P0.Equals(P1) && P0.Equals(P2) && P0.Equals(P3))
		{
			return new System.Drawing.RectangleF(P0, System.Drawing.SizeF.Empty);
		}
		pointCount = 0;
		AddBezierParameters(P0, P1, P2, P3);
		System.Collections.ArrayList list = AddPoints(P0, P1, P2, P3);
		return AddRectangle(list);
	}
	
	/// <summary>
	/// Evaluates the cubic in power form, a·t³ + b·t² + c·t + P0, which equals the Bernstein form.
	/// For example, P=(0,1,1,0) at t=0.5 gives -3·0.25 + 3·0.5 = 0.75.
	/// </summary>
	private static double getPointValue(double P0, double P1, double P2, double P3, double t)
	{
		return (P3 - 3 * P2 + 3 * P1 - P0) * System.Math.Pow(t, 3) + (3 * P2 - 6 * P1 + 3 * P0) * System.Math.Pow(t, 2) + (3 * P1 - 3 * P0) * t + P0;
	}
	
	/// <summary>
	/// A, B and C are the coefficients of the derivative, A·t² + B·t + C, which equals
	/// 3(P3-3P2+3P1-P0)t² + 2(3P2-6P1+3P0)t + 3(P1-P0).
	/// </summary>
	private static double getDerivativeA(double P0, double P1, double P2, double P3)
	{
		return 3 * P3 - 9 * P2 + 9 * P1 - 3 * P0;
	}
	
	private static double getDerivativeB(double P0, double P1, double P2)
	{
		return 6 * P2 - 12 * P1 + 6 * P0;
	}
	
	private static double getDerivativeC(double P0, double P1)
	{
		return 3 * P1 - 3 * P0;
	}
	
	/// <summary>
	/// The discriminant B² - 4AC of the quadratic A·t² + B·t + C.
	/// </summary>
	private static double getSqRt(double P0, double P1, double P2)
	{
		return System.Math.Pow(P1, 2) - 4 * P0 * P2;
	}
	
	/// <summary>
	/// The quadratic-formula root, with the plus or minus sign chosen by plus. It divides by 2A, so
	/// it is only called when A is not zero.
	/// </summary>
	private static double getInflection(double P0, double P1, double P2, bool plus)
	{
		double sqRt = getSqRt(P0, P1, P2);
		return (- P1 + System.Math.Sqrt(sqRt) * ((plus)?1:- 1)) / (2 * P0);
	}
	
	/// <summary>
	/// Finds the derivative coefficients for x and for y separately. The roots of both axes go into
	/// the same parameters array.
	/// </summary>
	private void  AddBezierParameters(System.Drawing.PointF P0, System.Drawing.PointF P1, System.Drawing.PointF P2, System.Drawing.PointF P3)
	{
		double derivativeAX = getDerivativeA(P0.X, P1.X, P2.X, P3.X);
		double derivativeBX = getDerivativeB(P0.X, P1.X, P2.X);
		double derivativeCX = getDerivativeC(P0.X, P1.X);
		double derivativeAY = getDerivativeA(P0.Y, P1.Y, P2.Y, P3.Y);
		double derivativeBY = getDerivativeB(P0.Y, P1.Y, P2.Y);
		double derivativeCY = getDerivativeC(P0.Y, P1.Y);
		AddBezierParameters(derivativeAX, derivativeBX, derivativeCX);
		AddBezierParameters(derivativeAY, derivativeBY, derivativeCY);
	}
	
	/// <summary>
	/// P0 and P3 are always in the list, so AddRectangle never gets an empty list. One curve point
	/// is added for each stored parameter.
	/// </summary>
	private System.Collections.ArrayList AddPoints(System.Drawing.PointF P0, System.Drawing.PointF P1, System.Drawing.PointF P2, System.Drawing.PointF P3)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		list.Add(P0);
		list.Add(P3);
		for (int index = 0; index < pointCount; index ++)
		{
			double pm = parameters[index];
			double pointValueX = getPointValue(P0.X, P1.X, P2.X, P3.X, pm);
			double pointValueY = getPointValue(P0.Y, P1.Y, P2.Y, P3.Y, pm);
			System.Drawing.PointF pointF = new System.Drawing.PointF(((System.Single) (pointValueX)), ((System.Single) (pointValueY)));
			list.Add(pointF);
		}
		return list;
	}
	
	/// <summary>
	/// Takes the minimum and maximum of x and y over all the points. Width and height are the max
	/// minus the min.
	/// </summary>
	private System.Drawing.RectangleF AddRectangle(System.Collections.ArrayList points)
	{
		// The minimums start at Single.MaxValue and the maximums at Single.MinValue, so the first
		// point sets all four.
		float x = System.Single.MaxValue;
		float y = System.Single.MaxValue;
		float num = System.Single.MinValue;
		float num2 = System.Single.MinValue;
		
		foreach (System.Drawing.PointF pointF in points)
		{
			x = System.Math.Min(pointF.X, x);
			y = System.Math.Min(pointF.Y, y);
			num = System.Math.Max(pointF.X, num);
			num2 = System.Math.Max(pointF.Y, num2);
		}
		return new System.Drawing.RectangleF(x, y, num - x, num2 - y);
	}
	
	/// <summary>
	/// Adds the roots of A·t² + B·t + C = 0. A negative discriminant means there are no real roots
	/// and nothing is added.
	/// </summary>
	private void  AddBezierParameters(double factorA, double factorB, double factorC)
	{
		double sqRt = getSqRt(factorA, factorB, factorC);
		if (sqRt < 0)
		{
			return ;
		}
		// When A is 0 the derivative is linear, with one root at -C/B. For example, y with
		// P=(0,1,1,0) gives A=0, B=-6, C=3, so t=0.5. When B is also 0, nothing is added.
		if (factorA == 0)
		{
			if (factorB != 0)
			{
				addParameter(- factorC / factorB);
			}
		}
		else if (sqRt == 0)
		{
			// A zero discriminant gives one double root, so it is added once.
			addParameter(getInflection(factorA, factorB, factorC, true));
		}
		else
		{
			addParameter(getInflection(factorA, factorB, factorC, true));
			addParameter(getInflection(factorA, factorB, factorC, false));
		}
	}
	
	private void  addParameter(double parameter)
	{
		// Roots outside [0, 1] lie off the segment and are dropped. The end values 0 and 1 are
		// kept.
		if (parameter < 0 || 1 < parameter)
		{
			return ;
		}
		parameters[pointCount] = parameter;
		pointCount++;
	}
}
