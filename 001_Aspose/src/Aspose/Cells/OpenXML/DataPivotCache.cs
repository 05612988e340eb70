/*
 * Prepares a pivot cache for export. Init builds one DataExpDcon per source range and collects the
 * relationships the cache part needs. A sheet source yields one entry, a consolidation source
 * yields one per range set, and other source types yield none. Relationships kept from loading are
 * added first. Then, for 2007-format processing only, an external-link relationship is added for
 * each entry that names a file, and the id the map assigns is stored back on the entry as
 * ExpRelId.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXML
{
	internal class DataPivotCache
	{
        internal string ImpEntryName = null;
        internal string DefRelIdInWorkbook = null;
        internal string RecordRelId = null;
        internal PivotCache _cache;
        internal DataExpDcon[] _DataExpDcons;

        internal DataPivotCache(PivotCache cache)
        {
            _cache = cache;
        }
        internal RelHashMap Init(bool isXml, DataExpWhole expWhole)
        {
            // Read once up front; it decides below whether file names become relationships.
            bool is2007 = _cache._u_pivotCaches._worksheets.Workbook.Is2007Process;
            //source
            if (_cache._DataSource != null)
            {
                switch (_cache._DataSource.Type)
                {
                    case PivotTableSourceType.Sheet:
                        _DataExpDcons = new DataExpDcon[1];
                        _DataExpDcons[0] = new DataExpDcon((SheetPivotCacheDataSource)_cache._DataSource, expWhole);
                        break;
                    case PivotTableSourceType.Consolidation:
                        ConsolidationPivotCacheDataSource cds = (ConsolidationPivotCacheDataSource)_cache._DataSource;
                        _DataExpDcons = new DataExpDcon[cds.RangeSets.Length];
                        for (int i = 0; i < _DataExpDcons.Length; i++)
                        {
                            _DataExpDcons[i] = new DataExpDcon(cds.RangeSets[i]._source, expWhole);
                        }
                        break;
                    default:
                        break;
                }
            }

            //rels
            RelHashMap relHash = null;
            //export the external-workbook links
            if (_cache._keepedRels != null && _cache._keepedRels.Count > 0)
            {
                // The map is created only when something is added, so Init returns null when there
                // are no kept relationships and no file links.
                if (relHash == null)
                    relHash = new RelHashMap();
                relHash.AddKept(_cache._keepedRels);
            }
           
            if (is2007)
            {
                if (_DataExpDcons != null)
                {
                    for (int i = 0; i < _DataExpDcons.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(_DataExpDcons[i].FileName))
                        {
                            if (relHash == null)
                                relHash = new RelHashMap();
                            // A source recorded with the path-missing link type keeps that type;
                            // every other file link gets the standard externalLinkPath type.
                            string relType = _DataExpDcons[i].RelType == "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing" ? "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing" : "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
                            // Target mode External marks the link as pointing outside the package.
                            DataRelationship rel = relHash.Add(relType, _DataExpDcons[i].FileName, "External");
                            _DataExpDcons[i].ExpRelId = rel.Id;
                        }
                    }
                }
            }

            return relHash;
        }

	}
}
