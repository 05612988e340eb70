/*
 * Reads threaded comment authors from XML into the worksheet collection: ReadAuthors walks the
 * root's child elements and hands each threadedCommentAuthor element to ReadAuthor, which appends
 * a new author and fills it from the element's attributes.
 */
using System;
using Aspose.Cells;

/// <summary>
/// 线程评论作者表部分信息的读取器
/// </summary>
internal sealed class ThreadedCommentReader2
{
    [FieldFlag]
    private WorksheetCollection _worksheets;

	/// <summary>
	/// 线程评论作者表部分信息读取器构造函数
	/// 
	/// <param name="wsc">
	///            工作表集合
	/// </param>
	/// </summary>
	internal ThreadedCommentReader2(WorksheetCollection wsc)
    {
		_worksheets = wsc;
	}

	/// <summary>
	/// 读取线程评论作者信息的的函数
	/// 
	/// <param name="xar">
	///            XmlTokenReader类的对象
	/// </param>
	/// </summary>
	internal void ReadAuthors(XmlTokenReader xar)
    {
		xar.MoveToContent();
		// Steps past the root start tag so the loop visits its children.
		xar.Read();
		while (DocumentHelpers.AdvanceToStart(xar)) {
			if (xar.GetQualifiedName() == "threadedCommentAuthor") {
				ReadAuthor(xar);
			} else {
				xar.SkipElementContent();
			}
		}
	}


	/// <summary>
	/// 读取单个线程评论作者信息的函数
	/// 
	/// <param name="xar">
	///            XmlTokenReader类的对象
	/// </param>
	/// </summary>
	private void ReadAuthor(XmlTokenReader xar)
    {
		ThreadedCommentAuthor author = new ThreadedCommentAuthor();
		// The author is added before any attribute is read, so an element without attributes still
		// yields an empty author.
		_worksheets.ThreadedCommentAuthors.Add(author);
		if (xar.HasAttributes()) {
			while (xar.MoveToNextAttribute()) {
				// Attributes other than these four are ignored.
				String str = xar.GetQualifiedName();
				if (str == "id") {
					author.Id = xar.ReadValueString();
				} else if (str == "userId") {
					author.UserId = xar.ReadValueString();
				} else if (str == "userName") {
					author.UserName = xar.ReadValueString();
				} else if (str == "providerId") {
					author.ProviderId = xar.ReadValueString();
				}
			}
			// Returns from the attributes to the element so SkipElementContent skips the whole
			// element.
			xar.ResetToRoot();
		}
		xar.SkipElementContent();
	}
}
