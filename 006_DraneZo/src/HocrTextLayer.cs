/*
 * Adds OCR text to PDF pages, using hOCR markup returned by a caller-supplied callback.
 * ProcessDocument brackets each non-empty page in save/restore and then finds the images placed on
 * it. It either renders the whole page to one bitmap or runs OCR on each placed image separately.
 * Each hOCR word node that has text becomes a fragment, and its pixel box is scaled into a page
 * rectangle. The collected operators are appended to the page inside an invisible-text block and
 * committed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Operators;
using DraneZo.Text;

using OperatorCollection = DraneZo.OperatorCollection;

class HocrTextLayer
{
	/// <summary>
	/// Each constructor sets exactly one of these two callbacks. GetHocr uses the page-less
	/// callback when it is present.
	/// </summary>
	private readonly Document.CallBackGetHocr hocrCallback;
	private readonly Document.CallBackGetHocrWithPage hocrWithPageCallback;

	internal HocrTextLayer(Document.CallBackGetHocr callbackOCRFunction)
	{
		if (callbackOCRFunction == null)
		{
			throw new ArgumentException(StringTable5.Lookup(-844359727));
		}
		hocrCallback = callbackOCRFunction;
	}

	internal HocrTextLayer(Document.CallBackGetHocrWithPage callbackOCRFunctionWithPage)
	{
		if (callbackOCRFunctionWithPage == null)
		{
			throw new ArgumentException(StringTable5.Lookup(-844359727));
		}
		hocrWithPageCallback = callbackOCRFunctionWithPage;
	}

	private static double[] ParseBoundingBox(string[] strPoints)
	{
		double[] array = new double[4];
		for (int i = 0; i <= 3; i++)
		{
			array[i] = Convert.ToDouble(strPoints[i + 1]);
		}
		return array;
	}

	internal static void AppendHocrText(string hocrString, Rectangle distortedPageRect, System.Drawing.Image distortedImage, Page pdfPage, TextBuilder textBuilder, float rotation)
	{
		if (string.IsNullOrEmpty(hocrString))
		{
			return;
		}
		hocrString = RegexManager.CreateRegex(StringTable5.Lookup(-844359701)).Replace(hocrString, string.Empty);
		SafeXmlDocument xmlDoc = new SafeXmlDocument();
		xmlDoc.LoadXml(hocrString);
		XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
		namespaceManager.AddNamespace(StringTable5.Lookup(-844740558), StringTable5.Lookup(-844745378));
		XmlNodeList xmlNodeList = xmlDoc.SelectNodes(StringTable5.Lookup(-844359803), namespaceManager);
		// If the namespace-qualified query finds nothing, a second query is run without the
		// namespace manager.
		if (xmlNodeList == null || xmlNodeList.Count == 0)
		{
			xmlNodeList = xmlDoc.SelectNodes(StringTable5.Lookup(-844359775));
		}
		// The text context lock is held for the whole node loop and is released in the finally
		// block even if an exception is thrown.
		textBuilder.GetTextContext().GetLock().Enter();
		try
		{
			textBuilder.GetOperators().Add(new GSave());
			foreach (XmlNode item in xmlNodeList)
			{
				// Nodes with empty inner text are skipped before their attribute is read.
				if (item.InnerText == string.Empty)
				{
					continue;
				}
				double[] array = ParseBoundingBox(item.Attributes[StringTable5.Lookup(-844728507)].Value.Split(new char[2]
				{
					' ',
					';'
				}));
				TextFragment textFragment = new TextFragment(item.InnerText);
				textFragment.TextState.ForegroundColor = DraneZo.Color.Red;
				textFragment.TextState.StrokingColor = DraneZo.Color.Red;
				Rectangle rectangle = pdfPage.RotationMatrix.Transform(distortedPageRect);
				// These scale factors convert image pixels to page units. For a rectangle 600 wide
				// over a 1200-pixel image, the factor is 0.5, so a left edge at pixel 100 maps to
				// LowerLeftX + 50. Y is measured down from UpperRightY because pixel rows grow
				// downward.
				double num = rectangle.Width / (double)distortedImage.Width;
				double num2 = rectangle.Height / (double)distortedImage.Height;
				Rectangle rectangle2 = new Rectangle(rectangle.LowerLeftX + array[0] * num, rectangle.UpperRightY - array[3] * num2, rectangle.LowerLeftX + array[2] * num, rectangle.UpperRightY - array[1] * num2, true);
				// The font size is calculated to fit the word into its box and then rounded to an
				// integer.
				textFragment.TextState.FontSize = Convert.ToInt32(textFragment.TextState.CalculateFontSize(item.InnerText, rectangle2));
				textFragment.Position = new Position(rectangle2.LowerLeftX, rectangle2.LowerLeftY);
				textBuilder.AppendText(textFragment);
			}
			textBuilder.GetOperators().Add(new GRestore());
		}
		finally
		{
			textBuilder.GetTextContext().GetLock().Exit();
		}
	}

	internal static void ApplyOcrOperators(OperatorCollection currentPageOperators, Page page)
	{
		var list = new List<Operator>();
		// Invisible rendering mode keeps the OCR text selectable and searchable without drawing it
		// over the image.
		list.Add(Operator.FromSink(new BeginText()));
		list.Add(Operator.FromSink(new SetTextRendering(TextRenderingMode.Invisible)));
		list.AddRange(currentPageOperators.GetOperatorList());
		list.Add(Operator.FromSink(new ReplacedEndText()));
		page.GetContentEditor().Append(list);
		page.GetContentEditor().Commit();
	}

	public bool ProcessDocument(Document document, bool useXmpBasedCheck)
	{
		foreach (Page page in document.Pages)
		{
			if (page == null || page.Contents.IsContentEmpty())
			{
				continue;
			}
			// Unless the operator at index 1 is already a GSave, the existing content is wrapped
			// in GSave/GRestore. This means the appended OCR block starts from the restored
			// graphics state.
			if (!(page.Contents[1] is GSave))
			{
				page.GetContentEditor().Prepend(new GSave());
				page.GetContentEditor().Append(new GRestore());
			}
			using (OperatorCollection operatorCollection = new OperatorCollection(page.Resources.GetContainer(), null))
			{
				TextBuilder textBuilder = new TextBuilder(page, operatorCollection);
				var imagePlacementAbsorber = new ImagePlacementAbsorber();
				page.Accept(imagePlacementAbsorber);
				// A page without images makes the whole method return false at once, and the pages
				// after it are not processed.
				if (imagePlacementAbsorber.ImagePlacements.Count == 0)
				{
					return false;
				}
				bool flag = false;
				// The flag is set as soon as any image has a soft mask, is an image mask, or has a
				// stencil mask.
				foreach (var item in imagePlacementAbsorber.ImagePlacements)
				{
					var x = item.Image.GetPdfImage();
					if (x.GetSoftMask() != null || x.IsImageMask() || x.GetStencilMask() != null)
					{
						flag = true;
						break;
					}
				}
				if (useXmpBasedCheck && flag)
				{
					RecognizeRenderedPage(operatorCollection, page, textBuilder);
				}
				else
				{
					RecognizeImages(operatorCollection, page, textBuilder, imagePlacementAbsorber);
				}
				ApplyOcrOperators(operatorCollection, page);
			}
		}
		return true;
	}

	private void RecognizeRenderedPage(OperatorCollection operators, Page page, TextBuilder textBuilder)
	{
		BmpDevice device = new BmpDevice();
		// The rendered bitmap is mapped onto the page's bounding rectangle, so hOCR coordinates
		// are relative to the whole page.
		using (RenderedPage renderedPage = device.RenderPage(page))
		using (System.Drawing.Bitmap image = renderedPage.GetFrame().ToBitmap())
			AppendHocrText(GetHocr(image, page), page.GetBoundingRectangle(), image, page, textBuilder, 0f);
	}

	private void RecognizeImages(OperatorCollection operators, Page page, TextBuilder textBuilder, ImagePlacementAbsorber image)
	{
		foreach (ImagePlacement imagePlacement in image.ImagePlacements)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				// Each placement is decoded into its own bitmap, and its hOCR boxes are mapped
				// onto that placement's rectangle.
				imagePlacement.Save(memoryStream);
				using (System.Drawing.Bitmap image2 = new System.Drawing.Bitmap(memoryStream))
				{
					AppendHocrText(GetHocr(image2, page), imagePlacement.Rectangle, image2, page, textBuilder, imagePlacement.Rotation);
				}
			}
		}
	}

	private string GetHocr(System.Drawing.Bitmap processorTempImage, Page pdfPage)
	{
		if (hocrCallback != null)
		{
			return hocrCallback(processorTempImage);
		}
		// When only the page-aware callback was supplied, it also receives the page that is being
		// recognized.
		return hocrWithPageCallback(processorTempImage, pdfPage);
	}
}
