/*
 * Writes a worksheet's extension block to XML: conditional formatting extensions, sparkline
 * groups, slicer lists and a timeline list. Write first calls HasExtensions, which normalizes the
 * sparkline groups before counting them, and writes nothing when there is no extension content.
 * Otherwise it opens one wrapper element, fills it in a fixed order and closes it. Each part opens
 * its own child elements, skips itself when its data is absent, and closes what it opened with
 * WriteFullEndElement. The workbook, the sheet and the shared formula renderer all come from the
 * SheetSaveWriter given to the constructor.
 */
using System;
using System.Drawing;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;

#nullable disable
internal sealed class SparklineXmlWriter
{
  [FieldFlag]
  private Workbook workbook;
  [FieldFlag]
  private Worksheet worksheet;
  [FieldFlag]
  private SheetSaveWriter saveWriter;

  internal SparklineXmlWriter(SheetSaveWriter writer)
  {
    this.saveWriter = writer;
    this.workbook = writer.Book;
    this.worksheet = writer.Sheet;
  }

  internal void Write(XmlStreamWriter writer, WorksheetXmlWriter3 sheetWriter)
  {
    // HasExtensions is also the call that normalizes the sparkline groups, so it has to run before
    // WriteSparklineGroups.
    if (!this.HasExtensions())
      return;
    writer.WriteSimpleElement(StringTable.Get(-301125070));
    // The sheet writer's conditional formatting output comes first inside the wrapper, followed by
    // the sparklines, the two slicer lists and the timeline list.
    sheetWriter.WriteConditionalFormattingExt(writer);
    this.WriteSparklineGroups(writer);
    this.WriteSlicerList(writer, SlicerListKind.Standard);
    this.WriteSlicerList(writer, SlicerListKind.Table);
    this.WriteTimelineList(writer);
    writer.WriteFullEndElement();
  }

  private void WriteSlicerList(XmlStreamWriter writer, SlicerListKind kind)
  {
    // Only the entry stored under this kind's key is written. A null cache or a missing entry
    // writes nothing.
    if (this.saveWriter.SlicerCache == null)
      return;
    string str1 = (string) null;
    string str2 = (string) null;
    string str3 = (string) null;
    // Each kind picks a cache key, a namespace prefix and a namespace: X14 for Standard and X15
    // for Table.
    switch (kind)
    {
      case SlicerListKind.Standard:
        str1 = StringTable.Get(-301089762);
        str2 = StringTable.Get(-301164498);
        str3 = ConstantsHolder.X14Namespace;
        break;
      case SlicerListKind.Table:
        str1 = StringTable.Get(-301089687);
        str3 = ConstantsHolder.X15Namespace;
        str2 = StringTable.Get(-301163979);
        break;
    }
    // The rootPath of the entry found here becomes an attribute value on the innermost element.
    FilePathInfo pathInfo = (FilePathInfo) this.saveWriter.SlicerCache[(object) str1];
    if (pathInfo == null)
      return;
    writer.WriteSimpleElement(StringTable.Get(-301125075));
    writer.WriteEscapedAttribute(StringTable.Get(-301081109), str1);
    // Declares the chosen prefix on the extension element.
    writer.WriteQualifiedAttribute(StringTable.Get(-301380479), str2, (string) null, str3);
    // For Table, the inner elements switch to the Standard kind's prefix, which is declared again
    // with the X14 namespace on the first inner element.
    if (kind == SlicerListKind.Table)
      str2 = StringTable.Get(-301164498);
    writer.WriteStartElementRaw(str2, StringTable.Get(-301144708), false);
    if (kind == SlicerListKind.Table)
      writer.WriteQualifiedAttribute(StringTable.Get(-301380479), str2, (string) null, ConstantsHolder.X14Namespace);
    writer.WriteStartElementRaw(str2, StringTable.Get(-301159016), false);
    writer.WriteEscapedAttribute(StringTable.Get(-301105037), pathInfo.rootPath);
    // These three end tags close the innermost element, the list element and the extension
    // element, matching the three elements opened above.
    writer.WriteFullEndElement();
    writer.WriteFullEndElement();
    writer.WriteFullEndElement();
  }

