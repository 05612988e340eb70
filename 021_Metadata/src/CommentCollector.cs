/*
 * Strips and reads presentation comments through the document held by the base container. Execute
 * walks every comment author against every slide and removes each comment that slide returns for
 * that author. GetComments walks each author's own comment list and converts each comment with the
 * mapper.
 */
using System.Collections.Generic;
using Aspose.Slides;
using GalnoRas.Metadata.Formats.Document;

internal sealed class CommentCollector : MetadataNodeBase
{
	private readonly PresentationCommentMapper commentMapper;

	public CommentCollector(PresentationDocument document)
		: base(document)
	{
		commentMapper = new PresentationCommentMapper();
	}

	public override void Execute()
	{
		foreach (ICommentAuthor item in GetContainer().GetDocument().CommentAuthors)
		{
			System.Collections.Generic.IEnumerator<ISlide> enumerator2 = GetContainer().GetDocument().Slides.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					// A slide that returns a null array for this author is skipped.
					IComment[] slideComments = enumerator2.Current.GetSlideComments(item);
					if (slideComments != null)
					{
						foreach (IComment item2 in slideComments)
						{
							item2.Remove();
						}
					}
				}
			}
			finally
			{
				if (enumerator2 != null)
				{
					enumerator2.Dispose();
				}
			}
		}
	}

	public PresentationComment[] GetComments()
	{
		List<PresentationComment> list = new List<PresentationComment>();
		System.Collections.Generic.IEnumerator<IComment> enumerator2;
		foreach (ICommentAuthor item in GetContainer().GetDocument().CommentAuthors)
		{
			enumerator2 = item.Comments.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					IComment current = enumerator2.Current;
					// A comment the mapper cannot convert is dropped silently, so one bad comment
					// does not end the whole read.
					try
					{
						list.Add(commentMapper.ToPresentationComment(current));
					}
					catch
					{
					}
				}
			}
			finally
			{
				if (enumerator2 != null)
				{
					enumerator2.Dispose();
				}
			}
		}
		// No converted comments gives null, not an empty array, so callers must check for null.
		if (list.Count == 0)
		{
			return null;
		}
		return list.ToArray();
	}
}
