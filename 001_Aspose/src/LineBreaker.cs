/// <summary>
/// Cuts the next piece of text into font runs on the writer, stopping at a line break, '&amp;' or a
/// break point, and leaves the unconsumed remainder in text.
/// </summary>
internal sealed class LineBreaker : PathResolverBase
{
	public LineBreaker(HeaderFooterWriter writer)
	{
		this.resolverContext = writer;
	}

	public override BreakAction ResolvePath(ref string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			bool flag = text[i] == '\n' || text[i] == '\r';
			if (flag)
			{
				this.resolverContext.EmitFontRun();
				this.resolverContext.currentSection = this.resolverContext.acfe;
				// The delimiter stays at the front of the remainder so the next pass still sees
				// it.
				text = text.Substring(i);
				return BreakAction.OK;
			}
			if(text[i] == '&')
			{
				this.resolverContext.EmitFontRun();
				this.resolverContext.currentSection = this.resolverContext.acfe;
				text = text.Substring(i);
				return BreakAction.OK;
			}

			if (this.resolverContext.HasUnicodeText)
			{
				this.resolverContext.acfl += text[i].ToString();
				// Unicode text breaks only at '-' or space, and only once the accumulated run
				// measures wider than acfs; the break character itself is dropped.
				bool flag2 = (text[i] == '-' || text[i] == ' ') && SheetRenderUtils.MeasureTextSizeFloat(this.resolverContext.acfl, this.resolverContext.CurrentFont, this.resolverContext.acfy).Width > this.resolverContext.acfs;
				if (flag2)
				{
					this.resolverContext.EmitFontRun();
					this.resolverContext.currentSection = this.resolverContext.acfe;
					text = StringTable.xjd(-301373166) + text.Substring(i + 1);
					return BreakAction.OK;
				}
			}
			else
			{
				// Otherwise every '-', space or CJK or fullwidth character ends the pending run
				// and is emitted as a run of its own.
				bool flag3 = text[i] == '-' || text[i] == ' ' || LineBreaker.IsWideCharacter(text[i]);
				if (flag3)
				{
					this.resolverContext.EmitFontRun();
					this.resolverContext.acfl = text[i].ToString();
					this.resolverContext.EmitFontRun();
					text = text.Substring(i + 1);
					return BreakAction.OK;
				}
				this.resolverContext.acfl += text[i].ToString();
			}
		}
		this.resolverContext.EmitFontRun();
		text = string.Empty;
		return BreakAction.OK;
	}

	private static bool IsWideCharacter(char c)
	{
		return (c >= '\u2e80' && c <= '\u9fff') || (c >= '\uf900' && c <= '\ufaff') || (c >= '\uff00' && c <= '\uffef');
	}
}
