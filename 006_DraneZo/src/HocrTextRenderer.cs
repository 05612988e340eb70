/// <summary>
/// Adds recognized text to document pages from hOCR XML that a caller-supplied callback returns for
/// each bitmap. ApplyToDocument decides per page whether to render the whole page to a bitmap or to
/// recognize each placed image separately. DrawHocrText maps each word's pixel box onto the page
/// area and appends a text fragment through a TextBuilder. AppendOcrOperators then wraps the built
/// operators in a text block drawn in invisible mode and adds them to the page. Only one of the two
/// callback fields is set, depending on the constructor used.
/// </summary>
internal sealed class HocrTextRenderer
{
	private readonly DraneZo.Document.CallBackGetHocr getHocr;

	private readonly DraneZo.Document.CallBackGetHocrWithPage getHocrWithPage;

	internal HocrTextRenderer(DraneZo.Document.CallBackGetHocr callback)
	{
		if (callback == null)
		{
			throw new System.ArgumentException(StringTable2.GetString2(2121670860));
		}
		getHocr = callback;
	}

	internal HocrTextRenderer(DraneZo.Document.CallBackGetHocrWithPage callback)
	{
		if (callback == null)
		{
			throw new System.ArgumentException(StringTable2.GetString2(2121670860));
		}
		getHocrWithPage = callback;
	}

	private static double[] ParseBoundingBox(string[] parts)
	{
		double[] array = new double[4];
		for (int i = 0; i <= 3; i++)
		{
			array[i] = System.Convert.ToDouble(parts[i + 1]);
		}
		return array;
	}

	internal static void DrawHocrText(string hocr, DraneZo.Rectangle area, System.Drawing.Image image, DraneZo.Page page, DraneZo.Text.TextBuilder builder, float rotation)
	{
		if (string.IsNullOrEmpty(hocr))
		{
			return;
		}
		// Text matching a pattern fetched from the string table is removed before the XML is
		// loaded.
		hocr = DraneZo.Text.RegexManager.heoz(StringTable2.GetString2(2121671458)).Replace(hocr, string.Empty);
		bce document = new bce();
		// With no resolver, LoadXml does not fetch external entities or DTDs.
		document.XmlResolver = null;
		document.LoadXml(hocr);
		System.Xml.XmlNamespaceManager xmlNamespaceManager = new System.Xml.XmlNamespaceManager(document.NameTable);
		xmlNamespaceManager.AddNamespace(StringTable2.GetString2(2122290532), StringTable2.GetString2(2122312136));
		System.Xml.XmlNodeList xmlNodeList = document.SelectNodes(StringTable2.GetString2(2121671448), xmlNamespaceManager);
		// When the namespace-qualified query finds nothing, a second query without the namespace
		// manager is tried.
		if (xmlNodeList == null || xmlNodeList.Count == 0)
		{
			xmlNodeList = document.SelectNodes(StringTable2.GetString2(2121671548));
		}
		// chws and chwt bracket the whole loop; the outer finally makes chwt run even if a node
		// fails to parse.
		builder.GetExtractor().eevo().chws();
		try
		{
			builder.GetOperators().Add(new DraneZo.Operators.GSave());
			System.Collections.IEnumerator enumerator = xmlNodeList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					System.Xml.XmlNode xmlNode = (System.Xml.XmlNode)enumerator.Current;
					// Nodes with empty text are skipped, so they need no bounding-box attribute.
					if (!(xmlNode.InnerText == string.Empty))
					{
						double[] array = ParseBoundingBox(xmlNode.Attributes[StringTable2.GetString2(2122296273)].Value.Split(new char[2] { ' ', ';' }));
						DraneZo.Text.TextFragment textFragment = new DraneZo.Text.TextFragment(xmlNode.InnerText);
						textFragment.TextState.ForegroundColor = DraneZo.Color.Red;
						textFragment.TextState.StrokingColor = DraneZo.Color.Red;
						DraneZo.Rectangle rectangle = page.RotationMatrix.Transform(area);
						// Scale factors turn image pixels into page units; a 600 by 300 area over
						// a 1200 by 600 pixel image gives 0.5 on each axis.
						double num = (double)rectangle.Width / (double)image.Width;
						double num2 = (double)rectangle.Height / (double)image.Height;
						// Pixel y grows downward and page y upward, so y values are measured down
						// from UpperRightY; with lower-left x 100, upper-right y 800, scale 0.5
						// and box 10 20 110 40, the rectangle spans x 105 to 155 and y 780 to 790.
						DraneZo.Rectangle rectangle2 = new DraneZo.Rectangle((double)rectangle.LowerLeftX + array[0] * num, (double)rectangle.UpperRightY - array[3] * num2, (double)rectangle.LowerLeftX + array[2] * num, (double)rectangle.UpperRightY - array[1] * num2, true);
						// The font size comes from the TextState helper fitting the word into its
						// target rectangle, converted with Convert.ToInt32.
						textFragment.TextState.FontSize = System.Convert.ToInt32(textFragment.TextState.__nb8e25d8c87115dcae3cb03e9(xmlNode.InnerText, rectangle2));
						textFragment.Position = new DraneZo.Text.Position((double)rectangle2.LowerLeftX, (double)rectangle2.LowerLeftY);
						builder.AppendText(textFragment);
					}
				}
			}
			finally
			{
				if (enumerator is System.IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			builder.GetOperators().Add(new DraneZo.Operators.GRestore());
		}
		finally
		{
			builder.GetExtractor().eevo().chwt();
		}
	}

