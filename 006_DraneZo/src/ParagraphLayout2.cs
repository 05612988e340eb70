/*
 * Lays out a list of paragraphs (text, images, tables, floating boxes, form fields, annotations,
 * graphs and formatted fragments) into a page area, top to bottom, and emits drawing operators
 * into a shared operator list. Layout walks the paragraphs by index while a cursor (currentX,
 * currentY) moves down from the top margin toward a bottom limit set by the footer offset and
 * footer height. It returns true when every paragraph fits and false when it must stop, after
 * removing the processed paragraphs so a later call can continue. Operators for keep-with-next
 * paragraphs are buffered and flushed once the chain ends. Footnotes and endnotes are laid out
 * into the page footer by nested instances of this class.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Drawing;
using DraneZo.Forms;
using DraneZo.Operators;
using DraneZo.Text;
using HorizontalAlignment = DraneZo.HorizontalAlignment;
using Rectangle = DraneZo.Rectangle;
using VerticalAlignment = DraneZo.VerticalAlignment;

internal sealed class ParagraphLayout2 : ICloneable
{
	/// <summary>
	/// Link annotations whose local target has no object yet, grouped by target page number;
	/// static, so shared by every instance.
	/// </summary>
	internal static Dictionary<int, List<LinkAnnotation>> pageLinks = new Dictionary<int, List<LinkAnnotation>>();

	private double topY;

	private double startY;

	private double currentY;

	private double currentX;

	private double leftX;

	/// <summary>
	/// Text fragments containing the total-pages field that were set aside because the page has no
	/// footer; static and shared across instances.
	/// </summary>
	internal static List<TextParagraphWriter> deferredFragments = new List<TextParagraphWriter>();

	private double maxRightX;

	private double rightLimit;

	/// <summary>
	/// Marker meaning a Y value has not been set; inlineBottomY starts with it and GetEndY compares
	/// against it.
	/// </summary>
	public static double UnsetY = -10000.0;

	/// <summary>
	/// Operators of paragraphs marked keep-with-next, held back until a paragraph that is not kept
	/// ends the chain.
	/// </summary>
	private readonly List<Operator> keptOperators = new List<Operator>();

	private readonly List<Heading> headings = new List<Heading>();

	/// <summary>
	/// Number of paragraphs whose operators sit in keptOperators; RemoveProcessedParagraphs uses it
	/// to leave those paragraphs in the list.
	/// </summary>
	private int keptCount;

	private readonly double areaWidth;

	private readonly double areaHeight;

	private double contentWidth;

	private double bottomY;

	private readonly HorizontalAlignment paragraphHorizontalAlignment;

	private bool done;

	private Paragraphs paragraphList;

	private bool atStart;

	private int currentIndex;

	private readonly List<Operator> operators;

	private double footerHeight;

	private ReleaseScope releaseScope;

	private readonly Page page;

	private readonly Table parentTable;

	private double inlineBottomY = UnsetY;

	private readonly MarginInfo marginInfo;

	private double inlineHeight;

	private readonly VerticalAlignment paragraphVerticalAlignment;

	private readonly bool applyRotation;

	private readonly bool textEmpty;

	private readonly bool insertToNewPage;

	private bool nextIsInline;

	private readonly bool imageEmpty;

	private readonly bool considerFooter;

	private readonly bool firstPage;

	/// <summary>
	/// The cursor starts inside the margins: with topPosition 800 and a top margin of 10, currentY
	/// and startY are 790. With width 500 and left/right margins of 20, contentWidth is 460.
	/// Rotation is applied only when there is no parent table and the first paragraph is not a
	/// table. Inside a table the right limit is the table's right edge, clipped to the page's right
	/// margin: width 300 at left 400 gives 700, but on a 612-wide page with margin 36 the limit is
	/// 576.
	/// </summary>
	public ParagraphLayout2(Page pageClass, Paragraphs paragraphs, List<Operator> ops, double width, double height, MarginInfo margin, double leftPosition, double topPosition, bool isFirstPage, bool isTextEmpty, bool isImageEmpty, bool consider_footer, HorizontalAlignment horizontalAlignment, bool isInNewPageEnabled, VerticalAlignment verticalAlignment, double footeroffset, Table table)
	{
		SetParagraphs(paragraphs);
		areaWidth = width;
		areaHeight = height;
		// A null margin is replaced by a default MarginInfo, so later code can read marginInfo
		// without null checks.
		if (margin == null)
		{
			marginInfo = new MarginInfo();
		}
		else
		{
			marginInfo = margin;
		}
		page = pageClass;
		operators = ops;
		imageEmpty = isImageEmpty;
		considerFooter = consider_footer;
		currentY = topPosition - marginInfo.Top;
		startY = currentY;
		topY = topPosition;
		currentX = leftPosition + marginInfo.Left;
		leftX = currentX;
		firstPage = isFirstPage;
		textEmpty = isTextEmpty;
		paragraphHorizontalAlignment = horizontalAlignment;
		insertToNewPage = isInNewPageEnabled;
		paragraphVerticalAlignment = verticalAlignment;
		contentWidth = width - (marginInfo.Left + marginInfo.Right);
		bottomY = footeroffset + marginInfo.Bottom;
		parentTable = table;
		applyRotation = (paragraphs.Count <= 0 || !(paragraphs[0] is Table)) && table == null;
		if (table == null)
		{
			rightLimit = pageClass.hjzx().Width - marginInfo.Right;
			return;
		}
		rightLimit = (width + leftPosition > pageClass.hjzx().Width - pageClass.PageInfo.Margin.Right) ? (pageClass.hjzx().Width - pageClass.PageInfo.Margin.Right) : (width + leftPosition);
	}

	internal bool IsDone()
	{
		return done;
	}

	internal void SetDone(bool value)
	{
		done = value;
	}

	private Rectangle GetContentRectangle()
	{
		// The right edge is the area's inner width measured from the current X, capped at
		// rightLimit. With currentX 72, areaWidth 500 and margins 20/20 it is 532, unless
		// rightLimit is lower. The bottom is GetBottomLimit.
		return new Rectangle(currentX, currentY, (currentX + areaWidth - marginInfo.Right - marginInfo.Left <= rightLimit) ? (currentX + areaWidth - marginInfo.Right - marginInfo.Left) : rightLimit, GetBottomLimit(), true);
	}

	private double GetBottomLimit()
	{
		// Picks the higher of bottomY and the footer height, except that a negative bottomY is
		// used as is. With bottomY 30 and footer height 50 the limit is 50; with bottomY 60 it is
		// 60; with bottomY -5 it stays -5.
		return (bottomY > GetFooterHeight() || bottomY < 0.0) ? bottomY : GetFooterHeight();
	}

	internal Paragraphs GetParagraphs()
	{
		return paragraphList;
	}

	internal void SetParagraphs(Paragraphs paragraphs)
	{
		paragraphList = paragraphs;
	}

	internal double GetMaxRightX()
	{
		return maxRightX;
	}

	internal double GetEndY()
	{
		// While inlineBottomY is unset the end is currentY; otherwise it is the lower of the two,
		// so with currentY 400 and inlineBottomY 380 the result is 380.
		return (!CommonHelpers.IsWithinEpsilon(inlineBottomY, UnsetY)) ? ((!(currentY < inlineBottomY)) ? inlineBottomY : currentY) : currentY;
	}

	internal void SetCurrentY(double value)
	{
		currentY = value;
	}

	internal bool IsAtStart()
	{
		return atStart;
	}

	private void SetAtStart(bool value)
	{
		atStart = value;
	}

	internal int GetCurrentIndex()
	{
		return currentIndex;
	}

	private void SetCurrentIndex(int value)
	{
		currentIndex = value;
	}

	internal List<Operator> GetOperators()
	{
		return operators;
	}

	/// <summary>
	/// Header and footer count only when this layout was created with consider_footer set; nested
	/// layouts can pass false and ignore them.
	/// </summary>
	private bool HasHeader()
	{
		if (!considerFooter)
		{
			return false;
		}
		return page.Header != null;
	}

	private bool HasFooter()
	{
		if (!considerFooter)
		{
			return false;
		}
		return page.Footer != null;
	}

	internal double GetFooterHeight()
	{
		return footerHeight;
	}

	internal void SetFooterHeight(double value)
	{
		footerHeight = value;
	}

	/// <summary>
	/// Adds a borderless link annotation over rect and gives it an action based on the hyperlink
	/// kind. A local link without a target object is only queued in pageLinks under its target page
	/// number and gets no action here. When the target is a placed TextFragment, the target's own
	/// link action points at that fragment's upper-right corner. Every link is also added to the
	/// collection reached through hiju().hiqb() when both exist.
	/// </summary>
	internal static void ApplyLinkAnnotation(Page pageClass, Rectangle rect, Hyperlink hyperlink)
	{
		LinkAnnotation linkAnnotation = new LinkAnnotation(pageClass, rect);
		linkAnnotation.Border = new Border(linkAnnotation);
		linkAnnotation.Border.Width = 0;
		pageClass.Annotations.Add(linkAnnotation);
		if (hyperlink is WebHyperlink)
		{
			linkAnnotation.Action = new GoToURIAction((hyperlink as WebHyperlink).Url);
			linkAnnotation.Action.__n54a660485a555d5b50373902(pageClass.hjxy);
		}
		else if (hyperlink is LocalHyperlink)
		{
			if ((hyperlink as LocalHyperlink).Target == null)
			{
				int targetPageNumber = (hyperlink as LocalHyperlink).TargetPageNumber;
				if (!pageLinks.ContainsKey(targetPageNumber))
				{
					pageLinks.Add(targetPageNumber, new List<LinkAnnotation>());
				}
				pageLinks[targetPageNumber].Add(linkAnnotation);
			}
			else
			{
				(hyperlink as LocalHyperlink).Target.hewg(linkAnnotation);
				if ((hyperlink as LocalHyperlink).Target is TextFragment textFragment && textFragment.Page != null)
				{
					(hyperlink as LocalHyperlink).Target.hewf().Action = new GoToAction(new XYZExplicitDestination(textFragment.Page, textFragment.Rectangle.URX, textFragment.Rectangle.URY, 0.0));
				}
			}
		}
		else if (hyperlink is FileHyperlink)
		{
			FileHyperlink fileHyperlink = hyperlink as FileHyperlink;
			linkAnnotation.Action = new LaunchAction(fileHyperlink.Path)
			{
				NewWindow = fileHyperlink.NewWindow
			};
		}
		if (hyperlink.hiju() != null && hyperlink.hiju().hiqb() != null)
		{
			hyperlink.hiju().hiqb().Add(linkAnnotation);
		}
	}

	/// <summary>
	/// Maps a paragraph type name to a new empty instance; unknown names return null, so callers
	/// must check the result.
	/// </summary>
	internal static BaseParagraph CreateByTagName(string typeName)
	{
		switch (typeName)
		{
		case "FloatingBox":
			return new FloatingBox();
		case "TextFragment":
			return new TextFragment();
		case "HtmlFragment":
			return new HtmlFragment(string.Empty);
		case "TeXFragment":
			return new TeXFragment(string.Empty);
		case "Heading":
			return new Heading();
		case "Table":
			return new Table();
		case "Image":
			return new Image();
		case "Graph":
			return new Graph();
		}
		return null;
	}

	/// <summary>
	/// Unlike CreateByTagName, an unknown shape name throws instead of returning null.
	/// </summary>
	internal static Shape CreateShape(string typeName)
	{
		switch (typeName)
		{
		case "Arc":
			return new Arc();
		case "Circle":
			return new Circle();
		case "Line":
			return new Line();
		case "Path":
			return new Path();
		case "Curve":
			return new Curve();
		case "Ellipse":
			return new Ellipse();
		case "Rectangle":
			return new DraneZo.Drawing.Rectangle();
		default:
			throw new Exception(string.Format("Undefined type: {0} in GraphProcessor", typeName));
		}
	}

	/// <summary>
	/// Places a footnote (footer true) or endnote marker after the last segment of textParagraph
	/// and lays out the note body into the page footer. It returns the marker's width, which
	/// LayoutTextFragment adds to the right extent. It returns 0 with no note, with an empty
	/// paragraph, or when the paragraph already spilled into hlzd().
	/// </summary>
	private double AddNote(ref TextParagraph textParagraph, TextBuilder tb, Note note, bool footer, out bool needSecondColumn)
	{
		needSecondColumn = false;
		if (note == null)
		{
			return 0.0;
		}
		if (textParagraph.hlzc().Count == 0)
		{
			return 0.0;
		}
		if (textParagraph.hlzd().Count > 0)
		{
			return 0.0;
		}
		TextSegment textSegment = textParagraph.hlzi();
		// The marker text is the note's own text or, failing that, the current paragraph index
		// plus one: the third paragraph (index 2) gets the marker "3".
		TextFragment textFragment = new TextFragment((note.Text != null) ? note.Text : (GetCurrentIndex() + 1).ToString());
		if (note.TextState != null)
		{
			textFragment.TextState.ApplyChangesFrom(note.TextState);
		}
		// The marker is set at half the font size of the last segment, so a 12-point line gets a
		// 6-point marker.
		textFragment.TextState.FontSize = textSegment.TextState.FontSize / 2f;
		// A page without a footer gets one here, using the page's left and right margins, so the
		// notes have a place to go.
		if (page.Footer == null)
		{
			page.Footer = new HeaderFooter();
			page.Footer.Margin.Left = page.PageInfo.Margin.Left;
			page.Footer.Margin.Right = page.PageInfo.Margin.Right;
		}
		Paragraphs paragraphs = footer ? page.Footer.hifi() : page.Footer.hifg();
		if (!textEmpty)
		{
			paragraphs.Add(textFragment);
			for (int i = 0; i < note.Paragraphs.Count; i++)
			{
				if (i == 0)
				{
					// Only the first note paragraph is made inline, so it continues on the
					// marker's line.
					note.Paragraphs[0].IsInLineParagraph = true;
				}
				paragraphs.Add(note.Paragraphs[i]);
			}
		}
		double num = 0.0;
		double width = ((parentTable != null) ? page.Rect.Width : areaWidth);
		// Existing footer content is laid out first, from the bottom of the last text segment, to
		// measure its height; that height becomes the offset under which the note layout starts.
		if (page.Footer.Paragraphs.Count > 0)
		{
			ParagraphLayout2 footerLayout = new ParagraphLayout2(page, page.Footer.Paragraphs, GetOperators(), width, areaHeight, new MarginInfo(), 0.0, textParagraph.hlzi().Rectangle.LLY, isFirstPage: true, isTextEmpty: true, isImageEmpty: true, consider_footer: true, HorizontalAlignment.Left, isInNewPageEnabled: false, VerticalAlignment.Top, 0.0, null);
			footerLayout.Layout();
			num = textParagraph.hlzi().Rectangle.LLY - footerLayout.GetEndY();
			page.Footer.hifl(num);
		}
		ParagraphLayout2 noteLayout = new ParagraphLayout2(page, paragraphs, GetOperators(), width, areaHeight, page.Footer.Margin, 0.0, textParagraph.hlzi().Rectangle.LLY, isFirstPage: true, isTextEmpty: true, isImageEmpty: true, consider_footer: true, HorizontalAlignment.Left, isInNewPageEnabled: false, VerticalAlignment.Top, num, null);
		// Footer flag hiez is set when the note layout did not finish.
		page.Footer.hiez(!noteLayout.Layout());
		if (footer)
		{
			if (noteLayout.GetMaxRightX() > page.Footer.hife())
			{
				page.Footer.hiff(noteLayout.GetMaxRightX());
			}
		}
		else if (noteLayout.GetMaxRightX() > page.Footer.hifc())
		{
			page.Footer.hifd(noteLayout.GetMaxRightX());
		}
		// The footer height is pinned 5 units below the last segment's bottom edge when footer
		// flag hiey is set.
		if (page.Footer.hiey())
		{
			SetFooterHeight(textParagraph.hlzi().Rectangle.LLY - 5.0);
		}
		Rectangle rectangle = GetContentRectangle();
		rectangle.LLX = textSegment.Rectangle.URX;
		rectangle.URY = textSegment.Rectangle.URY;
		rectangle.LLY = rectangle.URY - textFragment.TextState.FontSize;
		TextParagraph textParagraph2 = BuildParagraph(textFragment, rectangle);
		tb.AppendParagraph(textParagraph2);
		// The marker's rectangle is queued in footer list hifn; AddFooterNoteLink later consumes
		// it to create a link.
		page.Footer.hifn().Add(textParagraph2.TextRectangle);
		// If the marker does not fit on the line, its remainder is laid out from the left edge
		// below the line, and the cursor moves past it.
		if (textParagraph2.hlzd().Count > 0)
		{
			currentY -= textParagraph2.TextRectangle.Height + textParagraph.hlzc()[1].TextState.LineSpacing;
			needSecondColumn = true;
			rectangle.URY = textParagraph.hlzc()[1].Rectangle.LLY - textParagraph.hlzc()[1].TextState.LineSpacing;
			rectangle.LLY = bottomY;
			rectangle.LLX = leftX;
			textParagraph2 = BuildParagraph(textParagraph2.hlzd()[1], rectangle);
			currentX = rectangle.LLX + textParagraph2.TextRectangle.Width;
			currentY = currentY - textParagraph2.TextRectangle.Height;
			tb.AppendParagraph(textParagraph2);
		}
		num += textParagraph.hlzi().Rectangle.LLY - noteLayout.GetEndY();
		// The footer height only grows: it is raised to the measured note height num when that is
		// larger and footer flag hiey is not set.
		if (!page.Footer.hiey() && GetFooterHeight() < num)
		{
			SetFooterHeight((num > GetFooterHeight()) ? num : GetFooterHeight());
		}
		page.Footer.hifb(GetFooterHeight());
		return textParagraph2.hlzi().Rectangle.Width;
	}

	/// <summary>
	/// Replaces the #NP (total pages), #CP (current page) and #DATE fields in text. When page
	/// labels exist and one covers this page, the numbers are counted from the label's start and
	/// formatted in its style with its prefix. Example: label starts [0, 4], page Number 6 and 10
	/// pages: FindLabelIndex gives 1, so #CP is label(2) (6 - 4) and #NP is label(6) (10 - 4).
	/// Without a covering label the raw page number and page count are used. #DATE is the current
	/// date in short format.
	/// </summary>
	internal static string ReplacePageFields(string text, Page pageClass)
	{
		PageLabelCollection pageLabels = pageClass.hjxx.PageLabels;
		int[] pages = pageLabels.GetPages();
		if (pages.Length != 0 && FindLabelIndex(pageClass, pages) >= 0)
		{
			int num = FindLabelIndex(pageClass, pages);
			int num2 = pages[num];
			PageLabel label = pageLabels.GetLabel(num2);
			int value = pageClass.Number - num2;
			int value2 = ((num < pages.Length - 1) ? pages[num + 1] : pageClass.hjyw().Count) - num2;
			return text.Replace("#NP", label.Prefix + NumberingFormatter.FormatNumbering(label.NumberingStyle, value2)).Replace("#CP", label.Prefix + NumberingFormatter.FormatNumbering(label.NumberingStyle, value)).Replace("#DATE", DateTime.Now.ToString("d"));
		}
		return text.Replace("#NP", pageClass.hjyw().Count.ToString()).Replace("#CP", pageClass.Number.ToString()).Replace("#DATE", DateTime.Now.ToString("d"));
	}

	/// <summary>
	/// Returns the index of the last label start not greater than Number - 1, or -1 if every start
	/// is greater. Starts [0, 4] with Number 6: the loop stops at i = 2, which equals the length,
	/// so 1 is returned. Starts [3] with Number 1 gives -1.
	/// </summary>
	private static int FindLabelIndex(Page pageClass, int[] pageLabels)
	{
		int i;
		for (i = 0; i < pageLabels.Length && pageLabels[i] < pageClass.Number - 1; i++)
		{
		}
		if (pageLabels.Length == i || pageLabels[i] > pageClass.Number - 1)
		{
			i--;
		}
		return i;
	}

	/// <summary>
	/// Lays out one text fragment. Returns null when it fits and the walk should go on; returns
	/// true or false to end Layout with that result. The steps run in order: set up the release
	/// state, build the paragraph (possibly continuing an inline line), handle headings, add notes,
	/// emit text, then check for overflow.
	/// </summary>
	private bool? LayoutTextFragment(TextFragment textFragment)
	{
		textFragment.hlsx(page);
		bool flag = false;
		if (page.ProcessSpecialSymbols)
		{
			textFragment = ReplaceSpecialSymbols(textFragment, out flag);
		}
		OperatorList operatorList = new OperatorList();
		TextBuilder textBuilder = new TextBuilder(page, operatorList);
		RestoreReleaseState(textFragment, textBuilder);
		// When hlsz() is true the fragment's explicit Position moves the cursor; the Y is raised
		// by the fragment height so its top edge sits at YIndent.
		if (textFragment.hlsz())
		{
			Position position = textFragment.Position;
			currentX = position.XIndent;
			SetCurrentY(position.YIndent + textFragment.Rectangle.Height);
		}
		textFragment.hlsw(new Rectangle(currentX, currentY, 0.0, 0.0, true));
		// A fragment holding #NP without a footer is queued in deferredFragments and, further
		// down, is not appended to this page's text.
		if (flag)
		{
			deferredFragments.Add(new TextParagraphWriter(textFragment, GetContentRectangle(), page, insertToNewPage, paragraphHorizontalAlignment, paragraphVerticalAlignment, firstPage));
		}
		textFragment = LayoutInline(textFragment, textBuilder, out var textParagraph);
		if (!ProcessHeading(textFragment as Heading, ref textParagraph))
		{
			return false;
		}
		bool needSecondColumn;
		AddNote(ref textParagraph, textBuilder, textFragment.EndNote, footer: false, out needSecondColumn);
		// Only the footnote's marker width counts toward the right extent; the endnote's result is
		// ignored.
		double num = AddNote(ref textParagraph, textBuilder, textFragment.FootNote, footer: true, out needSecondColumn);
		if (!textEmpty)
		{
			if (!flag)
			{
				textBuilder.AppendParagraph(textParagraph);
			}
			textFragment.hewi(page, textParagraph.TextRectangle);
			AddFooterNoteLink();
		}
		ApplySegmentsPage(textParagraph);
		SaveReleaseState(textBuilder);
		Rectangle textRectangle = textParagraph.TextRectangle;
		// Overflow happens when the text has no height or when its bottom, including margins,
		// would pass the bottom limit. With currentY 100, height 40 and margins 5 + 5, the bottom
		// reaches 50, which is below a limit of 60.
		if (textRectangle.Height == 0.0 || currentY - (textRectangle.Height + textFragment.Margin.Top + textFragment.Margin.Bottom) < GetBottomLimit())
		{
			return HandleOverflow(textFragment, textRectangle, textParagraph);
		}
		AppendOperators(operatorList, textFragment.IsKeptWithNext);
		// A paragraph that spilled into hlzd() has its remainder inserted into the list, and
		// Layout ends with false.
		if (!InsertSecondColumn(textParagraph.hlzd()))
		{
			return false;
		}
		TextSegment textSegment = textParagraph.hlzi();
		Rectangle rectangle = textSegment.Rectangle;
		double right = rectangle.URX + textFragment.Margin.Right + num;
		if (right > maxRightX)
		{
			maxRightX = right;
		}
		AdvancePosition(textFragment, needSecondColumn, right, textRectangle, rectangle, textSegment);
		return null;
	}

	/// <summary>
	/// For an inline successor X moves to the right end of this text (unless a second column was
	/// started) and Y moves to the last line's LLY plus hmej(). In a table Y instead moves down by
	/// the height minus hmej(), and inlineBottomY records the bottom. Otherwise Y moves down by the
	/// height plus the top margin, and X goes back to the left edge.
	/// </summary>
	private void AdvancePosition(TextFragment fragment, bool needSecondColumn, double textParagraphRight, Rectangle paragraphRectangle, Rectangle lastSegmentRectangle, TextSegment lastSegment)
	{
		if (nextIsInline)
		{
			if (!needSecondColumn)
			{
				currentX = textParagraphRight;
			}
			inlineHeight = paragraphRectangle.Height;
			if (parentTable == null)
			{
				currentY = lastSegmentRectangle.LLY + lastSegment.hmej();
			}
			else
			{
				currentY -= paragraphRectangle.Height - lastSegment.hmej();
				inlineBottomY = currentY - paragraphRectangle.Height - marginInfo.Bottom;
			}
		}
		else
		{
			currentY -= paragraphRectangle.Height + fragment.Margin.Top;
			currentX = leftX;
		}
	}

	/// <summary>
	/// Each overflow fragment is inserted right after the current index, in order, with headings
	/// taken out of lists. The index then steps past the current paragraph, so it is not removed
	/// twice. Y goes to the bottom limit, and the false result makes Layout stop here.
	/// </summary>
	private bool InsertSecondColumn(TextFragmentCollection textParagraphSecondColumn)
	{
		if (textParagraphSecondColumn.Count == 0)
		{
			return true;
		}
		if (!textEmpty)
		{
			int num = 0;
			foreach (TextFragment item in textParagraphSecondColumn)
			{
				BaseParagraph baseParagraph = item;
				num++;
				GetParagraphs().Insert(GetCurrentIndex() + num, baseParagraph);
				if (baseParagraph is Heading heading)
				{
					heading.IsInList = false;
				}
			}
			int value = GetCurrentIndex();
			SetCurrentIndex(value + 1);
		}
		currentY = GetBottomLimit();
		return false;
	}

	/// <summary>
	/// Keep-with-next operators are buffered. Others go straight out; on a rotated page they are
	/// wrapped in save/restore with the page rotation matrix, so the transform does not affect
	/// later operators.
	/// </summary>
	private void AppendOperators(OperatorList builder, bool isKeptWithNext)
	{
		if (isKeptWithNext)
		{
			keptOperators.AddRange(builder.GetOperators());
			keptCount++;
		}
		else
		{
			if (page.Rotate != Rotation.None)
			{
				GetOperators().Add(new GSave());
				GetOperators().Add(new ConcatenateMatrix(page.RotationMatrix));
			}
			GetOperators().AddRange(builder.GetOperators());
			if (page.Rotate != Rotation.None)
			{
				GetOperators().Add(new GRestore());
			}
		}
	}

	/// <summary>
	/// Returns true only for a zero-height first paragraph when imageEmpty is set; every other case
	/// returns false, which stops the page. The first paragraph marks atStart. A heading that is
	/// not split, with a TOC page and no TocInfo on this page, drops the last paragraph of that TOC
	/// page before returning.
	/// </summary>
	private bool? HandleOverflow(TextFragment fragment, Rectangle textParagraphRectangle, TextParagraph textParagraph)
	{
		if (GetCurrentIndex() == 0)
		{
			SetAtStart(value: true);
		}
		if (imageEmpty && textParagraphRectangle.Height == 0.0 && GetCurrentIndex() == 0)
		{
			return true;
		}
		if (!(fragment is Heading heading))
		{
			return false;
		}
		if (page.TocInfo != null || textParagraph.hlzd().Count != 0)
		{
			return false;
		}
		if (heading.TocPage == null)
		{
			return false;
		}
		Paragraphs paragraphs = heading.TocPage.Paragraphs;
		if (paragraphs.Count > 0 && page.TocInfo == null)
		{
			paragraphs.Remove(paragraphs[paragraphs.Count - 1]);
		}
		return false;
	}

	/// <summary>
	/// Saves the name and value from the builder's nested state in releaseScope, only when both are
	/// set (name not null, value not int.MinValue). The count is bxnl() - 1 plus the current number
	/// of operators, an index into the operator list that RestoreReleaseState uses.
	/// </summary>
	private void SaveReleaseState(TextBuilder tb)
	{
		if (tb.hlom().gxaj().bxkt() == null || tb.hlom().gxaj().bxkv() == int.MinValue)
		{
			return;
		}
		releaseScope.SetName(tb.hlom().gxaj().bxkt());
		releaseScope.SetLastValue(tb.hlom().gxaj().bxkv());
		if (tb.hlom().gxaj().bxkr() != null)
		{
			releaseScope.SetCount(tb.hlom().gxaj().bxkr().bxnl() - 1 + GetOperators().Count);
		}
	}

	/// <summary>
	/// Gives every segment of the entry at index 1 of hlzc() this page.
	/// </summary>
	private void ApplySegmentsPage(TextParagraph textParagraph)
	{
		TextFragmentCollection textFragmentCollection = textParagraph.hlzc();
		if (textFragmentCollection.Count != 0)
		{
			foreach (TextSegment segment in textFragmentCollection[1].Segments)
			{
				segment.hmes(page);
			}
		}
	}

	/// <summary>
	/// Consumes one queued footnote rectangle: a borderless link over it jumps to the upper-right
	/// corner of the current content area.
	/// </summary>
	private void AddFooterNoteLink()
	{
		if (!HasFooter() || page.Footer.hifn().Count == 0)
		{
			return;
		}
		Rectangle rectangle = page.Footer.hifn()[0];
		LinkAnnotation linkAnnotation = new LinkAnnotation(page, rectangle);
		linkAnnotation.Border = new Border(linkAnnotation);
		linkAnnotation.Border.Width = 0;
		page.Annotations.Add(linkAnnotation);
		linkAnnotation.Action = new GoToAction(new XYZExplicitDestination(page, GetContentRectangle().URX, GetContentRectangle().URY, 0.0));
		page.Footer.hifn().Remove(rectangle);
	}

	/// <summary>
	/// For a heading, takes the values hmdo() and hmdq() from the first segment of each fragment
	/// that has segments, passes them to the heading's hihg with the cursor and area, and replaces
	/// textParagraph with the result. Returns false when that result is null, which makes
	/// LayoutTextFragment end the page.
	/// </summary>
	private bool ProcessHeading(Heading childHeading, ref TextParagraph textParagraph)
	{
		if (childHeading == null)
		{
			return true;
		}
		string text = null;
		int num = -1;
		if (textParagraph.hlzc() != null)
		{
			foreach (TextFragment item in textParagraph.hlzc())
			{
				if (item.Segments == null)
				{
					continue;
				}
				foreach (TextSegment segment in item.Segments)
				{
					text = segment.hmdo();
					num = segment.hmdq();
					break;
				}
			}
		}
		if (textParagraph.hlzc().Count > 0)
		{
			textParagraph = childHeading.hihg(currentX, ref currentY, GetContentRectangle(), marginInfo, areaWidth, contentWidth, headings, page, num, text);
		}
		return textParagraph != null;
	}

	/// <summary>
	/// Builds the paragraph in the content rectangle. If it holds more than one line and is an
	/// inline paragraph starting right of the left edge, it is rebuilt from currentX with height
	/// hlzj(). The part that fits is emitted, Y drops by hmej(), and the remainder is rebuilt from
	/// the left edge. The returned fragment is the first remaining fragment, or the original one
	/// when there is no remainder.
	/// </summary>
	private TextFragment LayoutInline(TextFragment textFragment, TextBuilder tb, out TextParagraph textParagraph)
	{
		textParagraph = BuildParagraph(textFragment, GetContentRectangle());
		Rectangle textRectangle = textParagraph.TextRectangle;
		if (textParagraph.hlzc().Count == 0 || textRectangle.Height <= textParagraph.hlzi().hmej())
		{
			return textFragment;
		}
		// Any text taller than one line counts as reaching the right limit.
		maxRightX = rightLimit;
		if (!textFragment.IsInLineParagraph || currentX == leftX)
		{
			return textFragment;
		}
		textParagraph = BuildParagraph(textFragment, new Rectangle(currentX, currentY, rightLimit, currentY - textParagraph.hlzj(), true));
		textFragment.hewi(page, textRectangle);
		TextFragmentCollection textFragmentCollection = textParagraph.hlzd();
		if (textFragmentCollection.Count == 0)
		{
			return textFragment;
		}
		currentX = leftX;
		if (!textEmpty)
		{
			tb.AppendParagraph(textParagraph);
		}
		if (textParagraph.hlzc().Count > 0)
		{
			currentY -= textParagraph.hlzi().hmej();
		}
		textParagraph = BuildParagraph(textFragmentCollection[1], new Rectangle(currentX, currentY, rightLimit, GetBottomLimit(), true));
		TextFragmentCollection textFragmentCollection2 = textParagraph.hlzc();
		if (textFragmentCollection2.Count > 0)
		{
			textFragment = textFragmentCollection2[1];
		}
		return textFragment;
	}

	/// <summary>
	/// Applies a saved name and value to the new builder. When the fragment's segment at index 1
	/// carries the same name and value, the operator at the saved index is removed.
	/// </summary>
	private void RestoreReleaseState(TextFragment textFragment, TextBuilder tb)
	{
		if (releaseScope != null && releaseScope.Name() != null && releaseScope.LastValue() != int.MinValue)
		{
			tb.hlom().gxaj().bxku(releaseScope.Name());
			tb.hlom().gxaj().bxkw(releaseScope.LastValue());
			if (textFragment.Segments != null && textFragment.Segments.Count > 0 && textFragment.Segments[1].hmdo() == releaseScope.Name() && textFragment.Segments[1].hmdq() == releaseScope.LastValue())
			{
				GetOperators().RemoveAt(releaseScope.Count());
			}
		}
	}

	/// <summary>
	/// Fragments with tab stops are returned unchanged. A fragment with #NP and no footer is
	/// flagged for deferral instead of filled in. Otherwise a clone gets its fields replaced, so
	/// the source fragment keeps its text.
	/// </summary>
	private TextFragment ReplaceSpecialSymbols(TextFragment textParagraph, out bool hasFootEndNotes)
	{
		hasFootEndNotes = false;
		if (textParagraph.TextState.TabStops != null)
		{
			return textParagraph;
		}
		string text = textParagraph.Text;
		bool flag = text.Contains("#NP");
		if (flag || text.Contains("#CP") || text.Contains("#DATE"))
		{
			if (!HasFooter() && flag && !textEmpty)
			{
				hasFootEndNotes = true;
			}
			else
			{
				textParagraph = (TextFragment)textParagraph.Clone();
				textParagraph.Text = ReplacePageFields(text, page);
			}
		}
		return textParagraph;
	}

	/// <summary>
	/// Line annotations take their size from their appearance box and advance Y by the vertical
	/// distance between their endpoints; other annotations advance by their Height. The rectangle
	/// is anchored at the cursor's top-left.
	/// </summary>
	private void LayoutAnnotation(Annotation annotation)
	{
		double width;
		double height;
		double num;
		if (!(annotation is LineAnnotation lineAnnotation))
		{
			width = annotation.heaw();
			height = annotation.heax();
			num = annotation.Height;
		}
		else
		{
			width = lineAnnotation.NormalAppearance.BBox.Width;
			height = lineAnnotation.NormalAppearance.BBox.Height;
			num = Math.Abs(lineAnnotation.Starting.Y - lineAnnotation.Ending.Y);
		}
		Rectangle rect = new Rectangle(currentX, currentY, currentX + width, currentY - height, true);
		annotation.Initialize(page, rect);
		annotation.__n1331be99c284a661f1962ddb(page, rect);
		if (!textEmpty)
		{
			page.Annotations.Add(annotation);
		}
		currentY -= num;
		if (!nextIsInline)
		{
			currentX = leftX;
		}
	}

	/// <summary>
	/// Places a form field at the cursor; Y is advanced by the caller. A non-radio field with no
	/// name gets "Field" plus a new GUID, so its name is unique.
	/// </summary>
	private void LayoutField(Field formField)
	{
		if (!formField.IsSharedField)
		{
			formField = formField.__naf564ce9e30256f4089733b0();
		}
		Rectangle rect = new Rectangle(currentX, currentY, currentX + formField.heaw(), currentY - formField.heax(), true);
		if (!(formField is RadioButtonOptionField))
		{
			Field field = formField;
			string partialName = field.PartialName;
			Guid guid;
			if (partialName == null)
			{
				Field field2 = field;
				string value = "Field";
				guid = Guid.NewGuid();
				field2.PartialName = value + guid.ToString();
			}
		}
		formField.Initialize(page, rect);
		formField.__n4cf802d6c65eef79599fc4a4();
		// The group of a radio option is added to the form only if no field with its name is
		// registered yet, so several options share one group. A caption is laid out 5 units right
		// of the button, centered vertically in the button's height.
		if (formField is RadioButtonOptionField)
		{
			RadioButtonOptionField radioButtonOptionField = formField as RadioButtonOptionField;
			RadioButtonField radioButtonField = radioButtonOptionField.hhwx;
			if (!textEmpty && page.hjxx.Form.hhte(radioButtonField.PartialName) == null)
			{
				page.hjxx.Form.Add(radioButtonField, page.Number);
			}
			formField.__n4cf802d6c65eef79599fc4a4();
			if (radioButtonOptionField.Caption != null)
			{
				TextFragment childFragment = radioButtonOptionField.Caption;
				OperatorList operatorList = new OperatorList();
				TextBuilder tb = new TextBuilder(page, operatorList);
				TextParagraph textParagraph = BuildParagraph(childFragment, new Rectangle(currentX + radioButtonOptionField.Width + 5.0, currentY, currentX + areaWidth, currentY - radioButtonOptionField.Height, true));
				textParagraph.HorizontalAlignment = paragraphHorizontalAlignment;
				textParagraph.VerticalAlignment = VerticalAlignment.Center;
				if (!textEmpty)
				{
					tb.AppendParagraph(textParagraph);
				}
				GetOperators().AddRange(operatorList.GetOperators());
			}
		}
		else if (!textEmpty)
		{
			page.hjxx.Form.Add(formField, page.Number);
		}
	}

	/// <summary>
	/// Removes processed paragraphs from the front but keeps the last keptCount of them, which are
	/// still waiting for their operators. With start 5 and keptCount 2, indexes 2, 1, 0 are removed
	/// from the highest down, so the lower indexes stay valid. The former indexes 3, 4 and 5 now
	/// lead the list.
	/// </summary>
	private void RemoveProcessedParagraphs(int start)
	{
		if (textEmpty)
		{
			return;
		}
		if (start > GetParagraphs().Count)
		{
			GetParagraphs().Clear();
		}
		else
		{
			int num = start - keptCount;
			if (num > 0)
			{
				for (int num2 = num - 1; num2 >= 0; num2--)
				{
					GetParagraphs().Remove(GetParagraphs()[num2]);
				}
			}
		}
		for (int i = 0; i < keptCount; i++)
		{
			// A kept HTML fragment with an empty hhnc() list gets hhnf(false); otherwise the
			// buffered operators are flushed.
			if (GetParagraphs()[i] is HtmlFragment htmlFragment)
			{
				if (htmlFragment.hhnc().Count == 0)
				{
					htmlFragment.hhnf(value: false);
				}
				else
				{
					FlushKeptOperators();
				}
			}
		}
	}

	/// <summary>
	/// Moves buffered operators to the output in their original order and resets the keep chain,
	/// including the list of pending headings.
	/// </summary>
	private void FlushKeptOperators()
	{
		GetOperators().AddRange(keptOperators);
		keptOperators.Clear();
		headings.Clear();
		keptCount = 0;
	}

	/// <summary>
	/// Walks the paragraphs from index 0 and dispatches each by type; the finally block cleans up
	/// on every exit. The release scope is reset and entered on each call and left in finally.
	/// </summary>
	public bool Layout()
	{
		BaseParagraph baseParagraph = null;
		releaseScope = ReleaseScope.Attach(page.hjxy.__nc5825a50a02961b3892fcc36());
		releaseScope.Reset();
		releaseScope.Enter();
		if (!IsDone())
		{
			// The 90 and 270 degree matrices rotate and then shift by the page width or height so
			// content stays on the page; 180 degrees is built from a vertical and a horizontal
			// flip. The 90 and 270 cases need applyRotation.
			switch (page.Rotate)
			{
			case Rotation.on90:
				if (applyRotation)
				{
					GetOperators().Add(new ConcatenateMatrix(0.0, 1.0, -1.0, 0.0, page.Rect.Width, 0.0));
				}
				break;
			case Rotation.on270:
				if (applyRotation)
				{
					GetOperators().Add(new ConcatenateMatrix(0.0, -1.0, 1.0, 0.0, 0.0, page.Rect.Height));
				}
				break;
			case Rotation.on180:
				GetOperators().Add(new ConcatenateMatrix(1.0, 0.0, 0.0, -1.0, 0.0, page.Rect.Height));
				GetOperators().Add(new ConcatenateMatrix(-1.0, 0.0, 0.0, 1.0, page.Rect.Width, 0.0));
				break;
			}
		}
		bool result = false;
		if (page.hjzy())
		{
			return result;
		}
		int num = 0;
		int num2 = 0;
		try
		{
			SetCurrentIndex(0);
			while (true)
			{
				if (GetCurrentIndex() >= GetParagraphs().Count)
				{
					result = true;
					return true;
				}
				// The operator count before each paragraph lets finally tell whether this
				// paragraph added output.
				num = GetOperators().Count;
				baseParagraph = GetParagraphs()[GetCurrentIndex()];
				if (baseParagraph != null)
				{
					if (baseParagraph.hewf() != null)
					{
						// A paragraph that is a link target gets an action pointing at the cursor
						// where it starts.
						baseParagraph.hewf().Action = new GoToAction(new XYZExplicitDestination(page, currentX, currentY, 0.0));
					}
					nextIsInline = GetCurrentIndex() < GetParagraphs().Count - 1 && GetParagraphs()[GetCurrentIndex() + 1].IsInLineParagraph;
					// A paragraph that must start a new page or column stops the walk, unless it
					// is first; it stays in the list for the next call.
					if ((baseParagraph.IsInNewPage || baseParagraph.IsFirstParagraphInColumn) && GetCurrentIndex() > 0)
					{
						return false;
					}
					// A top margin at least as tall as the page body could never fit, so it is
					// zeroed and the page ends, letting the paragraph be placed on the next call.
					if (baseParagraph.Margin.Top != 0.0 && baseParagraph.Margin.Top >= page.PageInfo.PureHeight)
					{
						baseParagraph.Margin.Top = 0.0;
						return false;
					}
					if (baseParagraph.Margin.Bottom != 0.0 && baseParagraph.Margin.Bottom >= page.PageInfo.PureHeight)
					{
						baseParagraph.Margin.Bottom = 0.0;
					}
					if (baseParagraph is Image)
					{
						Image image = baseParagraph as Image;
						if (image.Title != null)
						{
							// Titles are inserted right after their image or graph, so they are
							// laid out next.
							GetParagraphs().Insert(GetCurrentIndex() + 1, image.Title);
						}
						// The first-image flag is true only for the first image of this call, and
						// only when imageEmpty is set. Extra images returned in paragraphs are
						// inserted after the current one, in order.
						if (!image.hikx(ref currentX, ref maxRightX, ref currentY, imageEmpty && num2++ == 0, marginInfo, contentWidth, areaHeight, page, GetOperators(), textEmpty, nextIsInline, HasFooter(), out var paragraphs, GetFooterHeight(), bottomY, GetCurrentIndex(), leftX))
						{
							return false;
						}
						if (paragraphs != null)
						{
							for (int i = 0; i < paragraphs.Count; i++)
							{
								Image value = paragraphs[i] as Image;
								GetParagraphs().Insert(GetCurrentIndex() + i + 1, value);
							}
						}
						if (!nextIsInline)
						{
							currentX = leftX;
						}
					}
					else
					{
						if (baseParagraph is FloatingBox)
						{
							if (!(baseParagraph as FloatingBox).hhmy(ref currentX, ref currentY, areaHeight, areaWidth, marginInfo, page, GetBottomLimit(), GetOperators(), HasFooter() || HasHeader()))
							{
								return false;
							}
						}
						else if (baseParagraph is TextFragment)
						{
							bool? flag = LayoutTextFragment(baseParagraph as TextFragment);
							if (flag.HasValue)
							{
								return flag.Value;
							}
						}
						else if (baseParagraph is Table)
						{
							Table table = baseParagraph as Table;
							table.hkzo(parentTable);
							double num3 = currentX;
							// When the table does not fit, its top margin is cleared for the next
							// page, and the result is true only if the table was not broken.
							// Otherwise X returns to its value before the table.
							if (!table.hlat(ref currentX, ref currentY, textEmpty, contentWidth, GetBottomLimit(), page, considerFooter, GetOperators()))
							{
								table.Margin.Top = 0.0;
								return !table.IsBroken;
							}
							currentX = num3;
						}
						else if (baseParagraph is Field)
						{
							Field formField = baseParagraph as Field;
							LayoutField(formField);
							currentY -= formField.Height;
						}
						else if (baseParagraph is Annotation)
						{
							Annotation annotation = baseParagraph as Annotation;
							LayoutAnnotation(annotation);
						}
						else
						{
							if (baseParagraph is Graph)
							{
								Graph graph = baseParagraph as Graph;
								if (graph.Title != null)
								{
									GetParagraphs().Insert(GetCurrentIndex() + 1, graph.Title);
								}
								if (!graph.hfyg(ref currentX, ref currentY, nextIsInline, GetOperators(), page))
								{
									return false;
								}
							}
							else if (baseParagraph is FormattedFragment && !(baseParagraph as FormattedFragment).hhnk(ref currentX, ref currentY, startY, textEmpty, areaWidth, GetBottomLimit(), GetOperators(), keptOperators, ref keptCount, page, marginInfo, parentTable, ref inlineHeight, nextIsInline, HasHeader() || HasFooter()))
							{
								return false;
							}
						}
					}
					// Every paragraph's bottom margin is taken off after it; a non-kept paragraph
					// ends any keep chain and flushes its operators.
					currentY -= baseParagraph.Margin.Bottom;
					if (keptCount > 0 && !baseParagraph.IsKeptWithNext)
					{
						FlushKeptOperators();
					}
				}
				int value2 = GetCurrentIndex();
				SetCurrentIndex(value2 + 1);
			}
		}
		finally
		{
			// Kept operators are flushed if this paragraph emitted output, or if the index equals
			// keptCount.
			if ((keptOperators.Count > 0 && GetOperators().Count > num) || GetCurrentIndex() == keptCount)
			{
				FlushKeptOperators();
			}
			// On an unfinished layout with an open keep chain, headings are taken out of their TOC
			// pages so the later layout can add them.
			if (!result && headings.Count > 0)
			{
				foreach (Heading item in headings)
				{
					if (item.TocPage != null && keptCount > 0)
					{
						item.TocPage.Paragraphs.Remove(item);
					}
				}
			}
			// A note separator line is drawn at topY + 1 from the left page margin to the footer's
			// hife() X, only at top level and when that value is nonzero.
			if (HasFooter() && !textEmpty && page.Footer.hife() != 0.0 && parentTable == null)
			{
				Table.hkzx(GetOperators(), page.NoteLineStyle, new Point(page.PageInfo.Margin.Left, topY + 1.0), new Point(page.Footer.hife(), topY + 1.0));
			}
			if (result)
			{
				currentY -= marginInfo.Bottom;
			}
			// On failure the processed paragraphs are dropped, so the next call begins with the
			// paragraph that did not fit.
			if (!textEmpty && !result)
			{
				RemoveProcessedParagraphs(GetCurrentIndex());
			}
			releaseScope.Leave();
		}
	}

	private TextParagraph BuildParagraph(TextFragment textFragment, Rectangle textRect)
	{
		return BuildParagraph(textFragment, textRect, page, insertToNewPage, paragraphHorizontalAlignment, paragraphVerticalAlignment, firstPage);
	}

	/// <summary>
	/// Builds a TextParagraph for a fragment inside textRect. Page default styles are applied to
	/// segments when hmkt() is true for the segment style and false for the page default. Wrapping
	/// is by words on the first page and disabled otherwise, unless the fragment sets a mode.
	/// EndEdit runs even when building throws.
	/// </summary>
	internal static TextParagraph BuildParagraph(TextFragment textFragment, Rectangle textRect, Page pageClass, bool insertToNewPage, HorizontalAlignment paragraghHorizontalAlignment, VerticalAlignment paragraghVerticalAlignment, bool isFirstPage)
	{
		TextParagraph textParagraph = new TextParagraph();
		try
		{
			if (!pageClass.PageInfo.DefaultTextState.hmkt())
			{
				foreach (TextSegment segment in textFragment.Segments)
				{
					if (segment.TextState.hmkt())
					{
						segment.TextState.ApplyChangesFrom(pageClass.PageInfo.DefaultTextState);
					}
				}
			}
			textParagraph.BeginEdit();
			textParagraph.HorizontalAlignment = (insertToNewPage ? paragraghHorizontalAlignment : textFragment.HorizontalAlignment);
			textParagraph.VerticalAlignment = paragraghVerticalAlignment;
			textParagraph.Rectangle = textRect;
			// A heading's right margin is widened by the measured width of its higv() text, which
			// narrows the area for its body text.
			double num = (textFragment is Heading heading) ? textFragment.TextState.MeasureString(heading.higv().Text) : 0.0;
			textParagraph.Margin = new MarginInfo(textFragment.Margin.Left, textFragment.Margin.Bottom, textFragment.Margin.Right + num, textFragment.Margin.Top);
			textParagraph.hlzb(string.Empty);
			textParagraph.hlyx(value: true);
			TextFormattingOptions.WordWrapMode wrapMode = isFirstPage ? TextFormattingOptions.WordWrapMode.ByWords : TextFormattingOptions.WordWrapMode.NoWrap;
			if (textFragment.TextState != null && textFragment.TextState.FormattingOptions != null)
			{
				TextFormattingOptions textFormattingOptions = textFragment.TextState.FormattingOptions.hlqn();
				if (textFormattingOptions.WrapMode == TextFormattingOptions.WordWrapMode.Undefined)
				{
					textFormattingOptions.WrapMode = wrapMode;
				}
				textParagraph.hlzb(textFragment.TextState.FormattingOptions.HyphenSymbol);
				textParagraph.FormattingOptions = textFormattingOptions;
			}
			else
			{
				textParagraph.FormattingOptions = new TextFormattingOptions(wrapMode);
			}
			// With the ReplaceFonts option, the fragment's font is replaced when the matcher finds
			// one for its text.
			if (textFragment.TextEditOptions != null && textFragment.TextEditOptions.NoCharacterBehavior == TextEditOptions.NoCharacterAction.ReplaceFonts && FontMatcher3.GetInstance().TryGetFont(textFragment.Text, textFragment.TextState.Font.hleg(), textFragment.TextState.hmit() != null, out var font))
			{
				textFragment.TextState.Font = font;
			}
			textParagraph.AppendLine(textFragment);
			textParagraph = ApplyWrapLinesCount(textFragment, textParagraph, textRect, pageClass, insertToNewPage, paragraghHorizontalAlignment, paragraghVerticalAlignment, isFirstPage);
		}
		finally
		{
			textParagraph.EndEdit();
		}
		return textParagraph;
	}

	/// <summary>
	/// Limits a fragment to WrapLinesCount lines. The line count is the height divided by the font
	/// size: 60 / 12 gives 5. A limit of 3 shortens the rectangle to 36 below its top, rebuilds
	/// from a clone, and drops the entries of hlzd() from the last one back.
	/// </summary>
	private static TextParagraph ApplyWrapLinesCount(TextFragment textFragment, TextParagraph textParagraph, Rectangle textRect, Page pageClass, bool insertToNewPage, HorizontalAlignment paragraghHorizontalAlignment, VerticalAlignment paragraghVerticalAlignment, bool isFirstPage)
	{
		if (textFragment.WrapLinesCount > 0)
		{
			int num = Convert.ToInt32(textParagraph.TextRectangle.Height / textFragment.TextState.FontSize);
			if (textFragment.WrapLinesCount < num)
			{
				textRect.LLY = textRect.URY - textFragment.TextState.FontSize * textFragment.WrapLinesCount;
				textFragment = textFragment.Clone() as TextFragment;
				textParagraph = BuildParagraph(textFragment, textRect, pageClass, insertToNewPage, paragraghHorizontalAlignment, paragraghVerticalAlignment, isFirstPage);
				TextFragmentCollection textFragmentCollection = textParagraph.hlzd();
				for (int i = textFragmentCollection.Count; i >= 1; i--)
				{
					textFragmentCollection.hluv(i);
				}
			}
		}
		return textParagraph;
	}

	/// <summary>
	/// The position arguments undo the constructor's margin offsets, so the clone's cursor starts
	/// where this one is. It works on a cloned paragraph list, a new empty operator list and a zero
	/// footer offset.
	/// </summary>
	public object Clone()
	{
		Page pageClass = page;
		Paragraphs paragraphs = GetParagraphs().Clone() as Paragraphs;
		List<Operator> ops = new List<Operator>();
		return new ParagraphLayout2(pageClass, paragraphs, ops, areaWidth, areaHeight, marginInfo, currentX - marginInfo.Left, currentY + marginInfo.Top, firstPage, textEmpty, imageEmpty, considerFooter, paragraphHorizontalAlignment, insertToNewPage, paragraphVerticalAlignment, 0.0, parentTable);
	}
}
