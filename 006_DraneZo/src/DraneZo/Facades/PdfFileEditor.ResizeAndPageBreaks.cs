/*
 * Resizes page contents in place by turning each selected page into a form object and redrawing it
 * through a scale-and-translate matrix. The page box is then enlarged, and the crop box and
 * annotation rectangles are remapped onto the new box. The stream, file and document overloads all
 * end in the single document-based ResizeContents, which holds a static document lock while it
 * works. Helpers here rewrite named destinations found in page resources, collect the names that
 * outline items refer to, and filter or total input files. Page-break entry points and small job
 * classes that bundle arguments for one editor call complete the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Operators;
namespace DraneZo.Facades
{
	public sealed partial class PdfFileEditor : IContextStore
	{
		/// <summary>
		/// Walks the pages of dest and renames destinations in each page's resource values through
		/// RewriteDestinations. It returns the old names that were actually found, which can be a
		/// subset of the keys of names.
		/// </summary>
		private HashSet<string> CollectReferencedDestinations(IElementNode dest, Dictionary<string, string> names)
		{
			int num;
			IPageContext page;
			HashSet<string> hashSet = new HashSet<string>();
			// The loop's upper bound is whatever GetPageRotation returns for dest viewed as an
			// IChannelState; pages are then read by 1-based number.
			int pageCount = GetPageRotation((IChannelState)dest);
			for (num = 1; num <= pageCount; num++)
			{
				page = dest.GetPage(num);
				// A missing page ends the whole scan, so pages after the first gap are never
				// visited.
				if (page == null) {
					break;
				}
				if (page.GetResources() != null && page.GetResources().GetValues() != null)
				{
					// All pages share one set, so a name used on several pages appears in the
					// result only once.
					RewriteDestinations(names, hashSet, page);
				}
			}
			return hashSet;
		}
		/// <summary>
		/// For each resource value that has an action dictionary pointing at a named destination
		/// listed in names, the name is recorded in usedNames and replaced in place by its mapped
		/// new name.
		/// </summary>
		private void RewriteDestinations(Dictionary<string, string> names, HashSet<string> usedNames, IPageContext destPage)
		{
			foreach (IStreamObject value in destPage.GetResources().GetValues())
			{
				INamedValueMap entry = value.AsDictionary();
				if (!entry.ContainsKey(MessageLookup.GetString(1580727373)))
				{
					continue;
				}
				INamedValueMap action = entry[MessageLookup.GetString(1580727373)].AsDictionary();
				if (action == null)
				{
					continue;
				}
				// The as-cast yields null for explicit (non-named) destinations, and those are
				// skipped along with names that have no mapping.
				NamedDestination namedDestination = DestinationConverter.ToAppointment(action[MessageLookup.GetString(1580717241)]) as NamedDestination;
				if (namedDestination == null || !names.TryGetValue(namedDestination.Name, out var newName))
				{
					continue;
				}
				// The old name is recorded before the type check, so it counts as used even when
				// its raw form is neither of the two kinds handled below and nothing is rewritten.
				usedNames.Add(namedDestination.Name);
				// The replacement keeps the original's kind: a name object becomes a new name
				// object, and a text string becomes a new string object created in the page's
				// context.
				if (namedDestination.GetRawDestination() is INamedValue)
				{
					action.AddChild(MessageLookup.GetString(1580717241), (IStreamObject)PdfObjectFactory.CreateName(newName));
					continue;
				}
				if (namedDestination.GetRawDestination() is ITextCursor)
				{
					action.AddChild(MessageLookup.GetString(1580717241), (IStreamObject)PdfObjectFactory.CreateStringObjectFromText(newName, (DocumentContext)destPage));
				}
			}
		}
		/// <summary>
		/// Runs over every top-level outline item and its descendants, sharing one set, and returns
		/// which keys of names the outline uses. Unlike RewriteDestinations, it only reads and
		/// leaves the outline unchanged.
		/// </summary>
		private HashSet<string> CollectOutlineDestinations(OutlineCollection dest, Dictionary<string, string> names)
		{
			HashSet<string> hashSet = new HashSet<string>();
			foreach (OutlineItemCollection dest2 in dest)
			{
				CollectOutlineDestinations(dest2, names, hashSet);
			}
			return hashSet;
		}
		/// <summary>
		/// Each item is checked twice: once for a direct destination entry and once for a
		/// destination inside its action dictionary. Only names that are keys in names are added.
		/// The children are then visited depth-first.
		/// </summary>
		private void CollectOutlineDestinations(OutlineItemCollection dest, Dictionary<string, string> names, HashSet<string> usedNames)
		{
			if (dest.GetDictionary().ContainsKey(MessageLookup.GetString(1580231987)))
			{
				NamedDestination namedDestination = DestinationConverter.ToAppointment(dest.GetDictionary()[MessageLookup.GetString(1580231987)]) as NamedDestination;
				if (namedDestination != null && names.ContainsKey(namedDestination.Name))
				{
					usedNames.Add(namedDestination.Name);
				}
			}
			// The action entry counts only when it resolves to a dictionary; otherwise the item's
			// own children are still visited below.
			if (dest.GetDictionary().ContainsKey(MessageLookup.GetString(1580727373)) && dest.GetDictionary()[MessageLookup.GetString(1580727373)].AsDictionary() != null)
			{
				INamedValueMap action = dest.GetDictionary()[MessageLookup.GetString(1580727373)].AsDictionary();
				if (action.ContainsKey(MessageLookup.GetString(1580717241)))
				{
					NamedDestination namedDestination2 = DestinationConverter.ToAppointment(action[MessageLookup.GetString(1580717241)]) as NamedDestination;
					if (namedDestination2 != null && names.ContainsKey(namedDestination2.Name))
					{
						usedNames.Add(namedDestination2.Name);
					}
				}
			}
			foreach (OutlineItemCollection item in dest)
			{
				CollectOutlineDestinations(item, names, usedNames);
			}
		}
		/// <summary>
		/// Adds up the byte lengths of all files as a long. The total is turned into text with a
		/// format string from the message table, and the result is true only when that text is
		/// longer than 10 characters.
		/// </summary>
		private bool TotalSizeTooLarge(FileInfo[] sourceFileInfoList)
		{
			long num = 0L;
			foreach (FileInfo fileInfo in sourceFileInfoList)
			{
				FileInfo fileInfo2 = fileInfo;
				num += fileInfo2.Length;
			}
			return num.ToString(MessageLookup.GetString(1580717241)).Length > 10;
		}
		/// <summary>
		/// Keeps input order but silently drops paths that do not exist at call time, so the result
		/// may be shorter than fileNames or empty.
		/// </summary>
		private FileInfo[] ToExistingFiles(string[] fileNames)
		{
			List<FileInfo> list = new List<FileInfo>(fileNames.Length);
			foreach (string text in fileNames)
			{
				FileInfo fileInfo = new FileInfo(text);
				if (fileInfo.Exists)
				{
					list.Add(fileInfo);
				}
			}
			return list.ToArray();
		}
		/// <summary>
		/// Searches a nested dictionary tree depth-first. At the first level that has the looked-up
		/// key, that entry is replaced with the four-number array [r, 0, 0, d]; for example, r=10
		/// and d=20 give [10 0 0 20]. That level's other children are not searched after the
		/// replacement.
		/// </summary>
		private void SetOutlineDestinationRects(INamedValueMap bs, double r, double d)
		{
			if (bs.ContainsKey(MessageLookup.GetString(1580336656)))
			{
				bs[MessageLookup.GetString(1580336656)].GetSdl();
				IMutableNodeList list = new JsonArrayNode((DocumentContext)bs);
				list.Add((IStreamObject)new NumericValue4(r));
				list.Add((IStreamObject)new NumericValue4(0.0));
				list.Add((IStreamObject)new NumericValue4(0.0));
				list.Add((IStreamObject)new NumericValue4(d));
				bs.AddChild(MessageLookup.GetString(1580336656), (IStreamObject)list);
				return;
			}
			// Process only dictionary children of bs
			foreach (string key in bs.Keys())
			{
				// Without the key, every child that resolves to a dictionary is searched; other
				// values are ignored.
				INamedValueMap item;
				// Recursively handle dict-of-dict structure
				item = bs[key].AsDictionary();
				if (item == null) continue;

				SetOutlineDestinationRects(item, r, d);
			}
		}
		// ResizeContents family of methods
		// Entire-stream
		public bool ResizeContents(System.IO.Stream source, System.IO.Stream destination, int[] pages, ContentsResizeParameters parameters)
		{
			// Open source PDF document, apply parameters and save the
			// resultant PDF document to the destination stream
			Document doc = new Document(source);
			// If pages array is null - then user wants to make resizing operations for all document pages
			if (pages == null)
			{
				// A null pages array stands for every page and is built from 1 up to the
				// document's page count.
				pages = BuildPageNumberList(1, doc.Pages.Count);
			}

			ResizeContents(doc, pages, parameters);
			// The result is always true once saving succeeds; failures surface as exceptions
			// instead of false. This overload leaves the Document it opened open.
			doc.Save(destination);
			return true;
		}

		/// <summary>
		/// Each convenience overload only builds ContentsResizeParameters with a factory method
		/// (absolute size, percentage size, margins or margin percentages) and delegates to the
		/// matching ResizeContents taking parameters.
		/// </summary>
		public bool ResizeContents(System.IO.Stream source, System.IO.Stream destination, int[] pages, double newWidth, double newHeight)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.ContentSize(newWidth, newHeight);
			return ResizeContents(source, destination, pages, parameters);
		}

		public bool ResizeContentsPct(System.IO.Stream source, System.IO.Stream destination, int[] pages, double newWidth, double newHeight)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.ContentSizePercent(newWidth, newHeight);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// Margins go through the same resize path: they are just another way of describing the
		/// horizontal and vertical split of the new page.
		/// </summary>
		public bool AddMargins(System.IO.Stream source, System.IO.Stream destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.Margins(leftMargin, rightMargin, topMargin, bottomMargin);
			return ResizeContents(source, destination, pages, parameters);
		}

		public bool AddMarginsPct(System.IO.Stream source, System.IO.Stream destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.MarginsPercent(leftMargin, rightMargin, topMargin, bottomMargin);
			return ResizeContents(source, destination, pages, parameters);
		}

		// File-based
		public bool ResizeContents(string source, string destination, int[] pages, double newWidth, double newHeight)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.ContentSize(newWidth, newHeight);
			return ResizeContents(source, destination, pages, parameters);
		}

		public bool ResizeContentsPct(string source, string destination, int[] pages, double newWidth, double newHeight)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.ContentSizePercent(newWidth, newHeight);
			return ResizeContents(source, destination, pages, parameters);
		}

		public bool AddMargins(string source, string destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.Margins(leftMargin, rightMargin, topMargin, bottomMargin);
			return ResizeContents(source, destination, pages, parameters);
		}

		public bool AddMarginsPct(string source, string destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin)
		{
			ContentsResizeParameters parameters = ContentsResizeParameters.MarginsPercent(leftMargin, rightMargin, topMargin, bottomMargin);
			return ResizeContents(source, destination, pages, parameters);
		}

		/// <summary>
		/// The using block disposes the opened document after it is saved to the destination path,
		/// even when resizing throws.
		/// </summary>
		public bool ResizeContents(string source, string destination, int[] pages, ContentsResizeParameters parameters)
		{
			// Open source PDF document, apply parameters and save the
			// resultant PDF document to the destination file name
			using (Document doc = new Document(source))
			{
				// If pages array is null - then user wants to make resizing operations for all document pages
				if (pages == null)
				{
					pages = BuildPageNumberList(1, doc.Pages.Count);
				}

				ResizeContents(doc, pages, parameters);
				doc.Save(destination);
				return true;
			}
		}

		// Document-based (in-memory)
		public void ResizeContents(Document source, int[] pages, ContentsResizeParameters parameters)
		{
			// The static lock is shared by all documents; the finally block releases it even when
			// a page number is rejected or a step fails.
			Document.AcquireStaticLock();
			try
			{
				GraphCloner cloner = CreateConcatenationSession(source.rawDocument.GetContext());
				// This replaces the clone-enabled setting CreateConcatenationSession took from
				// optimizeResources with the OptimizeSize value.
				cloner.SetCloneEnabled(OptimizeSize);
				// If pages array is null - then user wants to make resizing operations for all document pages
				if (pages == null)
				{
					pages = BuildPageNumberList(1, source.Pages.Count);
				}
				int[] array = pages;
				foreach (int i in array)
				{
					// Numbers are checked one at a time inside the loop, so an invalid entry
					// throws after earlier pages have already been rewritten in source.
					if (i < 1 || i > source.Pages.Count)
					{
						throw new ArgumentException(string.Format(MessageLookup.GetString(1581035471), i, source.Pages.Count));
					}
					// Load specified pages of PDF file (using coordinates of document)
					Page page = source.Pages[i];
					// Create new PDF form object from specified pages of opened PDF
					XForm xForm = CreateFormXObject(page, source, cloner);
					// Add new PDF form to resource of page
					page.Resources.Forms.Add(xForm);
					Rectangle rectangle = page.Rect;
					// Transform page contents
					double[][] array2 = parameters.CalculateCommonValues(rectangle.Width, rectangle.Height);
					double num = 0.0;
					double num2 = 0.0;
					for (int j = 0; j <= 2; j++)
					{
						num += array2[0][j];
						num2 += array2[1][j];
					}
					// Example: page width 600 with row [50, 500, 50] gives num 600, scaleX 500/600
					// ≈ 0.833 and translateX 50. The old content is drawn from x=50 to x=550.
					double scaleX = array2[0][1] / rectangle.Width;
					double scaleY = array2[1][1] / rectangle.Height;
					double translateX = array2[0][0];
					double translateY = array2[1][0];
					Matrix value = new Matrix(new double[]
					{
						scaleX,
						0,
						0,
						scaleY,
						translateX,
						translateY
					});
					// The old operators are dropped, so the page now draws only the form. GSave
					// and GRestore keep the matrix from leaking into anything appended to the
					// stream later.
					page.Contents.Clear();
					// Append operators for coordinate transformation to content stream of the page
					page.Contents.Add(new GSave());
					page.Contents.Add(new ConcatenateMatrix(value));
					// Add PDF form to content stream. It is necessary because you
					// can add Form to storage of document but you should add it to
					// content stream to display it
					page.Contents.Add(new Do(xForm.Name));
					page.Contents.Add(new GRestore());
					Rectangle mediaBox = page.MediaBox;
					// translateX and translateY are reused as ratios of the new extent to the old
					// page rect. The new size becomes at least the media box scaled by that ratio.
					// Example: rect width 600, media width 612 and num 600 give a ratio of 1, so
					// num becomes 612.
					translateX = num / rectangle.Width;
					translateY = num2 / rectangle.Height;
					num = Math.Max(num, mediaBox.Width * translateX);
					num2 = Math.Max(num2, mediaBox.Height * translateY);
					// The new page box keeps the media box's lower-left corner and extends by the
					// computed width and height.
					Rectangle rectangle2 = new Rectangle(mediaBox.LLX, mediaBox.LLY, mediaBox.LLX + num, mediaBox.LLY + num2);
					Rectangle rect = page.Rect;
					page.Rect = rectangle2;
					// The crop box is remapped from the old page rect into the new box only when
					// one exists. The media box is replaced by a copy of it only when
					// ChangeMediaBox is set.
					if (page.CropBox != null)
					{
						page.CropBox = MapRectangle(rect, mediaBox, rectangle2);
						if (parameters.ChangeMediaBox && page.MediaBox != null)
						{
							page.MediaBox = (Rectangle)page.CropBox.Clone();
						}
					}
					// Rescale the rectangles stored in the page's annotation dictionaries
					if (page.PageContext.GetResources().GetAnnotations() != null)
					{
						foreach (IStreamObject item in page.PageContext.GetResources().GetAnnotations())
						{
							RescaleAnnotationRect(item.AsDictionary(), rectangle, rectangle2);
						}
					}
					// Iterating through the annotations on the page and changing them according to provided resize parameters
					foreach (Annotation annotation in page.Annotations)
					{
						// Annotations flagged NoZoom skip the matrix adjustment, though their
						// rectangles were already remapped above.
						if ((annotation.Flags & AnnotationFlags.NoZoom) == 0)
						{
							annotation.ChangeAfterResize(value);
						}
					}
				}
			}
			finally
			{
				Document.ReleaseStaticLock();
			}
		}

		/// <summary>
		/// Reads the rectangle entry of one annotation dictionary into a Padding3, maps it with
		/// MapRectangle from the old box to the new one, and writes the four corners back. Null
		/// dictionaries and dictionaries without the entry are left alone.
		/// </summary>
		private void RescaleAnnotationRect(INamedValueMap bs, Rectangle source, Rectangle dest)
		{
			if (bs == null || !bs.ContainsKey(MessageLookup.GetString(1580232462)))
			{
				return;
			}
			Padding3 rectValues = new Padding3(bs[MessageLookup.GetString(1580232462)].GetSdl());
			// The Rectangle takes lower-left x, lower-left y, upper-right x and upper-right y in
			// that order, so GetTop supplies the lower y and GetBottom the upper y, and the
			// setters below mirror that.
			Rectangle source2 = new Rectangle(rectValues.GetLeft(), rectValues.GetTop(), rectValues.GetRight(), rectValues.GetBottom());
			Rectangle rectangle = MapRectangle(source2, source, dest);
			rectValues.SetLeft(rectangle.LLX);
			rectValues.SetTop(rectangle.LLY);
			rectValues.SetRight(rectangle.URX);
			rectValues.SetBottom(rectangle.URY);
		}
		/// <summary>
		/// Scales r's width and height by the ratio of dest to source. r is pinned to dest's
		/// lower-left corner if it shares source's lower-left, or to dest's upper-right if it
		/// shares source's upper-right. Otherwise its centre is scaled by the ratio of the two
		/// centres.
		/// </summary>
		private Rectangle MapRectangle(Rectangle r, Rectangle source, Rectangle dest)
		{
			// A rectangle matching source to within 0.001 becomes dest exactly, without any
			// scaling arithmetic.
			if (r.NearEquals(source, 0.001))
			{
				return dest;
			}
			double num = r.Width * (dest.Width / source.Width);
			double num2 = r.Height * (dest.Height / source.Height);
			// If only the lower-left x matches, the check falls through to the upper-right test
			// and then to centre mapping.
			if (CommonHelpers.IsWithinEpsilon(r.LLX, source.LLX))
			{
				if (CommonHelpers.IsWithinEpsilon(r.LLY, source.LLY))
				{
					return new Rectangle(dest.LLX, dest.LLY, dest.LLX + num, dest.LLY + num2);
				}
			}
			if (CommonHelpers.IsWithinEpsilon(r.URX, source.URX) && CommonHelpers.IsWithinEpsilon(r.URY, source.URY))
			{
				return new Rectangle(dest.URX - num, dest.URY - num2, dest.URX, dest.URY);
			}
			// Example: source (0,0,600,800) with centre (300,400), dest (0,0,300,400) with centre
			// (150,200), and r (100,100,200,200). The size is 50 by 50 and the centre (150,150)
			// maps to (75,75), giving (50,50,100,100).
			Point point = source.Center();
			Point point2 = dest.Center();
			Point point3 = r.Center();
			Point point4 = new Point(point3.X * point2.X / point.X, point3.Y * point2.Y / point.Y);
			return new Rectangle(point4.X - num / 2.0, point4.Y - num2 / 2.0, point4.X + num / 2.0, point4.Y + num2 / 2.0);
		}

		/// <summary>
		/// Resizes every page of the document with the given parameters.
		/// </summary>
		public void ResizeContents(Document source, ContentsResizeParameters parameters)
		{
			ResizeContents(source, BuildPageNumberList(1, source.Pages.Count), parameters);
		}

		/// <summary>
		/// Accepts only 1-based numbers from 1 to the page count; anything else raises
		/// ArgumentException with a formatted message.
		/// </summary>
		private void ValidatePageNumber(Document doc, int index)
		{
			if (index < 1 || index > doc.Pages.Count)
			{
				throw new ArgumentException(string.Format(MessageLookup.GetString(1581035343), index.ToString(), doc.Pages.Count.ToString()));
			}
		}

		/// <summary>
		/// The cloner always copies deeply. It falls back instead of failing on errors only when
		/// CorruptedFileAction asks to ignore corrupted objects, and its clone-enabled flag comes
		/// from optimizeResources.
		/// </summary>
		private GraphCloner CreateConcatenationSession(DocumentContext context)
		{
			GraphCloner result = new GraphCloner(context);
			result.SetDeepCopy(true);
			result.SetFallbackOnError(CorruptedFileAction == ConcatenateCorruptedFileAction.ConcatenateIgnoringCorruptedObjects);
			result.SetCloneEnabled(optimizeResources);
			return result;
		}

		/// <summary>
		/// All work is done by a new PageBreakWorker built from the source, the destination and the
		/// break list.
		/// </summary>
		public void AddPageBreak(Document src, Document dest, PageBreak[] pageBreaks)
		{
			new PageBreakWorker(src, dest, pageBreaks).PerformPageBreaksAddition();
		}

		/// <summary>
		/// The result is built in a new empty Document and saved to dest; the source is read from
		/// the path. The stream overload below does the same.
		/// </summary>
		public void AddPageBreak(string src, string dest, PageBreak[] pageBreaks)
		{
			Document src2 = new Document(src);
			Document document = new Document();
			AddPageBreak(src2, document, pageBreaks);
			document.Save(dest);
		}

		public void AddPageBreak(Stream src, Stream dest, PageBreak[] pageBreaks)
		{
			Document src2 = new Document(src);
			Document document = new Document();
			AddPageBreak(src2, document, pageBreaks);
			document.Save(dest);
		}

		/// <summary>
		/// Each job class below bundles an editor with the arguments of one operation. Execute
		/// makes that single call and returns nothing, so results and exceptions come only from the
		/// editor method.
		/// </summary>
		private sealed class BookletJob
		{
			public PdfFileEditor Editor;
			public Stream InputStream;
			public Stream OutputStream;
			public PageSize PageSize;
			public int[] FrontPages;
			public int[] BackPages;
			internal void Execute()
			{
				Editor.MakeBooklet(InputStream, OutputStream, PageSize, FrontPages, BackPages);
			}
		}

		/// <summary>
		/// Extracts the listed pages from a file path into another file path.
		/// </summary>
		private sealed class ExtractFileJob
		{
			public PdfFileEditor Editor;
			public string InputPath;
			public int[] Pages;
			public string OutputPath;
			internal void Execute()
			{
				Editor.Extract(InputPath, Pages, OutputPath);
			}
		}

		/// <summary>
		/// Lays pages out PagesPerSheetX by PagesPerSheetY per sheet, stream to stream.
		/// </summary>
		private sealed class NUpStreamJob
		{
			public PdfFileEditor Editor;
			public Stream InputStream;
			public Stream OutputStream;
			public int PagesPerSheetX;
			public int PagesPerSheetY;
			internal void Execute()
			{
				Editor.MakeNUp(InputStream, OutputStream, PagesPerSheetX, PagesPerSheetY);
			}
		}

		/// <summary>
		/// File-based N-up that passes Options through unchanged.
		/// </summary>
		private sealed class NUpFileJob
		{
			public PdfFileEditor Editor;
			public string InputPath;
			public string OutputPath;
			public string Options;
			internal void Execute()
			{
				Editor.MakeNUp(InputPath, OutputPath, Options);
			}
		}

		/// <summary>
		/// Builds a booklet from streams with explicit front and back page lists.
		/// </summary>
		private sealed class BookletStreamJob
		{
			public PdfFileEditor Editor;
			public Stream InputStream;
			public Stream OutputStream;
			public int[] FrontPages;
			public int[] BackPages;
			internal void Execute()
			{
				Editor.MakeBooklet(InputStream, OutputStream, FrontPages, BackPages);
			}
		}

		/// <summary>
		/// Extracts the listed pages from one stream into another.
		/// </summary>
		private sealed class ExtractStreamJob
		{
			public PdfFileEditor Editor;
			public Stream InputStream;
			public int[] Pages;
			public Stream OutputStream;
			internal void Execute()
			{
				Editor.Extract(InputStream, Pages, OutputStream);
			}
		}

		/// <summary>
		/// File-based N-up with explicit column and row counts.
		/// </summary>
		private sealed class NUpSheetFileJob
		{
			public PdfFileEditor Editor;
			public string InputPath;
			public string OutputPath;
			public int Columns;
			public int Rows;
			internal void Execute()
			{
				Editor.MakeNUp(InputPath, OutputPath, Columns, Rows);
			}
		}

		/// <summary>
		/// N-up call taking a third stream alongside the input and output streams.
		/// </summary>
		private sealed class NUpToStreamsJob
		{
			public PdfFileEditor Editor;
			public Stream InputStream;
			public Stream OutputStream;
			public Stream LayoutStream;
			internal void Execute()
			{
				Editor.MakeNUp(InputStream, OutputStream, LayoutStream);
			}
		}

		/// <summary>
		/// Holds a pair of IChannelState values behind get/set methods, plus a public Reversed flag
		/// that starts false and is never changed here.
		/// </summary>
		private sealed class PageLayerEntry
		{
			private IChannelState First;
			private IChannelState Second;
			public bool Reversed;
			public PageLayerEntry(IChannelState first, IChannelState second)
			{
				SetFirst(first);
				SetSecond(second);
			}
			public IChannelState GetFirst()
			{
				return First;
			}
			public void SetFirst(IChannelState value)
			{
				First = value;
			}
			public IChannelState GetSecond()
			{
				return Second;
			}
			public void SetSecond(IChannelState value)
			{
				Second = value;
			}
		}

		/// <summary>
		/// Splits a file from StartPage through to the end into OutputPath.
		/// </summary>
		private sealed class SplitJob
		{
			public PdfFileEditor Editor;
			public string InputPath;
			public int StartPage;
			public string OutputPath;
			internal void Execute()
			{
				Editor.SplitToEnd(InputPath, StartPage, OutputPath);
			}
		}

		/// <summary>
		/// N-up over several input files into one output, with one boolean option.
		/// </summary>
		private sealed class NUpFilesJob
		{
			public PdfFileEditor Editor;
			public string[] InputPaths;
			public string OutputPath;
			public bool Option;
			internal void Execute()
			{
				Editor.MakeNUp(InputPaths, OutputPath, Option);
			}
		}

		/// <summary>
		/// Booklet from streams with only a target page size.
		/// </summary>
		private sealed class BookletPageSizeJob
		{
			public PdfFileEditor Editor;
			public Stream InputStream;
			public Stream OutputStream;
			public PageSize PageSize;
			internal void Execute()
			{
				Editor.MakeBooklet(InputStream, OutputStream, PageSize);
			}
		}

		/// <summary>
		/// Inserts the listed pages of InsertStream at Index of the input and writes the result to
		/// OutputStream.
		/// </summary>
		private sealed class InsertJob
		{
			public PdfFileEditor Editor;
			public Stream InputStream;
			public int Index;
			public Stream InsertStream;
			public int[] Pages;
			public Stream OutputStream;
			internal void Execute()
			{
				Editor.Insert(InputStream, Index, InsertStream, Pages, OutputStream);
			}
		}

		/// <summary>
		/// File-based N-up with columns, rows and an output page size.
		/// </summary>
		private sealed class NUpPageSizeJob
		{
			public PdfFileEditor Editor;
			public string InputPath;
			public string OutputPath;
			public int Columns;
			public int Rows;
			public PageSize PageSize;
			internal void Execute()
			{
				Editor.MakeNUp(InputPath, OutputPath, Columns, Rows, PageSize);
			}
		}

		/// <summary>
		/// Booklet from one file path to another, with the editor's defaults for everything else.
		/// </summary>
		private sealed class BookletFileJob
		{
			public PdfFileEditor Editor;
			public string InputPath;
			public string OutputPath;
			internal void Execute()
			{
				Editor.MakeBooklet(InputPath, OutputPath);
			}
		}

		private sealed partial class ConcatenationState
		{
			/// <summary>
			/// Plain fields with no initialisers or logic here, so each starts null, zero or false;
			/// FormType is nullable and starts without a value.
			/// </summary>
			internal DocumentContext Document;
			internal int PageIndex;
			internal XfaFormSync XfaSync;
			internal Dictionary<string, int> FieldCounters;
			internal FormFieldMerger FieldMerger;
			internal DefaultValueDictionary<string, PageLayerEntry> PairsByName;
			internal HashSet<string> VisitedNames;
			internal DraneZo.Forms.FormType? FormType;
		}
	}
}