  private void WriteTimelineList(XmlStreamWriter writer)
  {
    if (this.saveWriter.TimelineCache == null)
      return;
    string key = StringTable.Get(-301090035);
    string prefix = StringTable.Get(-301163979);
    string ns = ConstantsHolder.X15Namespace;
    // Follows the same shape as a slicer list, but with only the X15 prefix, one fixed key and its
    // own two inner element names.
    FilePathInfo pathInfo = (FilePathInfo) this.saveWriter.TimelineCache[(object) key];
    if (pathInfo == null)
      return;
    writer.WriteSimpleElement(StringTable.Get(-301125075));
    writer.WriteEscapedAttribute(StringTable.Get(-301081109), key);
    writer.WriteQualifiedAttribute(StringTable.Get(-301380479), prefix, (string) null, ns);
    writer.WriteStartElementRaw(prefix, StringTable.Get(-301144733), false);
    writer.WriteStartElementRaw(prefix, StringTable.Get(-301144752), false);
    writer.WriteEscapedAttribute(StringTable.Get(-301105037), pathInfo.rootPath);
    writer.WriteFullEndElement();
    writer.WriteFullEndElement();
    writer.WriteFullEndElement();
  }

  private bool HasExtensions()
  {
    // Normalize may change the collection, so the count is read afterwards. An empty collection
    // falls through to the other checks.
    if (this.worksheet.HasSparklineGroups())
    {
      this.worksheet.SparklineGroupCollection.Normalize();
      if (this.worksheet.SparklineGroupCollection.Count > 0)
        return true;
    }
    // Any conditional formatting extension, or any non-empty slicer or timeline cache, is enough
    // to write the block.
    return this.HasConditionalFormattingExtensions() || this.saveWriter.SlicerCache != null && this.saveWriter.SlicerCache.Count > 0 || this.saveWriter.TimelineCache != null && this.saveWriter.TimelineCache.Count > 0;
  }

  private bool HasConditionalFormattingExtensions()
  {
    return this.worksheet.HasConditionalFormattings() && this.worksheet.ConditionalFormattingCollection.HasExtensions();
  }

  private void WriteSparklineGroups(XmlStreamWriter writer)
  {
    if (!this.worksheet.HasSparklineGroups())
      return;
    // An existing formula renderer is pointed at this sheet and reset before any sparkline formula
    // is rendered. When none exists yet, WriteSparkline creates one.
    if (this.saveWriter.Context.FormulaRenderer != null)
    {
      this.saveWriter.Context.FormulaRenderer.SetSheet(this.saveWriter.Sheet);
      this.saveWriter.Context.FormulaRenderer.Reset();
    }
    writer.WriteSimpleElement(StringTable.Get(-301125075));
    writer.WriteEscapedAttribute(StringTable.Get(-301081109), StringTable.Get(-301144762));
    // The extension element declares the X14 namespace, and the inner list element gets one fixed
    // attribute pair from the string table.
    writer.WriteEscapedAttribute(StringTable.Get(-301125002), ConstantsHolder.X14Namespace);
    writer.WriteSimpleElement(StringTable.Get(-301139311));
    writer.WriteEscapedAttribute(StringTable.Get(-301114735), StringTable.Get(-301114750));
    foreach (SparklineGroup group in this.worksheet.SparklineGroupCollection)
      this.WriteSparklineGroup(writer, group);
    // Closes the group list and then the extension element.
    writer.WriteFullEndElement();
    writer.WriteFullEndElement();
  }

  private void WriteSparklineGroup(XmlStreamWriter writer, SparklineGroup group)
  {
    writer.WriteSimpleElement(StringTable.Get(-301139201));
    // Attributes are written before any colour or child element, because they belong to the group
    // element just opened.
    this.WriteSparklineGroupAttributes(writer, group);
    // Each of the eight colours is skipped when null, so only colours that are set produce
    // elements.
    this.WriteColor(writer, StringTable.Get(-301139226), group.SeriesColor);
    this.WriteColor(writer, StringTable.Get(-301139244), group.NegativePointsColor);
    this.WriteColor(writer, StringTable.Get(-301139400), group.HorizontalAxisColor);
    this.WriteColor(writer, StringTable.Get(-301139416), group.MarkersColor);
    this.WriteColor(writer, StringTable.Get(-301139427), group.FirstPointColor);
    this.WriteColor(writer, StringTable.Get(-301139444), group.LastPointColor);
    this.WriteColor(writer, StringTable.Get(-301139332), group.HighPointColor);
    this.WriteColor(writer, StringTable.Get(-301139348), group.LowPointColor);
    string dateRange = group.HorizontalAxisDateRange;
    // The date range element appears only when a range is set, and WriteSparklineGroupAttributes
    // adds a matching flag attribute under the same condition.
    if (dateRange != null)
      writer.WriteElement(StringTable.Get(-301144869), dateRange);
    writer.WriteSimpleElement(StringTable.Get(-301139363));
    foreach (Sparkline sparkline in group.Sparklines)
      this.WriteSparkline(writer, sparkline);
    // Closes the sparklines container and then the group element.
    writer.WriteFullEndElement();
    writer.WriteFullEndElement();
  }

