/*
 * Reads an XML part describing timelines into the sheet held by the context. ReadTimelines first
 * checks that the root element has the expected name and throws CellsException otherwise. It then
 * walks the root's children, turning each matching child into a Timeline and skipping the rest.
 * Each Timeline is added to the sheet's timeline list as soon as it is created, then filled from
 * its attributes, then registered in context.TimelineMap under its name. A non-empty
 * extension-list child inside a timeline is kept as raw XML.
 */
using Aspose.Cells;
using Aspose.Cells.Timelines;

internal sealed class TimelineReader
{
    internal WorkbookLoadContext LoadContext;
    private SheetContext3 context;
    private string partName;
    private string sourcePath;

    /// <summary>
    /// Only stores the arguments. Reading starts with ReadTimelines.
    /// </summary>
    internal TimelineReader(WorkbookLoadContext loadContext, SheetContext3 context, string partName, string sourcePath)
    {
        LoadContext = loadContext;
        this.context = context;
        this.partName = partName;
        this.sourcePath = sourcePath;
    }

    /// <summary>
    /// The reader must be positioned at or before the root element, because ValidateRoot moves to
    /// content before checking.
    /// </summary>
    internal void ReadTimelines(XmlTokenReader reader)
    {
        ValidateRoot(reader);
        // An empty root element means the part holds no timelines, so nothing is added.
        if (reader.IsEmptyElement())
        {
            return;
        }
        if (reader.GetQualifiedName() == StringTable.GetString(-301166989) && reader.GetNodeType() == NodeKind2.Element)
        {
            ReadRootAttributes(reader);
        }
        // Steps past the root's start tag, so the loop sees only the root's children.
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.GetString(-301167005))
            {
                ReadTimeline(reader);
            }
            else
            {
                // Unknown children are skipped together with their content, so their nested
                // elements are not mistaken for timelines.
                reader.SkipElementContent();
            }
        }
    }

    private void ReadTimeline(XmlTokenReader reader)
    {
        // The timeline joins the sheet's list before any attribute is read, so one without
        // attributes is still kept.
        Timeline timeline = new Timeline(context.Sheet.GetTimelineCollection(), null);
        timeline.SourcePath = sourcePath;
        context.Sheet.TimelineList.AddItem(timeline);
        // Attributes are matched by qualified name; unmatched attributes are ignored.
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301357850))
                {
                    timeline.NameValue = reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301159029))
                {
                    // The cache is resolved by name against the workbook's timeline caches, so
                    // those caches must already be loaded when this part is read.
                    timeline.CacheValue = context.Sheet.Workbook.Worksheets.GetTimelineCaches().GetByName(reader.ReadValueString());
                }
                else if (name == StringTable.GetString(-301241433))
                {
                    timeline.Caption = reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301167012))
                {
                    timeline.ShowHeaderValue = reader.ReadValueBool(false);
                }
                else if (name == StringTable.GetString(-301167037))
                {
                    timeline.ShowSelectionLabelValue = reader.ReadValueBool(false);
                }
                else if (name == StringTable.GetString(-301166678))
                {
                    timeline.ShowTimeLevelValue = reader.ReadValueBool(false);
                }
                else if (name == StringTable.GetString(-301166690))
                {
                    timeline.ShowHorizontalScrollbarValue = reader.ReadValueBool(false);
                }
                else if (name == StringTable.GetString(-301118779))
                {
                    // The level attributes arrive as integers and are mapped through
                    // TimelineLevelFromIndex.
                    timeline.LevelValue = TimelineConverters.TimelineLevelFromIndex(reader.ReadValueInt(0));
                }
                else if (name == StringTable.GetString(-301166600))
                {
                    timeline.SelectionLevelValue = TimelineConverters.TimelineLevelFromIndex(reader.ReadValueInt(0));
                }
                else if (name == StringTable.GetString(-301166621))
                {
                    // The scroll position is parsed from the raw attribute text instead of a typed
                    // reader call.
                    timeline.ScrollPositionValue = DateTimeHelper.ParseDateTimeText(reader.GetValue());
                }
                else if (name == StringTable.GetString(-301208447))
                {
                    timeline.SetStyleName(reader.ReadValueString());
                }
            }
            // Returns from the attributes to the element node, so the following IsEmptyElement and
            // Read act on the timeline element.
            reader.ResetToRoot();
        }
        // The map key is the name attribute read above, so registration has to follow the
        // attribute loop.
        context.TimelineMap.Add(timeline.NameValue, timeline);
        // A self-closing timeline has no children, so it is skipped and reading continues with the
        // next sibling.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.GetString(-301125070))
            {
                // Only a non-empty extension list is captured. An empty one leaves
                // ExtensionListXml unchanged.
                if (!reader.IsEmptyElement())
                {
                    timeline.ExtensionListXml = reader.ToXmlString();
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadRootAttributes(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.ResetToRoot();
    }

    private void ValidateRoot(XmlTokenReader reader)
    {
        reader.MoveToContent();
        // Both the node kind and the qualified name must match; anything else rejects the whole
        // part.
        if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.GetString(-301166989))
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301148335));
        }
    }
}
