/// <summary>
/// Handles input that ReaderExtensions.TryMatchChar accepts at a marked cursor. BuildStyle pushes a
/// renderer-made script object holding the rest of the buffer from the mark, moves the mark to the
/// buffer end and returns SlotKey.KindFive.
/// </summary>
internal sealed class ActionHandler : PageElementHandler
{
	public override bool CanHandle(IDocumentModel2 model)
	{
		return ReaderExtensions.TryMatchChar(model.GetCursor().Mark());
	}

	public override SlotKey BuildStyle(IDocumentModel2 model)
	{
		using (TextCursor mark = model.GetCursor().Mark())
		{
			TextBuffer buffer = mark.GetSource();
			model.Process(default(IDelimiterRule));
			ComScriptObject scriptObject = model.GetRenderer().CreateScriptObject();
			model.PushNode(scriptObject).WithText(buffer.SliceFrom(mark.GetPosition())).Complete();
			mark.Seek(buffer.Length());
			return SlotKey.KindFive;
		}
	}
}
