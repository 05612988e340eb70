/*
 * Detects and parses a tag at the body's current spot. IsTagStart probes on a fork, while Parse
 * consumes the tag, runs the first Block link, and appends any leading spaces and the tag to the
 * scope's top target.
 */
using System.Linq;

internal sealed class TagRule : ParseNode
{
	public override bool IsTagStart(IDocumentModel document)
	{
		using SourceReader reader = document.GetBody().Fork(false);
		ParserUtil.SkipChars(reader, new char[] { ' ' });
		// 123 is '{', so after spaces the text must start with "{{".
		if (reader.Read() != 123)
		{
			return false;
		}
		if (reader.Read() != 123)
		{
			return false;
		}
		char value = reader.Read();
		switch (value)
		{
		case '<':
		case '%':
		{
			ParserUtil.SkipChars(reader, new char[] { ' ' });
			value = reader.Peek();
			if (!char.IsLetter(value) && value != '"' && value != '\'')
			{
				return value == '/';
			}
			return true;
		}
		default:
			return false;
		}
	}

	public override ParseResult Parse(IDocumentModel document)
	{
		SourceReader reader = document.GetBody();
		SourcePosition start = reader.GetPosition();
		int offset = reader.GetOffset();
		OptionalText leading = ParserUtil.SkipChars(reader, new char[] { ' ' });
		TagNode tag = TagParser.TryParse(start, reader, document.GetMetadata());
		if (tag != null)
		{
			ParseNode block = Enumerable.First(document.GetLinks(), (ParseNode n) => n is Block);
			((IMessageSink)document).Deliver(block);
			ParseResult result = block.Parse(document);
			// The target is taken after the block parses, so the leading text and the tag go to
			// whatever scope top that parse leaves.
			ParseTarget target = (ParseTarget)document.GetScope().Peek();
			if (!leading.IsEmpty())
			{
				target.Add(document.GetMetadata().CreateText(document.GetHeader(), leading));
			}
			target.Add(tag);
			return result;
		}
		// Rewinding undoes the skipped spaces.
		reader.Seek(offset);
		return ParseResult.None;
	}
}
