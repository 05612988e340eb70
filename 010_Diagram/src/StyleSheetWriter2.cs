using System;
using Aspose.Diagram;

/// <summary>
/// The writer that for writing <seealso cref="Aspose.Diagram.StyleSheet"></seealso> object to visio
/// XML.
/// </summary>
/// <seealso cref="Aspose.Diagram.StyleSheet"></seealso>
internal sealed class StyleSheetWriter2
{
	private StyleSheet styleSheet;
	private XmlStreamWriter os;

	/// <summary>
	/// Constructor for StyleSheetWriter2.
	/// </summary>
	/// <param name="sty"> The instance of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </param>
	/// <param name="os">
	/// The instance of <seealso cref="XmlStreamWriter"></seealso>.</param>
	/// <seealso cref="Aspose.Diagram.StyleSheet">StyleSheet </seealso>
	internal StyleSheetWriter2(StyleSheet sty, XmlStreamWriter os)
	{
		this.styleSheet = sty;
		this.os = os;
	}

	/// <summary>
	/// write the style sheet element with its attributes and contents
	/// </summary>
	internal void WriteSheet()
	{
		// The open element stays open through every attribute and row writer below and is closed
		// only by the final EndEmptyOrFullElement, so nothing may be written to this stream
		// between here and that call except this sheet's own content.
		os.StartElement(StringTable.GetString2(-231390975));
		// write attributes
		Baisc();
		// The cell groups follow in a fixed order, and moving a call changes where its cells
		// appear in the output.
		WriteStyleProps();
		WriteLine();
		WriteGradientLine();
		WriteFill();
		WriteGradientFill();
		WriteEvent();
		WriteDocumentProperties();
		WriteTextBlock();
		WriteProtection();
		WriteMisc();
		WriteRulerGrid();
		WritePrintProps();
		WriteImage();
		WriteGroup();
		WriteShapeLayout();
		WritePageLayout();
		WriteThemeProps();
		// write contents
		WriteChars();
		WriteParas();
		WriteTabs();
		WriteConnections();
		WriteConnectionABCDs();
		WriteForeignData();
		// write end tag
		os.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Foreign data of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	private void WriteForeignData()
	{
		// Foreign data is written last, after all sections, just before the sheet element is
		// closed.
		ForeignDataWriter writer = new ForeignDataWriter(styleSheet.ForeignData, os);
		writer.WriteForeignData();
	}

	/// <summary>
	/// 3D format of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	public void WriteDocumentProperties()
	{
		new ThreeDFormatWriter(styleSheet.GetThreeDFormat(), os).WriteAll();
	}

	/// <summary>
	/// Print properties of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	private void WritePrintProps()
	{
		PrintPropsWriter2 writer = new PrintPropsWriter2(styleSheet.GetPrintProps(), os);
		writer.WriteAll();
	}

	/// <summary>
	/// ConnectionABCD section of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	private void WriteConnectionABCDs()
	{
		// An empty collection writes no section element at all rather than an empty one.
		if (styleSheet.ConnectionABCDs.Count == 0)
		{
			return;
		}
		// The section element is closed straight after its name attribute, before any rows are
		// written, so the rows written below are not nested inside it, unlike the character,
		// paragraph and tab sections.
		os.StartElement(StringTable.GetString2(-231419257));
		os.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413352));
		os.EndEmptyOrFullElement();
		foreach (ConnectionABCD connection in styleSheet.ConnectionABCDs)
		{
			WriteConnection(connection);
		}
	}

	/// <summary>
	/// This overload is chosen for ConnectionABCD rows; the Connection overload below uses a
	/// different writer.
	/// </summary>
	private void WriteConnection(ConnectionABCD connection)
	{
		ConnectionWriter writer = new ConnectionWriter(connection, os);
		writer.WriteConnection();
	}

	/// <summary>
	/// Connection section of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	private void WriteConnections()
	{
		if (styleSheet.Connections.Count == 0)
		{
			return;
		}
		// As with the ABCD section, the section element is closed before its rows, so the rows
		// follow it instead of being nested inside it.
		os.StartElement(StringTable.GetString2(-231419257));
		os.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413361));
		os.EndEmptyOrFullElement();
		foreach (Connection connection in styleSheet.Connections)
		{
			WriteConnection(connection);
		}
	}

	/// <summary>
	/// This overload is chosen for plain Connection rows and delegates to ConnectionWriter2.
	/// </summary>
	private void WriteConnection(Connection connection)
	{
		ConnectionWriter2 writer = new ConnectionWriter2(connection, os);
		writer.WriteConnection();
	}

	/// <summary>
	/// Tabs section of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	private void WriteTabs()
	{
		// No section element is written when there are no tab collections.
		if (styleSheet.TabsCollection.Count == 0)
		{
			return;
		}
		os.StartElement(StringTable.GetString2(-231419257));
		os.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231412864));
		// Every tab collection adds rows to one shared section element, which stays open until the
		// loop ends.
		for (int i = 0; i < styleSheet.TabsCollection.Count; i++)
		{
			TabCollection tabs = styleSheet.TabsCollection[i];
			// An empty collection still writes one row carrying a zero attribute, so the
			// collection keeps a placeholder row instead of vanishing from the output.
			if (tabs.Count == 0)
			{
				os.StartElement(StringTable.GetString2(-231419251));
				os.WriteAttribute(StringTable.GetString2(-231419198), 0);
				os.EndEmptyOrFullElement();
			}
			else
			{
				// Each tab receives its position within its own collection, so the index starts
				// again at 0 for every collection.
				for (int j = 0; j < tabs.Count; j++)
				{
					Tab tab = tabs[j];
					WriteTab(tab, j);
				}
			}
		}
		os.EndEmptyOrFullElement();
	}

	private void WriteTab(Tab tab, int index)
	{
		TabWriter writer = new TabWriter(tab, os);
		writer.WriteTab(index);
	}

	/// <summary>
	/// Paragraph section of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	private void WriteParas()
	{
		// No section element is written when there are no paragraph rows.
		if (styleSheet.Paras.Count == 0)
		{
			return;
		}
		os.StartElement(StringTable.GetString2(-231419257));
		os.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231390500));
		// Paragraph rows are nested inside the open section element, which the call after the loop
		// closes.
		foreach (Para para in styleSheet.Paras)
		{
			WritePara(para);
		}
		os.EndEmptyOrFullElement();
	}

	private void WritePara(Para para)
	{
		ParagraphWriter writer = new ParagraphWriter(para, os);
		writer.WriteParagraph();
	}

	/// <summary>
	/// Character section of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	private void WriteChars()
	{
		// No section element is written when there are no character rows.
		if (styleSheet.Chars.Count == 0)
		{
			return;
		}
		os.StartElement(StringTable.GetString2(-231419257));
		os.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231390516));
		string formula;
		foreach (Aspose.Diagram.Char character in styleSheet.Chars)
		{
			// A font formula that is only a number is cleared before writing, so only the value is
			// emitted for it. This changes the character object itself, not just the output.
			if (!character.Font.Ufe.IsEmpty())
			{
				formula = character.Font.Ufe.F;
				// For example, a formula of "3" is cleared, while a formula that is not a plain
				// numeric string is kept and written.
				if (DataConversionHelper.IsNumericString(formula))
				{
					character.Font.Ufe.F = string.Empty;
				}
			}
			WriteChar(character);
		}
		os.EndEmptyOrFullElement();
	}

	private void WriteChar(Aspose.Diagram.Char character)
	{
		CharacterWriter2 writer = new CharacterWriter2(character, os);
		writer.WriteCharacter();
	}

	/// <summary>
	/// Writes the page layout cells one by one, in a fixed order.
	/// </summary>
	private void WritePageLayout()
	{
		WriteResizePage();
		WriteEnableGrid();
		WriteDynamicsOff();
		WriteCtrlAsInput();
		WritePlaceStyle();
		WriteRouteStyle();
		WritePlaceDepth();
		WritePlowCode();
		WriteLineJumpCode();
		WriteLineJumpStyle();
		WritePageLineJumpDirX();
		WritePageLineJumpDirY();
		WriteLineToNodeX();
		WriteLineToNodeY();
		WriteBlockSizeX();
		WriteBlockSizeY();
		WriteAvenueSizeX();
		WriteAvenueSizeY();
		WriteLineToLineX();
		WriteLineToLineY();
		WriteLineJumpFactorX();
		WriteLineJumpFactorY();
		WriteLineAdjustFrom();
		WriteLineAdjustTo();
		WritePlaceFlip();
		WriteLineRouteExt();
		WritePageShapeSplit();
	}

	private void WriteThemeProps()
	{
		ThemeXmlWriter writer = new ThemeXmlWriter(styleSheet.GetThemeProperties(), os);
		writer.WriteAll();
	}

	/// <summary>
	/// Writes the shape and connector layout cells one by one, in a fixed order.
	/// </summary>
	private void WriteShapeLayout()
	{
		WriteShapePermeableX();
		WriteShapePermeableY();
		WriteShapePermeablePlace();
		WriteShapeFixedCode();
		WriteShapePlowCode();
		WriteShapeRouteStyle();
		WriteConFixedCode();
		WriteConLineJumpCode();
		WriteConLineJumpStyle();
		WriteConLineJumpDirX();
		WriteConLineJumpDirY();
		WriteShapePlaceFlip();
		WriteConLineRouteExt();
		WriteShapeSplit();
		WriteShapeSplittable();
	}

	/// <summary>
	/// Writes the group behaviour cells one by one, in a fixed order.
	/// </summary>
	private void WriteGroup()
	{
		WriteSelectMode();
		WriteDisplayMode();
		WriteIsDropTarget();
		WriteIsSnapTarget();
		WriteIsTextEditTarget();
		WriteDontMoveChildren();
	}

	/// <summary>
	/// Writes the image adjustment cells one by one, in a fixed order.
	/// </summary>
	private void WriteImage()
	{
		WriteGamma();
		WriteContrast();
		WriteBrightness();
		WriteSharpen();
		WriteBlur();
		WriteDenoise();
		WriteTransparency();
	}

	/// <summary>
	/// Writes the ruler and grid cells one by one, in a fixed order.
	/// </summary>
	private void WriteRulerGrid()
	{
		WriteXRulerDensity();
		WriteYRulerDensity();
		WriteXRulerOrigin();
		WriteYRulerOrigin();
		WriteXGridDensity();
		WriteYGridDensity();
		WriteXGridSpacing();
		WriteYGridSpacing();
		WriteXGridOrigin();
		WriteYGridOrigin();
	}

	/// <summary>
	/// Writes the miscellaneous cells one by one, in a fixed order.
	/// </summary>
	private void WriteMisc()
	{
		WriteNoObjHandles();
		WriteNonPrinting();
		WriteNoCtlHandles();
		WriteNoAlignBox();
		WriteUpdateAlignBox();
		WriteHideText();
		WriteDynFeedback();
		WriteGlueType();
		WriteWalkPreference();
		WriteBegTrigger();
		WriteEndTrigger();
		WriteObjType();
		WriteComment();
		WriteIsDropSource();
		WriteNoLiveDynamics();
		WriteLangId();
		WriteShapeKeywords();
		WriteDropOnPageScale();
		WriteLocalizeMerge();
		WriteCalendar();
	}

	/// <summary>
	/// Writes the protection lock cells one by one, in a fixed order.
	/// </summary>
	private void WriteProtection()
	{
		WriteLockWidth();
		WriteLockHeight();
		WriteLockMoveX();
		WriteLockMoveY();
		WriteLockAspect();
		WriteLockDelete();
		WriteLockBegin();
		WriteLockEnd();
		WriteLockRotate();
		WriteLockCrop();
		WriteLockVtxEdit();
		WriteLockTextEdit();
		WriteLockFormat();
		WriteLockGroup();
		WriteLockCalcWH();
		WriteLockSelect();
		WriteLockCustProp();
		WriteLockFromGroupFormat();
		WriteLockThemeColors();
		WriteLockThemeEffects();
	}

	/// <summary>
	/// Writes the four style flag cells one by one.
	/// </summary>
	private void WriteStyleProps()
	{
		WriteEnableLineProps();
		WriteEnableFillProps();
		WriteEnableTextProps();
		WriteHideForApply();
	}

	private void WriteLine()
	{
		new LineWriter(styleSheet.Line, os).WriteAll();
	}

	private void WriteGradientLine()
	{
		// Only the gradient attributes of the line gradient are written here, not a full gradient
		// element set.
		new GradientFillWriter(styleSheet.Line.GradientLine, os).WriteGradientAttributes();
	}

	private void WriteFill()
	{
		new FillShadowWriter(styleSheet.Fill, os).WriteAll();
	}

	private void WriteGradientFill()
	{
		new GradientFillWriter2(styleSheet.Fill.GradientFill, os).WriteAll();
	}

	private void WriteEvent()
	{
		new EventWriter(styleSheet.Event, os).WriteAll();
	}

	private void WriteTextBlock()
	{
		WriteTextLeftMargin();
		WriteTextRightMargin();
		WriteTextTopMargin();
		WriteTextBottomMargin();
		WriteVerticalAlign();
		WriteTextBkgnd();
		WriteDefaultTabStop();
		WriteTextDirection();
		WriteTextBkgndTrans();
	}

	/// <summary>
	/// The minimum part of <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	private void Baisc()
	{
		// The ID attribute is always written, while the name attributes are written only when they
		// are not empty.
		os.WriteAttribute(StringTable.GetString2(-231419230), styleSheet.ID);
		os.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), styleSheet.Name);
		os.WriteNonEmptyAttribute(StringTable.GetString2(-231419218), styleSheet.NameU);
		// Each linked style is written as its ID, and only when the link is set; a null link
		// leaves out its attribute.
		if (styleSheet.LineStyle != null)
		{
			os.WriteAttribute(StringTable.GetString2(-231424852), styleSheet.LineStyle.ID);
		}
		if (styleSheet.FillStyle != null)
		{
			os.WriteAttribute(StringTable.GetString2(-231424804), styleSheet.FillStyle.ID);
		}
		if (styleSheet.TextStyle != null)
		{
			os.WriteAttribute(StringTable.GetString2(-231424836), styleSheet.TextStyle.ID);
		}

	}

	/// <summary>
	/// Attributes about <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteEnableLineProps()
	{
		os.WriteBoolValueElement(StringTable.GetString2(-231455991), styleSheet.StyleProp.EnableLineProps);
	}

	/// <summary>
	/// Attaributes about <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteEnableFillProps()
	{
		os.WriteBoolValueElement(StringTable.GetString2(-231455977), styleSheet.StyleProp.EnableFillProps);
	}

	/// <summary>
	/// Attributes about <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteEnableTextProps()
	{
		os.WriteBoolValueElement(StringTable.GetString2(-231455747), styleSheet.StyleProp.EnableTextProps);
	}

	/// <summary>
	/// Attributes about <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteHideForApply()
	{
		os.WriteBoolValueElement(StringTable.GetString2(-231455797), styleSheet.StyleProp.HideForApply);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteTextLeftMargin()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231456411), styleSheet.TextBlock.LeftMargin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteTextRightMargin()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231456394), styleSheet.TextBlock.RightMargin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteTextTopMargin()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231456448), styleSheet.TextBlock.TopMargin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteTextBottomMargin()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231456432), styleSheet.TextBlock.BottomMargin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteVerticalAlign()
	{
		// A formula cell writes its formula together with its enum value cast to int.
		this.os.WriteFormulaElement(StringTable.GetString2(-231456477), styleSheet.TextBlock.VerticalAlign.Ufe, (int) styleSheet.TextBlock.VerticalAlign.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteTextBkgnd()
	{
		this.os.WriteColorValueElement(StringTable.GetString2(-231456497), styleSheet.TextBlock.TextBkgnd);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteDefaultTabStop()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231456481), styleSheet.TextBlock.DefaultTabStop);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteTextDirection()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231456284), styleSheet.TextBlock.TextDirection.Ufe, (int) styleSheet.TextBlock.TextDirection.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteTextBkgndTrans()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231456272), styleSheet.TextBlock.TextBkgndTrans);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockWidth()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456655), styleSheet.Protection.LockWidth);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockHeight()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456703), styleSheet.Protection.LockHeight);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockMoveX()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456686), styleSheet.Protection.LockMoveX);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockMoveY()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456734), styleSheet.Protection.LockMoveY);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockAspect()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456718), styleSheet.Protection.LockAspect);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockDelete()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456765), styleSheet.Protection.LockDelete);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockBegin()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456532), styleSheet.Protection.LockBegin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockEnd()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456516), styleSheet.Protection.LockEnd);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockRotate()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456526), styleSheet.Protection.LockRotate);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockCrop()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456573), styleSheet.Protection.LockCrop);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockVtxEdit()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456558), styleSheet.Protection.LockVtxEdit);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockTextEdit()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456580), styleSheet.Protection.LockTextEdit);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockFormat()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456625), styleSheet.Protection.LockFormat);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockGroup()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231456616), styleSheet.Protection.LockGroup);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockCalcWH()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440536), styleSheet.Protection.LockCalcWH);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockSelect()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440519), styleSheet.Protection.LockSelect);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockCustProp()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440566), styleSheet.Protection.LockCustProp);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockFromGroupFormat()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440555), styleSheet.Protection.LockFromGroupFormat);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockThemeColors()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440577), styleSheet.Protection.LockThemeColors);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLockThemeEffects()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440635), styleSheet.Protection.LockThemeEffects);
	}

	/// <summary>
	/// Writes nothing; no sheet writing path shown here calls it.
	/// </summary>
	internal void WritePlaceholder()
	{
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteNoObjHandles()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440436), styleSheet.Misc.NoObjHandles);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteNonPrinting()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440417), styleSheet.Misc.NonPrinting);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteNoCtlHandles()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440471), styleSheet.Misc.NoCtlHandles);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteNoAlignBox()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440460), styleSheet.Misc.NoAlignBox);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteUpdateAlignBox()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440507), styleSheet.Misc.UpdateAlignBox);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteHideText()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440494), styleSheet.Misc.HideText);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteDynFeedback()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231440784), styleSheet.Misc.DynFeedback.Ufe, (int) styleSheet.Misc.DynFeedback.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteGlueType()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231440799), styleSheet.Misc.GlueType.Ufe, (int) styleSheet.Misc.GlueType.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteWalkPreference()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231440830), styleSheet.Misc.WalkPreference.Ufe, (int) styleSheet.Misc.WalkPreference.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteBegTrigger()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440849), styleSheet.Misc.BegTrigger);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteEndTrigger()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440840), styleSheet.Misc.EndTrigger);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteObjType()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231440887), styleSheet.Misc.ObjType.Ufe, (int) styleSheet.Misc.ObjType.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteComment()
	{
		// The comment value is cast to StrValue so that the string-cell overload is used.
		this.os.WriteStrValueElement(StringTable.GetString2(-231420257), (StrValue) styleSheet.Misc.Comment);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteIsDropSource()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440865), styleSheet.Misc.IsDropSource);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteNoLiveDynamics()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440662), styleSheet.Misc.NoLiveDynamics);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLangId()
	{
		// The language id is written as a plain integer cell with no formula.
		this.os.WriteIntValueElement(StringTable.GetString2(-231420599), styleSheet.Misc.LangID);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapeKeywords()
	{
		// Keywords are cast to StrValue so that the string-cell overload is used.
		this.os.WriteStrValueElement(StringTable.GetString2(-231440701), (StrValue) styleSheet.Misc.ShapeKeywords);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteDropOnPageScale()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231440721), styleSheet.Misc.DropOnPageScale);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLocalizeMerge()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231440649), styleSheet.Misc.LocalizeMerge);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteCalendar()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231412722), styleSheet.Misc.Calendar.Ufe, (int) styleSheet.Misc.Calendar.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteXRulerDensity()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231440715), styleSheet.RulerGrid.XRulerDensity.Ufe, (int) styleSheet.RulerGrid.XRulerDensity.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteYRulerDensity()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231440767), styleSheet.RulerGrid.YRulerDensity.Ufe, (int) styleSheet.RulerGrid.YRulerDensity.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteXRulerOrigin()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441043), styleSheet.RulerGrid.XRulerOrigin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteYRulerOrigin()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441032), styleSheet.RulerGrid.YRulerOrigin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteXGridDensity()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441077), styleSheet.RulerGrid.XGridDensity.Ufe, (int) styleSheet.RulerGrid.XGridDensity.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteYGridDensity()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441066), styleSheet.RulerGrid.YGridDensity.Ufe, (int) styleSheet.RulerGrid.YGridDensity.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteXGridSpacing()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441119), styleSheet.RulerGrid.XGridSpacing);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteYGridSpacing()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441140), styleSheet.RulerGrid.YGridSpacing);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteXGridOrigin()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441121), styleSheet.RulerGrid.XGridOrigin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteYGridOrigin()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231440919), styleSheet.RulerGrid.YGridOrigin);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteGamma()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231440901), styleSheet.Image.Gamma);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteContrast()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231440945), styleSheet.Image.Contrast);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteBrightness()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231440930), styleSheet.Image.Brightness);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteSharpen()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231440977), styleSheet.Image.Sharpen);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteBlur()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231440963), styleSheet.Image.Blur);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteDenoise()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231440976), styleSheet.Image.Denoise);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteTransparency()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441018), styleSheet.Image.Transparency);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteSelectMode()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441007), styleSheet.Group.SelectMode.Ufe, (int) styleSheet.Group.SelectMode.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteDisplayMode()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231412829), styleSheet.Group.DisplayMode.Ufe, (int) styleSheet.Group.DisplayMode.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteIsDropTarget()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441310), styleSheet.Group.IsDropTarget);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteIsSnapTarget()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441331), styleSheet.Group.IsSnapTarget);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteIsTextEditTarget()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441320), styleSheet.Group.IsTextEditTarget);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteDontMoveChildren()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441369), styleSheet.Group.DontMoveChildren);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapePermeableX()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441394), styleSheet.Layout.ShapePermeableX);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapePermeableY()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441388), styleSheet.Layout.ShapePermeableY);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapePermeablePlace()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441182), styleSheet.Layout.ShapePermeablePlace);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapeFixedCode()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441212), styleSheet.Layout.ShapeFixedCode.Ufe, (int) styleSheet.Layout.ShapeFixedCode.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapePlowCode()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441199), styleSheet.Layout.ShapePlowCode.Ufe, (int) styleSheet.Layout.ShapePlowCode.Value);
	}

	/// <summary>
	/// Attributes about shape which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapeRouteStyle()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441219), styleSheet.Layout.ShapeRouteStyle.Ufe, (int) styleSheet.Layout.ShapeRouteStyle.Value);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteConFixedCode()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441269), styleSheet.Layout.ConFixedCode.Ufe, (int) styleSheet.Layout.ConFixedCode.Value);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteConLineJumpCode()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441258), styleSheet.Layout.ConLineJumpCode.Ufe, (int) styleSheet.Layout.ConLineJumpCode.Value);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteConLineJumpStyle()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441540), styleSheet.Layout.ConLineJumpStyle.Ufe, (int) styleSheet.Layout.ConLineJumpStyle.Value);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteConLineJumpDirX()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441589), styleSheet.Layout.ConLineJumpDirX.Ufe, (int) styleSheet.Layout.ConLineJumpDirX.Value);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteConLineJumpDirY()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441583), styleSheet.Layout.ConLineJumpDirY.Ufe, (int) styleSheet.Layout.ConLineJumpDirY.Value);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapePlaceFlip()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441601), styleSheet.Layout.ShapePlaceFlip.Ufe, (int) styleSheet.Layout.ShapePlaceFlip.Value);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteConLineRouteExt()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441646), styleSheet.Layout.ConLineRouteExt.Ufe, (int) styleSheet.Layout.ConLineRouteExt.Value);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapeSplit()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441416), styleSheet.Layout.ShapeSplit);
	}

	/// <summary>
	/// Attributes about connection which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteShapeSplittable()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441463), styleSheet.Layout.ShapeSplittable);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteResizePage()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441522), styleSheet.PageLayout.ResizePage);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteEnableGrid()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441505), styleSheet.PageLayout.EnableGrid);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteDynamicsOff()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441816), styleSheet.PageLayout.DynamicsOff);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteCtrlAsInput()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441798), styleSheet.PageLayout.CtrlAsInput);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WritePlaceStyle()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441838), styleSheet.PageLayout.PlaceStyle.Ufe, (int) styleSheet.PageLayout.PlaceStyle.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteRouteStyle()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441885), styleSheet.PageLayout.RouteStyle.Ufe, (int) styleSheet.PageLayout.RouteStyle.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WritePlaceDepth()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441908), styleSheet.PageLayout.PlaceDepth.Ufe, (int) styleSheet.PageLayout.PlaceDepth.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WritePlowCode()
	{
		// Unlike the other code cells on the page, the plow code is written as a plain int with no
		// formula.
		this.os.WriteIntValueElement(StringTable.GetString2(-231441891), styleSheet.PageLayout.PlowCode);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineJumpCode()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441684), styleSheet.PageLayout.LineJumpCode.Ufe, (int) styleSheet.PageLayout.LineJumpCode.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineJumpStyle()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441665), styleSheet.PageLayout.LineJumpStyle.Ufe, (int) styleSheet.PageLayout.LineJumpStyle.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WritePageLineJumpDirX()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441717), styleSheet.PageLayout.PageLineJumpDirX.Ufe, (int) styleSheet.PageLayout.PageLineJumpDirX.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WritePageLineJumpDirY()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441710), styleSheet.PageLayout.PageLineJumpDirY.Ufe, (int) styleSheet.PageLayout.PageLineJumpDirY.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineToNodeX()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441735), styleSheet.PageLayout.LineToNodeX);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineToNodeY()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441781), styleSheet.PageLayout.LineToNodeY);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteBlockSizeX()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231441771), styleSheet.PageLayout.BlockSizeX);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteBlockSizeY()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231442074), styleSheet.PageLayout.BlockSizeY);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteAvenueSizeX()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231442057), styleSheet.PageLayout.AvenueSizeX);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteAvenueSizeY()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231442111), styleSheet.PageLayout.AvenueSizeY);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineToLineX()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231442093), styleSheet.PageLayout.LineToLineX);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineToLineY()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231442115), styleSheet.PageLayout.LineToLineY);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineJumpFactorX()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231442161), styleSheet.PageLayout.LineJumpFactorX);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineJumpFactorY()
	{
		this.os.WriteDoubleValueElement(StringTable.GetString2(-231442155), styleSheet.PageLayout.LineJumpFactorY);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineAdjustFrom()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441949), styleSheet.PageLayout.LineAdjustFrom.Ufe, (int) styleSheet.PageLayout.LineAdjustFrom.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineAdjustTo()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441976), styleSheet.PageLayout.LineAdjustTo.Ufe, (int) styleSheet.PageLayout.LineAdjustTo.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WritePlaceFlip()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231441957), styleSheet.PageLayout.PlaceFlip.Ufe, (int) styleSheet.PageLayout.PlaceFlip.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WriteLineRouteExt()
	{
		this.os.WriteFormulaElement(StringTable.GetString2(-231442005), styleSheet.PageLayout.LineRouteExt.Ufe, (int) styleSheet.PageLayout.LineRouteExt.Value);
	}

	/// <summary>
	/// Attributes about page which is <seealso cref="Aspose.Diagram.StyleSheet"></seealso>.
	/// </summary>
	internal void WritePageShapeSplit()
	{
		this.os.WriteBoolValueElement(StringTable.GetString2(-231441994), styleSheet.PageLayout.PageShapeSplit);
	}
}
