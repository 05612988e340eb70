/// <summary>
/// Reads a comment record token by token to capture its text and payload, then adds a note at a
/// given row and column of the builder's target sheet. The note's text is a value resolved from the
/// payload's Code, then a separator string, then the read text. ImportFrom must run before
/// AddNoteAt; otherwise payload is null and reading its Code throws.
/// </summary>
internal sealed class CommentImporter
{
	private ParseContext context;
	private SheetTableBuilder builder;
	private string text;
	private System.DateTime date;
	private PayloadMessage4 payload;
	internal CommentImporter(ParseContext c, SheetTableBuilder e)
	{
		this.context = c;
		this.builder = e;
	}
	internal void AddNoteAt(int c, int e)
	{
		Aspose.Cells.Worksheet targetSheet = this.builder.TargetSheet;
		int index = targetSheet.ciym.Add(c, e);
		Aspose.Cells.Comment comment = targetSheet.ciym[index];
		comment.ccwk = this.context.asoj(this.payload.Code);
		comment.Note = comment.ccwk + StringTable.xjd(-301319411) + this.text;
	}
	internal void ImportFrom(ProtoRecord c, int e)
	{
		RecordReader4 reader = this.context.asoj(e, RecordId.Comment, c, true);
		if (reader == null)
		{
			return;
		}
		this.ReadRecords(reader, 1);
	}
	private void ReadRecords(RecordReader4 c, int e)
	{
		// A depth below 1 triggers bqzm first; ImportFrom passes 1, so the call is skipped there.
		if (e < 1)
		{
			c.bqzm();
		}
		// The loop runs until a token of kind 0. Kind 1 supplies the text, kind 3 the payload, and
		// any other kind is passed to bqyq; later tokens overwrite earlier values.
		while (true)
		{
			ParseToken token = c.bqyr();
			if (token.Kind == 0)
			{
				break;
			}
			if (token.Kind != 1)
			{
				if (token.Kind != 3)
				{
					c.bqyq(token.Payload);
				}
				else
				{
					this.payload = PayloadMessage4.Read(c);
				}
			}
			else
			{
				this.text = c.bqzb();
			}
		}
	}
}
