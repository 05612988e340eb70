/// <summary>
/// Pairs a name with a PdfArray value, built directly or from a two-element array whose first item
/// becomes the name. Any other element count throws with the count appended, and ToPdfArray writes
/// the name then the value.
/// </summary>
internal sealed class NamedEntry
{
	private readonly NameObject name;

	private readonly PdfArray value;

	public NamedEntry(NameObject name, PdfArray value)
	{
		this.value = value;
		this.name = name;
	}

	public NamedEntry(PdfArray array)
	{
		if (array.ccta() != 2L)
		{
			string text = StringDecoder.cnxq(-1297144917);
			long count = array.ccta();
			throw new PdfException2(text + count.ToString());
		}
		name = new NameObject(array[0]);
		value = array[1];
	}

	public PdfArray GetValue()
	{
		return value;
	}

	public PdfArray ToPdfArray()
	{
		PdfArray result = new PdfArray(LengthMode.Variable);
		result.ccty(name);
		result.ccty(value);
		return result;
	}
}
