using System;
using Aspose.Cells.Xml;
using Aspose.Cells.Timelines;
using Aspose.Cells.Pivot;
using Aspose.Cells.Utility;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Represents a timelineCache file
    /// </summary>
    internal class ImpTimelineCache
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        DataImpWhole _data;

        string _target;
 
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        TimelineCacheCollection timelineCaches;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        TimelineCache timelineCache;
        string Uri;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        WorksheetCollection Sheets;
        internal ImpTimelineCache(DataImpWhole data, string target, string uri)
        {
            Uri = uri;
            _data = data;
            _target = target;

            Sheets = data.Workbook.Worksheets;
            timelineCaches = Sheets.TimelineCaches;
           
        }
#if NET35 || SILVERLIGHT || __IOS__
        internal void Read(XmlTextReader rdr)
#else
        internal void Read(XmlTextReader rdr)
#endif
        {
            timelineCache = new TimelineCache(timelineCaches);
            timelineCache.Uri = Uri;
          
            timelineCaches.Add(timelineCache);
        
            DoPrepare(rdr);

            if ((rdr.IsEmptyElement))
            {
                return;
            }
            if ((rdr.LocalName == "timelineCacheDefinition" && rdr.NodeType == XmlNodeType.Element))
            {
                ReadDefinitionAttributes(rdr);
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if ((rdr.LocalName == "pivotTables"))
                {
                    ReadTimelineCachePivotTables(rdr);
                }
                else if ((rdr.LocalName == "state"))
                {
                    ReadTimelineState(rdr);
                }
                else if ((rdr.LocalName == "timelinePivotFilter"))
                {
                    ReadTimelinePivotFilter(rdr);
                }
                else if ((rdr.LocalName == "extLst"))
                {
                    if (!rdr.IsEmptyElement)
                    {
                        timelineCache.extLst = rdr.ReadOuterXml();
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
        private void ReadTimelinePivotFilter(XmlTextReader rdr)
#else
        private void ReadTimelinePivotFilter(XmlTextReader rdr)
#endif
        {
            Worksheet sheet = TimelineUtil.GetRelativeSheet(this.timelineCache);
            timelineCache.timelinePivotFilter = new TimelinePivotFilter(sheet);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "fld":
                            timelineCache.timelinePivotFilter.fld = rdr.GetIntValue(1);
                            break;
                        case "id":
                            timelineCache.timelinePivotFilter.id = rdr.GetIntValue(1);
                            break;
                        case "name":
                            timelineCache.timelinePivotFilter.name = rdr.GetStringValue();
                            break;
                        case "description":
                            timelineCache.timelinePivotFilter.description = rdr.GetStringValue();
                            break;
                        case "useWholeDay":
                            timelineCache.timelinePivotFilter.useWholeDay = rdr.GetBooleanValue(true);
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            
                         

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                rdr.MoveToContent();
                if (rdr.LocalName == "autoFilter")
                {
                    AutoFilter autoFilter = timelineCache.timelinePivotFilter.AutoFilter;

                    ImpWorksheet.ReadAutoFilter(rdr, autoFilter, FilterCategory.None);
                }

                else
                {
                    rdr.Skip();
                }
            }
        }

#if NET35 || SILVERLIGHT || __IOS__
        private void ReadStateAttributes(XmlTextReader rdr, TimelineState state)
#else
        private void ReadStateAttributes(XmlTextReader rdr, TimelineState state)
#endif
        {
            if(rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
                if (rdr.HasAttributes)
                {
                    while (rdr.MoveToNextAttribute())
                    {
                        switch (rdr.LocalName)
                        {
                            case "singleRangeFilterState":
                                state.singleRangeFilterState = rdr.GetBooleanValue(true);
                                break;
                            case "minimalRefreshVersion":
                                state.minimalRefreshVersion = rdr.GetIntValue(1);
                                break;
                            case "lastRefreshVersion":
                                state.lastRefreshVersion = rdr.GetIntValue(1);
                                break;
                            case "pivotCacheId":
                                state.pivotCacheX14Id = rdr.GetIntValue(1);
                                break;
                            case "filterType":
                                state.filterType = PivotUtil.GetPivotFilterType(rdr.Value0);
                                break;
                        }
                    }
                    rdr.MoveToElement();
                }
        }
        
        private void ReadTimelineState(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            timelineCache.state = new TimelineState();
            this.ReadStateAttributes(rdr, timelineCache.state);
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                rdr.MoveToContent();
                if (rdr.LocalName == "selection")
                {
                    timelineCache.state.selection = new TimelineRange();
                    this.ReadTimelineRange(rdr, timelineCache.state.selection);
                }
                else if (rdr.LocalName == "bounds")
                {
                    timelineCache.state.bounds = new TimelineRange();
                    this.ReadTimelineRange(rdr, timelineCache.state.bounds);
                }
                else if(rdr.LocalName == "extLst")
                {
                    if(!rdr.IsEmptyElement)
                    {
                        this.timelineCache.state.keepExtlst = rdr.ReadOuterXml();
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
        private void ReadTimelineRange(XmlTextReader rdr, TimelineRange range)
#else
        private void ReadTimelineRange(XmlTextReader rdr, TimelineRange range)
#endif
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "startDate":
                           range.startDate = Aspose.Cells.Internal.Porting.PalDateTimeUtil.ParseUTC(rdr.Value0);
                            break;
                        case "endDate":
                           range.endDate = Aspose.Cells.Internal.Porting.PalDateTimeUtil.ParseUTC(rdr.Value0);
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            
            
            
            rdr.Skip();
        }
#if NET35 || SILVERLIGHT || __IOS__
        private void ReadTimelineCachePivotTables(XmlTextReader rdr)
#else
        private void ReadTimelineCachePivotTables(XmlTextReader rdr)
#endif
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip(); return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                rdr.MoveToContent();
                if (rdr.LocalName == "pivotTable")
                {
                    ReadTimelineCachePivotTable(rdr);
                }

                else
                {
                    rdr.Skip();
                }
            }
        }
#if NET35 || SILVERLIGHT || __IOS__
        private void ReadTimelineCachePivotTable(XmlTextReader rdr)
#else
        private void ReadTimelineCachePivotTable(XmlTextReader rdr)
#endif
        {
            TimelineCachePivotTable pivotTable = new TimelineCachePivotTable(timelineCache.TimelineCachePivotTables);
            timelineCache.TimelineCachePivotTables.Add(pivotTable);
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "tabId":
                            pivotTable.TabId = rdr.GetIntValue(1);
                            break;
                        case "name":
                            pivotTable.Name = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }
#if NET35 || SILVERLIGHT || __IOS__
        private void ReadDefinitionAttributes(XmlTextReader rdr)
#else
        private void ReadDefinitionAttributes(XmlTextReader rdr)
#endif
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            timelineCache.name = rdr.GetStringValue();
                            break;
                        case "sourceName":
                            timelineCache.sourceName = rdr.GetStringValue();
                            break;
   
                    }
                }
                rdr.MoveToElement();
            }

        }
#if NET35 || SILVERLIGHT || __IOS__
        private void DoPrepare(XmlTextReader tr)
#else
        private void DoPrepare(XmlTextReader tr)
#endif
        {
            tr.MoveToContent();

            if ((tr.NodeType != XmlNodeType.Element || tr.LocalName != "timelineCacheDefinition"))
            {
                throw new CellsException(ExceptionType.InvalidData, "timelineCacheDefinition root element eror");
            }
        }
    }
}
