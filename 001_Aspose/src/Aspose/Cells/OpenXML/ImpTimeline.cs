using System;
using Aspose.Cells.Xml;
using Aspose.Cells.Timelines;
using Aspose.Cells.Pivot;
using Aspose.Cells.Utility;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Represents a timeline file
    /// </summary>
    internal class ImpTimeline
    {
        internal DataImpWhole _impData = null;
        DataImpWorksheet _impWorksheetData;

        string _target;
 
        Timeline timeline;
        string Uri;
        internal ImpTimeline(DataImpWhole impData, DataImpWorksheet impWorksheetData, string target, string uri)
        {
            _impData = impData;
            _impWorksheetData = impWorksheetData;
            _target = target;
            Uri = uri;
        }
#if NET35 || SILVERLIGHT || __IOS__
        internal void Read(XmlTextReader rdr)
#else
        internal void Read(XmlTextReader rdr)
#endif
        {
            DoPrepare(rdr);

            if ((rdr.IsEmptyElement))
            {
                return;
            }
            if ((rdr.LocalName == "timelines" && rdr.NodeType == XmlNodeType.Element))
            {
                ReadTimelineDefinitionAttributes(rdr);
            }
  
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
          
                rdr.MoveToContent();
              
                if ((rdr.LocalName == "timeline"))
                {
                    ReadTimeline(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }
#if NET35 || SILVERLIGHT || __IOS__
        private void ReadTimeline(XmlTextReader rdr)
#else
        private void ReadTimeline(XmlTextReader rdr)
#endif
        {
            Timeline timeline = new Timeline(_impWorksheetData.Worksheet.InitTimelines(), null);
            timeline.Uri = this.Uri;
            _impWorksheetData.Worksheet.m_Timelines.Add(timeline);
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            timeline.name = rdr.GetStringValue();
                            break;
                        case "cache":
                            timeline.timelineCache = _impWorksheetData.Worksheet.Workbook.Worksheets.TimelineCaches[rdr.GetStringValue()];
                            break;
                        case "caption":
                            timeline.Caption = rdr.GetStringValue();
                            break;
                        case "showHeader":
                            timeline.showHeader = rdr.GetBooleanValue(false);
                            break;
                        case "showSelectionLabel":
                            timeline.showSelectionLabel = rdr.GetBooleanValue(false);
                            break;
                        case "showTimeLevel":
                            timeline.showTimeLevel = rdr.GetBooleanValue(false);
                            break;
                        case "showHorizontalScrollbar":
                            timeline.showHorizontalScrollbar = rdr.GetBooleanValue(false);
                            break;
                        case "level":
                            timeline.level = TimelineUtil.IntToTimelineLevel(rdr.GetIntValue(0));
                            break;
                        case "selectionLevel":
                            timeline.selectionLevel = TimelineUtil.IntToTimelineLevel(rdr.GetIntValue(0));
                            break;
                        case "scrollPosition":
                            timeline.scrollPosition = TimelineUtil.StrToDateTime(rdr.Value0);
                            break;
                        case "style":
                            timeline.StyleName = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            _impWorksheetData.Timelines.Add(timeline.name, timeline); 
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                rdr.MoveToContent();
                if (rdr.LocalName == "extLst")
                {
                    if (!rdr.IsEmptyElement)
                    {
                        timeline.keepExtLst = rdr.ReadOuterXml();
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
                else
                {
                    rdr.Skip();
                }

            }
        }
#if NET35 || SILVERLIGHT || __IOS__
        private void ReadTimelineDefinitionAttributes(XmlTextReader rdr)
#else
        private void ReadTimelineDefinitionAttributes(XmlTextReader rdr)
#endif
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.MoveToElement();

        }
#if NET35 || SILVERLIGHT || __IOS__
        private void DoPrepare(XmlTextReader tr)
#else
        private void DoPrepare(XmlTextReader tr)
#endif
        {
            tr.MoveToContent();


            if ((tr.NodeType != XmlNodeType.Element || tr.LocalName != "timelines"))
            {
                throw new CellsException(ExceptionType.InvalidData, "timelines root element eror");
            }
        }
    }
}
