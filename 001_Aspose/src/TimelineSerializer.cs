/*
 * Writes the timeline XML part for one worksheet: WriteContent opens the root element, adds four
 * namespace attributes, writes one child per timeline whose SheetName matches the constructor's
 * sheet name, then closes and flushes. Each child carries name, cache name and caption, the four
 * display flags only when off, both levels as indexes, the scroll date, the style name when set,
 * and any extension XML after the attributes.
 */
using Aspose.Cells;
using Aspose.Cells.Timelines;
using System.Diagnostics;

internal sealed class TimelineSerializer : PartWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TimelineCollection timelines;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string sheetName;

    internal TimelineSerializer(TimelineCollection c, string e)
    {
      this.timelines = c;
      this.sheetName = e;
    }

    internal override void WriteContent(XmlStreamWriter c)
    {
      c.WriteStandalone(true);
      c.WriteSimpleElement(StringTable.GetString(-301166989));
      // Namespaces must go out while the root start tag is still open, before any child element.
      this.WriteNamespaces(c);
      this.WriteTimelines(c);
      c.WriteFullEndElement();
      c.WriteNewLineIfIndented();
      c.Flush();
    }

    private void WriteTimelines(XmlStreamWriter c)
    {
      int count = this.timelines.Count;
      Timeline timeline = (Timeline) null;
      for (int index = 0; index < count; ++index)
      {
        timeline = this.timelines[index];
        // Exact, case-sensitive match; a sheet with no timelines still gets an empty root element.
        if (!(timeline.SheetName != this.sheetName))
        {
          c.WriteSimpleElement(StringTable.GetString(-301167005));
          c.WriteEscapedAttribute(StringTable.GetString(-301357850), this.ToSafeText(timeline.TimelineName));
          c.WriteEscapedAttribute(StringTable.GetString(-301159029), this.ToSafeText(timeline.Cache.Name));
          c.WriteEscapedAttribute(StringTable.GetString(-301241433), this.ToSafeText(timeline.Caption));
          // Each flag is written only when false, all with the same value string, so a timeline
          // with every flag on has none of these attributes.
          if (!timeline.ShowHeader)
            c.WriteEscapedAttribute(StringTable.GetString(-301167012), StringTable.GetString(-301355666));
          if (!timeline.ShowSelectionLabel)
            c.WriteEscapedAttribute(StringTable.GetString(-301167037), StringTable.GetString(-301355666));
          if (!timeline.ShowTimeLevel)
            c.WriteEscapedAttribute(StringTable.GetString(-301166678), StringTable.GetString(-301355666));
          if (!timeline.ShowHorizontalScrollbar)
            c.WriteEscapedAttribute(StringTable.GetString(-301166690), StringTable.GetString(-301355666));
          int level = TimelineConverters.TimelineLevelToIndex(timeline.Level);
          c.WriteEscapedAttribute(StringTable.GetString(-301118779), EnumStringConverter.FormatInt(level));
          int selectionLevel = TimelineConverters.TimelineLevelToIndex(timeline.SelectionLevel);
          c.WriteEscapedAttribute(StringTable.GetString(-301166600), EnumStringConverter.FormatInt(selectionLevel));
          c.WriteEscapedAttribute(StringTable.GetString(-301166621), TimelineConverters.FormatDate(timeline.ScrollPosition));
          if (!this.IsEmpty(timeline.GetStyleName()))
            c.WriteEscapedAttribute(StringTable.GetString(-301208447), timeline.GetStyleName());
          // Written after the last attribute, since text content closes the start tag.
          if (timeline.ExtensionXml != null)
            c.WriteText(timeline.ExtensionXml);
          c.WriteFullEndElement();
        }
      }
    }

    private bool IsEmpty(string c) => string.IsNullOrEmpty(c);

    /// <summary>
    /// null and empty both become an empty string, so the attribute is still written.
    /// </summary>
    private string ToSafeText(string c) => this.IsEmpty(c) ? string.Empty : c;

    private void WriteNamespaces(XmlStreamWriter c)
    {
      c.WriteEscapedAttribute(StringTable.GetString(-301380479), ConstantsHolder.PrimaryNamespace);
      c.WriteEscapedAttribute(StringTable.GetString(-301081430), StringTable.GetString(-301081445));
      c.WriteEscapedAttribute(StringTable.GetString(-301122392), StringTable.GetString(-301208323));
      c.WriteEscapedAttribute(StringTable.GetString(-301293904), ConstantsHolder.SecondaryNamespace);
    }
}