  private void WriteSparkline(XmlStreamWriter writer, Sparkline sparkline)
  {
    writer.WriteSimpleElement(StringTable.Get(-301139392));
    if (sparkline.FormulaData != null)
    {
      // The renderer is created lazily on the first sparkline that has a formula, then bound to
      // this sheet with the Sparkline kind. Later sparklines reuse it.
      if (this.saveWriter.Context.FormulaRenderer == null)
      {
        this.saveWriter.Context.CreateFormulaRenderer();
        this.saveWriter.Context.FormulaRenderer.SetSheet(this.saveWriter.Sheet);
        this.saveWriter.Context.FormulaRenderer.Kind = ActionKind.Sparkline;
      }
      // Owner is set to the current sparkline before its formula is appended.
      this.saveWriter.Context.FormulaRenderer.Owner = sparkline;
      StringBuilder output = new StringBuilder();
      this.saveWriter.Context.FormulaRenderer.Append(sparkline.FormulaData, 0, -1, output);
      // The rendered text's first character is dropped, so a 12-character result yields its last
      // 11 characters. A result of one character or less writes no formula element.
      if (output.Length > 1)
        writer.WriteElement(StringTable.Get(-301144869), output.ToString(1, output.Length - 1));
    }
    // The sparkline's cell is always written, as a cell name built from its row and column.
    writer.WriteElement(StringTable.Get(-301144151), CellsHelper.CellIndexToName(sparkline.Row, sparkline.Column));
    writer.WriteFullEndElement();
  }

  private void WriteSparklineGroupAttributes(XmlStreamWriter writer, SparklineGroup group)
  {
    // Most attributes are written only when they differ from a default. Custom max and min values
    // appear only for Custom axis types, line weight only for Line groups not at 0.75, and the
    // type only when it is not Line.
    if (group.VerticalAxisMaxValueType == SparklineAxisMinMaxType.Custom)
      writer.WriteEscapedAttribute(StringTable.Get(-301139020), EnumStringConverter.FormatDouble(group.CustomMaxValue));
    if (group.VerticalAxisMinValueType == SparklineAxisMinMaxType.Custom)
      writer.WriteEscapedAttribute(StringTable.Get(-301139036), EnumStringConverter.FormatDouble(group.CustomMinValue));
    if (group.Type == SparklineType.Line && group.LineWeight != 0.75)
      writer.WriteEscapedAttribute(StringTable.Get(-301139052), EnumStringConverter.FormatDouble(group.LineWeight));
    if (group.Type != SparklineType.Line)
      writer.WriteEscapedAttribute(StringTable.Get(-301357884), EnumStringConverter.FormatSparklineType(group.Type));
    // Every true flag below is written with the same string from the table, and false flags are
    // left out.
    if (group.HorizontalAxisDateRange != null)
      writer.WriteEscapedAttribute(StringTable.Get(-301316207), StringTable.Get(-301362082));
    // Zero for empty cells and AutoIndividual for the axis min and max types are left out.
    if (group.PlotEmptyCellsType != PlotEmptyCellsType.Zero)
      writer.WriteEscapedAttribute(StringTable.Get(-301138949), EnumStringConverter.FormatPlotEmptyCellsType(group.PlotEmptyCellsType));
    // Markers are written only for Line groups.
    if (group.Type == SparklineType.Line && group.ShowMarkers)
      writer.WriteEscapedAttribute(StringTable.Get(-301317711), StringTable.Get(-301362082));
    if (group.ShowHighPoint)
      writer.WriteEscapedAttribute(StringTable.Get(-301318036), StringTable.Get(-301362082));
    if (group.ShowLowPoint)
      writer.WriteEscapedAttribute(StringTable.Get(-301317725), StringTable.Get(-301362082));
    if (group.ShowFirstPoint)
      writer.WriteEscapedAttribute(StringTable.Get(-301317735), StringTable.Get(-301362082));
    if (group.ShowLastPoint)
      writer.WriteEscapedAttribute(StringTable.Get(-301318055), StringTable.Get(-301362082));
    if (group.ShowNegativePoints)
      writer.WriteEscapedAttribute(StringTable.Get(-301317739), StringTable.Get(-301362082));
    if (group.ShowHorizontalAxis)
      writer.WriteEscapedAttribute(StringTable.Get(-301138975), StringTable.Get(-301362082));
    if (group.DisplayHidden)
      writer.WriteEscapedAttribute(StringTable.Get(-301138986), StringTable.Get(-301362082));
    if (group.VerticalAxisMinValueType != SparklineAxisMinMaxType.AutoIndividual)
      writer.WriteEscapedAttribute(StringTable.Get(-301139142), EnumStringConverter.FormatAxisMinMaxType(group.VerticalAxisMinValueType));
    if (group.VerticalAxisMaxValueType != SparklineAxisMinMaxType.AutoIndividual)
      writer.WriteEscapedAttribute(StringTable.Get(-301139160), EnumStringConverter.FormatAxisMinMaxType(group.VerticalAxisMaxValueType));
    // Right-to-left is the last attribute and is written only when set.
    if (!group.PlotRightToLeft)
      return;
    writer.WriteEscapedAttribute(StringTable.Get(-301145504), StringTable.Get(-301362082));
  }

