using System.Collections.Generic;
using ZenbeMex;
using GalnoRas.Metadata.Formats.Document;

#region Class CommentVisitor

internal sealed class CommentVisitor : DocumentVisitorBase
{
	/// <summary>
	/// Keyed by comment id. This map is the only set of comments that reading, updating and removal
	/// act on.
	/// </summary>
	private readonly Dictionary<int, Comment> _comments;
	private readonly WordCommentConverter _converter;

	public CommentVisitor()
	{
		_comments = new Dictionary<int, Comment>();
		_converter = new WordCommentConverter();
	}

	/// <summary>
	/// Built fresh on each call from the comments visited so far.
	/// </summary>
	public List<WordProcessingComment> GetComments()
	{
		var list = ReadComments();
		return list;
	}

	#region Document Visitor

	/// <summary>
	/// This method provides you with visiting logic.
	/// <para>For all nodes that are not processed here skipped <see cref="ZenbeMex.Node"/></para>
	/// </summary>
	/// <returns>The action the calling visitor must take when processing is complete.</returns>
	public override VisitorAction VisitCommentStart(ZenbeMex.Comment comment)
	{
		// A second comment with an id already seen is ignored, so the first instance wins.
		if (!_comments.ContainsKey(comment.Id))
		{
			_comments.Add(comment.Id, comment);
		}
		return base.VisitCommentStart(comment);
	}

	/// <summary>
	/// Removes all visited comments from the document.
	/// </summary>
	public override void RemoveAllComments()
	{
		foreach (var comment in _comments.Values)
		{
			comment.Remove();
		}
		// Cleared after removal, so later reads and updates see no comments.
		_comments.Clear();
	}

	#endregion

	#region Public Methods

	public void UpdateComments(WordProcessingComment[] comments)
	{
		if (comments != null)
		{
			foreach (WordProcessingComment comment in comments)
			{
				// Null entries, entries without data, and ids not met during the visit are
				// skipped.
				if (comment != null)
					if (comment.HasData() && _comments.ContainsKey(comment.Id))
					{
						comment.ResetStore();
						Comment wordComment = _comments[comment.Id];
						if (comment.Id == wordComment.Id)
						{
							_converter.ApplyTo(comment, wordComment);
						}
					}
			}
		}
	}

	#endregion

	#region Helpers

	List<WordProcessingComment> ReadComments()
	{
		List<WordProcessingComment> list = new List<WordProcessingComment>();

		foreach (KeyValuePair<int, Comment> pair in _comments)
		{
			// A comment that fails to convert is dropped silently, so the list can be shorter than
			// the number of visited comments.
			try
			{
				WordProcessingComment comment = _converter.ToMetadata(pair.Value);
				comment.ResetStore();
				list.Add(comment);
			}
			catch
			{
			}
		}

		return list;
	}

	#endregion
}

#endregion // Class CommentVisitor
