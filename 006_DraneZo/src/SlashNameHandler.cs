/// <summary>
/// Writes cykj and calls aflq when the current character is '/' and aflw('/') holds; otherwise
/// writes a string-table text and cykg, then calls aflr.
/// </summary>
internal sealed class SlashNameHandler : NameHandlerBase
{
	public override void ProcessName(TokenWriter writer, TokenReader reader)
	{
		if (reader.aflk() == 47)
		{
			if (reader.aflw('/'))
			{
				writer.bqps(NameHandlerBase.cykj);
				reader.aflq();
				return;
			}
		}
		writer.egmn(StringTable.amnu(-293435900));
		writer.bqps(NameHandlerBase.cykg);
		reader.aflr();
	}
}
