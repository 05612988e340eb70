/// <summary>
/// Fills a property object from a binary record. OnRead takes the id and name, then value, prompt,
/// label, format, sort key and type from fixed byte offsets, reading later cells only when the data
/// is long enough. OnEndRead then resolves each cell's formula, passing the master shape's property
/// with the same ID where one is available.
/// </summary>
internal sealed class PropReader : FormulaRecordReader
{
	private Aspose.Diagram.Prop prop;
	private BlockSegment segment;
	private byte[] data;
	private DocumentContext2 documentContext;
	private LocalizedNameCollection names;
	private StyleCollection2 styles;

	public PropReader(DocumentContext2 context, Aspose.Diagram.Prop prop, BlockSegment segment, LocalizedNameCollection names, StyleCollection2 styles)
		: base(context, segment.GetData(), prop.GetParent(), 36, names)
	{
		this.prop = prop;
		this.segment = segment;
		data = segment.GetData();
		documentContext = context;
		this.names = names;
		this.styles = styles;
	}

	protected override void OnEndRead()
	{
		// The flags are a 16-bit value at byte 32, so records shorter than 34 bytes skip formula
		// resolution.
		if (data.Length < 34)
		{
			return;
		}
		int flags = BinaryConverter.ReadInt16(data, 32);
		// Null when there is no master shape or it has no Props; otherwise whatever GetProp
		// returns for this ID.
		Aspose.Diagram.Prop masterProp = GetMasterShape() == null || GetMasterShape().Props == null ? null : GetMasterShape().Props.GetProp(prop.ID);
		// Each call gets a cell index and that cell's flag bit, e.g. the value uses index 0 and
		// bit 1, and the type uses index 5 and bit 32.
		ResolveUnitFormula(prop.Value.Ufev, masterProp == null ? null : masterProp.Value.Ufev, 0, flags, 1);
		ResolveUnitFormula(prop.Type.Ufe, masterProp == null ? null : masterProp.Type.Ufe, 5, flags, 32);
		ResolveUnitFormula(prop.Verify.Ufe, masterProp == null ? null : masterProp.Verify.Ufe, 6, flags, 128);
		ResolveUnitFormula(prop.Invisible.Ufe, masterProp == null ? null : masterProp.Invisible.Ufe, 7, flags, 64);
		ResolveUnitFormula(prop.LangID.Ufe, masterProp == null ? null : masterProp.LangID.Ufe, 14, flags, 16384);
		ResolveUnitFormula(prop.Calendar.Ufe, masterProp == null ? null : masterProp.Calendar.Ufe, 15, flags, 32768);
		// Prompt, label, format and sort key are resolved without a master counterpart.
		ResolveUnitReference(prop.Prompt.Ufev, 1);
		ResolveUnitReference(prop.Label.Ufev, 2);
		ResolveUnitReference(prop.Format.Ufe, 3);
		ResolveUnitReference(prop.SortKey.Ufev, 4);
	}

	protected override void OnRead()
	{
		ReadId();
		ReadValueField();
		ReadPrompt();
		ReadLabel();
		ReadFormat();
		ReadSortKey();
		ReadType();
		// Invisible sits at byte 26 and verify, language and calendar at bytes 27 to 30, so shorter records leave them
		// at their current values.
		if (GetData().Length > 26)
		{
			ReadInvisible();
			if (GetData().Length > 30)
			{
				ReadVerify();
				ReadLangId();
				ReadCalendar();
			}
		}
	}

	private void ReadId()
	{
		// Name and NameU come from the style entry with this id; when none matches they keep their
		// current values.
		prop.ID = segment.GetHeader().GetId();
		EntryData entry = styles.FindById((long)segment.GetHeader().GetId());
		if (entry != null)
		{
			prop.Name = entry.GetName();
			prop.NameU = entry.GetValue();
		}
	}

	private void ReadValueField()
	{
		new UnitValueRecord(documentContext, prop.Value, prop.GetParent(), data, names, 1, 0, 36).ProcessMode(ExecutionMode.Read);
	}

	private void ReadPrompt()
	{
		ReadValue(prop.Prompt, 9, 1);
	}

	private void ReadLabel()
	{
		ReadValue(prop.Label, 13, 2);
	}

	private void ReadFormat()
	{
		ReadValue(prop.Format, 17, 3);
	}

	private void ReadSortKey()
	{
		ReadValue(prop.SortKey, 21, 4);
	}

	private void ReadType()
	{
		// Type and calendar are single raw bytes, at 25 and 30, cast straight to their enums.
		prop.Type.Value = (Aspose.Diagram.TypePropValue)data[25];
	}

	private void ReadInvisible()
	{
		ReadValue(prop.Invisible, 26);
	}

	private void ReadVerify()
	{
		ReadValue(prop.Verify, 27);
	}

	private void ReadLangId()
	{
		ReadSizedValue(prop.LangID, 28);
	}

	private void ReadCalendar()
	{
		prop.Calendar.Value = (Aspose.Diagram.CalendarValue)data[30];
	}
}
