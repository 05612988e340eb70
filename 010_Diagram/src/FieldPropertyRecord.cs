/// <summary>
/// Reads one field's value from a record buffer, then resolves its unit formula. The read hook
/// hands the field's Value, the buffer and the names to UnitValueRecord with arguments 4, 0 and 14.
/// After reading, buffers shorter than 15 bytes stop there; otherwise byte 13 goes to
/// ResolveUnitFormula with the field's Ufev and, when the master shape has a field with the same
/// IX, that field's Ufev.
/// </summary>
internal sealed class FieldPropertyRecord : FormulaRecordReader
{
	private Aspose.Diagram.Field field;
	private byte[] data;
	private LocalizedNameCollection names;
	private DocumentContext2 context;

	public FieldPropertyRecord(DocumentContext2 context, Aspose.Diagram.Field field, byte[] data, LocalizedNameCollection names) : base(context, data, field.adrx(), 14)
	{
		this.field = field;
		this.data = data;
		this.context = context;
		this.names = names;
	}

	protected override void OnEndRead()
	{
	    if (data.Length < 15) {
		    return;
	    }

	    int format = data[13];
    	Aspose.Diagram.Field masterField = GetMasterShape() == null || GetMasterShape().Fields == null ? null : GetMasterShape().Fields.adsc(field.IX);
    	ResolveUnitFormula(field.Value.Ufev, masterField == null ? null : masterField.Value.Ufev, 0, format, 1);
    }

    protected override void __n7fb7938691605ba2e77dbec2()
	{
		ReadValueRecord();
	}

	private void ReadValueRecord()
	{
		new UnitValueRecord(context, field.Value, field.adrx(), data, names, 4, 0, 14).ProcessMode(default(ExecutionMode));
	}
}