  [BoolFlag(true)]
  private void WriteColor(XmlStreamWriter writer, string elementName, CellsColor color)
  {
    // A null colour writes no element.
    if (color == null)
      return;
    CellColor2 colorValue = color.ColorValue;
    // The element name is a fixed table prefix followed by the given name.
    writer.WriteSimpleElement(StringTable.Get(-301139170) + elementName);
    // Theme colours write the theme index from GetIndexedValue. RGB colours read the same value as
    // an ARGB integer and write it as hex after a fixed prefix. Any other type uses the colour's
    // Color property. Tint is written only in the first two cases, and only when nonzero.
    if (colorValue.GetColorType() == ColorType.Theme)
    {
      writer.WriteEscapedAttribute(StringTable.Get(-301161229), EnumStringConverter.FormatInt(colorValue.GetIndexedValue()));
      if (colorValue.GetTint() != 0.0)
        writer.WriteEscapedAttribute(StringTable.Get(-301160389), this.FormatTint(colorValue.GetTint()));
    }
    else if (colorValue.GetColorType() == ColorType.RGB)
    {
      writer.WriteEscapedAttribute(StringTable.Get(-301254818), StringTable.Get(-301367592) + EnumStringConverter.FormatColorHex(Color.FromArgb(colorValue.GetIndexedValue())));
      if (colorValue.GetTint() != 0.0)
        writer.WriteEscapedAttribute(StringTable.Get(-301160389), this.FormatTint(colorValue.GetTint()));
    }
    else
      writer.WriteEscapedAttribute(StringTable.Get(-301254818), StringTable.Get(-301367592) + EnumStringConverter.FormatColorHex(color.Color));
    writer.WriteFullEndElement();
  }

  private string FormatTint(double tint)
  {
    // A tint within 0.0001 of one of a fixed set of values is written as a stored string from the
    // table. Any other tint is formatted as a number.
    double num = 0.0001;
    if (tint < 0.0)
    {
      // For example, -0.25 gives a difference of about 0.25, which is not a match. But -0.25 lies
      // within 0.000023 of -0.249977111117893, so the second table string is returned.
      double difference = tint + 0.499984740745262;
      if (Math.Abs(difference) < num)
        return StringTable.Get(-301139189);
      if (difference > 0.0 && Math.Abs(tint + 0.249977111117893) < num)
        return StringTable.Get(-301139086);
    }
    else
    {
      // Positive values are split at 0.3999755851924192. Above it, 0.5 matches 0.499984740745262
      // within 0.000016. Below it, 0.3 misses both 0.3499862666707358 and 0.249977111117893 and
      // falls through to FormatDouble.
      double difference = tint - 0.3999755851924192;
      if (Math.Abs(difference) < num)
        return StringTable.Get(-301139111);
      if (difference > 0.0)
      {
        difference = tint - 0.499984740745262;
        if (Math.Abs(difference) < num)
          return StringTable.Get(-301139129);
        // Beyond 0.499984740745262, only 0.7999816888943144 is recognized.
        if (difference > 0.0 && Math.Abs(tint - 0.7999816888943144) < num)
          return StringTable.Get(-301139793);
      }
      else
      {
        difference = tint - 0.3499862666707358;
        if (Math.Abs(difference) < num)
          return StringTable.Get(-301139819);
        if (difference < 0.0 && Math.Abs(tint - 0.249977111117893) < num)
          return StringTable.Get(-301139725);
      }
    }
    // This fallback is used for every tint not matched above.
    return EnumStringConverter.FormatDouble(tint);
  }
}
