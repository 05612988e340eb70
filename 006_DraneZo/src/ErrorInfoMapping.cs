/// <summary>
/// Exposes ErrorRecord objects to the scripting engine. Five read-only properties each wrap one
/// record field with elfy, and a sixth name is bound to HandleArguments. Invoke builds a new
/// ErrorRecord from default ErrorRecordArgs and returns it through the same
/// CollectionWrapperFactory path that the other mappings use for FormInfo values.
/// </summary>
internal sealed class ErrorInfoMapping : StylePropertyGroupBase<ErrorRecord>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990691059);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Description()
	{
		return ResourceStrings.yfi(990691052);
	}

	protected override void RegisterMembers(PropertyCollectionBase<ErrorRecord>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990691024), ValueKind.ReadOnly, new PropertyGetter<ErrorRecord, CssValue>(GetMessage), null);
		registrar.elgc(ResourceStrings.yfi(990691014), ValueKind.ReadOnly, new PropertyGetter<ErrorRecord, CssValue>(GetFileName), null);
		registrar.elgc(ResourceStrings.yfi(990690613), ValueKind.ReadOnly, new PropertyGetter<ErrorRecord, CssValue>(GetLineNo), null);
		registrar.elgc(ResourceStrings.yfi(990690618), ValueKind.ReadOnly, new PropertyGetter<ErrorRecord, CssValue>(GetColNo), null);
		registrar.elgc(ResourceStrings.yfi(990690606), ValueKind.ReadOnly, new PropertyGetter<ErrorRecord, CssValue>(GetError), null);
		registrar.elgb(ResourceStrings.yfi(990690578), new PropertySetter<ErrorRecord, CssValue[]>(HandleArguments));
	}

	private CssValue GetMessage(ErrorRecord record)
	{
		return elfy(record.Message);
	}

	private CssValue GetFileName(ErrorRecord record)
	{
		return elfy(record.FileName);
	}

	private CssValue GetLineNo(ErrorRecord record)
	{
		return elfy(record.LineNo);
	}

	private CssValue GetColNo(ErrorRecord record)
	{
		return elfy(record.ColNo);
	}

	private CssValue GetError(ErrorRecord record)
	{
		return elfy(record.Error);
	}

	protected override CssValue Invoke(CssValue[] args)
	{
		ErrorRecord record = new ErrorRecord(new ErrorRecord.ErrorRecordArgs());
		// Viewing the record as FormInfo lets it enter the wrapper factory, which takes FormInfo
		// values.
		FormInfo info = record;
		if (info == null)
		{
			return null;
		}
		// eyxp pairs the value with the result of eeiq, and eyxn turns that pair into the CssValue
		// that is returned.
		return CollectionWrapperFactory.eyxp(info, eeiq()).eyxn();
	}

	private void HandleArguments(ErrorRecord record, CssValue[] args)
	{
	}
}
