/// <summary>
/// Reads one payload message in ReadLink and, in Finish, passes it with Version to
/// builder.aist.aobb when it is non-null.
/// </summary>
internal sealed class ChartBlobSerializer : Record
{
	public ChartBlobSerializer()
	{
	}

	internal override void ReadLink(RecordReader4 reader, ParseToken token)
	{
		this.axch = PayloadMessage4.Read(reader);
	}

	internal override void Finish(ParseContext context, SheetTableBuilder builder)
	{
		if (this.axch != null)
		{
			builder.aist.aobb(this.Version, this.axch);
		}
	}
}