	internal static void AppendOcrOperators(DraneZo.OperatorCollection operators, DraneZo.Page page)
	{
		System.Collections.Generic.List<DraneZo.Operator> list = new System.Collections.Generic.List<DraneZo.Operator>();
		list.Add(DraneZo.Operator.hcsk(new BeginTextOperator()));
		// Invisible rendering mode means the appended text leaves no visible marks on the page.
		list.Add(DraneZo.Operator.hcsk(new uwf(DraneZo.Text.TextRenderingMode.Invisible)));
		list.AddRange(operators.__n508df502af42b8ed47f63e26());
		list.Add(DraneZo.Operator.hcsk(new EndTextOperator()));
		page.hdhx().avia(list);
		page.hdhx().avif();
	}

	public bool ApplyToDocument(DraneZo.Document document, bool renderPages)
	{
		foreach (DraneZo.Page page in document.Pages)
		{
			if (page == null)
			{
				continue;
			}
			if (page.Contents.Count == 0)
			{
				continue;
			}
			if (!(page.Contents[1] is DraneZo.Operators.GSave))
			{
				page.hdhx().avib(new DraneZo.Operators.GSave());
				page.hdhx().avia(new DraneZo.Operators.GRestore());
			}
			DraneZo.OperatorCollection operatorCollection = new DraneZo.OperatorCollection(page.Resources.hdun(), (IDomNode)null);
			try
			{
				DraneZo.Text.TextBuilder textBuilder = new DraneZo.Text.TextBuilder(page, operatorCollection);
				DraneZo.ImagePlacementAbsorber imagePlacementAbsorber = new DraneZo.ImagePlacementAbsorber();
				page.Accept(imagePlacementAbsorber);
				// A page without image placements returns false at once, so later pages are not
				// processed even if earlier ones were.
				if (imagePlacementAbsorber.ImagePlacements.Count == 0)
				{
					return false;
				}
				bool flag = false;
				foreach (DraneZo.ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
				{
					IPageImageSource imageSource = imagePlacement.Image.hfyd();
					// If any placement's image source reports one of these three properties, the
					// page qualifies for whole-page rendering.
					if (imageSource.__nd8c0ad20709e496465ff5948() != null || imageSource.__nd474cf683e3db89432063f65() || imageSource.__n67ebcecbf35d9ff19a3c2100() != null)
					{
						flag = true;
						break;
					}
				}
				// Whole-page recognition runs only when requested and some image qualifies;
				// otherwise each placement is recognized with its own rectangle and rotation.
				if (renderPages && flag)
				{
					RecognizePage(operatorCollection, page, textBuilder);
				}
				else
				{
					RecognizeImagePlacements(operatorCollection, page, textBuilder, imagePlacementAbsorber);
				}
				AppendOcrOperators(operatorCollection, page);
			}
			finally
			{
				((System.IDisposable)operatorCollection)?.Dispose();
			}
		}
		// True when every non-null page with contents had at least one image placement, or when
		// there are no such pages.
		return true;
	}

	private void RecognizePage(DraneZo.OperatorCollection operators, DraneZo.Page page, DraneZo.Text.TextBuilder builder)
	{
		DraneZo.Devices.BmpDevice bmpDevice = new DraneZo.Devices.BmpDevice();
		using IContentWriter3 contentWriter = bmpDevice.gyps(page);
		System.Drawing.Bitmap bitmap = contentWriter.CurrentFont().__neae2947588a5eaf3fce4dc5e();
		try
		{
			string hocr = GetHocr(bitmap, page);
			DraneZo.Rectangle rectangle = page.hdhg();
			DrawHocrText(hocr, rectangle, bitmap, page, builder, 0f);
		}
		finally
		{
			bitmap?.Dispose();
		}
	}

	private void RecognizeImagePlacements(DraneZo.OperatorCollection operators, DraneZo.Page page, DraneZo.Text.TextBuilder builder, DraneZo.ImagePlacementAbsorber absorber)
	{
		foreach (DraneZo.ImagePlacement imagePlacement in absorber.ImagePlacements)
		{
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			try
			{
				// The placed image is saved to memory and reloaded as a Bitmap; the bitmap is
				// disposed before the stream, since a Bitmap built from a stream needs that stream
				// open while it lives.
				imagePlacement.Save(memoryStream);
				using System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(memoryStream);
				DrawHocrText(GetHocr(bitmap, page), imagePlacement.Rectangle, bitmap, page, builder, imagePlacement.Rotation);
			}
			finally
			{
				((System.IDisposable)memoryStream).Dispose();
			}
		}
	}

	private string GetHocr(System.Drawing.Bitmap bitmap, DraneZo.Page page)
	{
		string result;
		// Whichever constructor ran set exactly one callback, so the page-aware one is used only
		// when the plain one is null.
		if (getHocr != null)
		{
			result = getHocr(bitmap);
		}
		else
		{
			result = getHocrWithPage(bitmap, page);
		}
		return result;
	}
}
