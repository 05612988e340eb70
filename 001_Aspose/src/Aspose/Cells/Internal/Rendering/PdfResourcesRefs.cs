/*
 * Records which resources a single resource dictionary refers to, in one sorted list per type
 * keyed by ResourceName. Every Add method goes through AddResource, which ignores a name already
 * present, so adding the same resource again does nothing. WriteDictionary emits the same per-type
 * layout and order as PdfResources and takes its type names from there, but the class has no
 * method that writes the objects themselves.
 */
using Aspose.Cells;
using System;
using System.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PdfResourcesRefs
    {
        /// <summary>
        /// Keyed by ResourceName, so entries are written in name order.
        /// </summary>
        private SortedList mFonts = new SortedList();
        private SortedList mPatterns = new SortedList();
        private SortedList mExtGStates = new SortedList();
        private SortedList mXObjects = new SortedList();
        private SortedList mShadings = new SortedList();

        #region Ctor
        internal PdfResourcesRefs()
        {
        }
        #endregion

        #region Private methods

        [JavaThrows(true)]
        private SortedList GetResourcesByType(PdfResourceType type)
        {
            switch (type)
            {
                case PdfResourceType.Font:
                    return mFonts;
                case PdfResourceType.Pattern:
                    return mPatterns;
                case PdfResourceType.ExtGState:
                    return mExtGStates;
                case PdfResourceType.XObject:
                    return mXObjects;
                case PdfResourceType.Shading:
                    return mShadings;
                default:
                    throw PalInternal.BuildCellsException(ExceptionType.InvalidData,
                            "Unknown resource type.");
            }
        }
        #endregion

        #region Internal methods
        internal void AddFont(PdfFont font)
        {
            AddResource(font, PdfResourceType.Font);
        }

        internal void AddPattern(PdfPattern pattern)
        {
            AddResource(pattern, PdfResourceType.Pattern);
        }

        internal void AddExtGState(PdfExtGState gState)
        {
            AddResource(gState, PdfResourceType.ExtGState);
        }

        internal void AddXObject(PdfXObject xObject)
        {
            AddResource(xObject, PdfResourceType.XObject);
        }

        internal void AddShading(PdfShading shading)
        {
            AddResource(shading, PdfResourceType.Shading);
        }

        private void AddResource(PdfIndirectObject resource, PdfResourceType type)
        {
            SortedList containee = GetResourcesByType(type);
            // Duplicates are skipped by name instead of raising SortedList's duplicate-key
            // exception; a different object carrying a name already present is dropped as well.
            if (!containee.Contains(resource.ResourceName))
            {
                containee.Add(resource.ResourceName, resource);
            }
        }

        /// <summary>
        /// Order is Font, Shading, Pattern, ExtGState, XObject; empty types write nothing.
        /// </summary>
        internal void WriteDictionary(PdfIndirectObjectWriter writer)
        {
            WriteDictionaryEntry(PdfResourceType.Font, writer);
            WriteDictionaryEntry(PdfResourceType.Shading, writer);
            WriteDictionaryEntry(PdfResourceType.Pattern, writer);
            WriteDictionaryEntry(PdfResourceType.ExtGState, writer);
            WriteDictionaryEntry(PdfResourceType.XObject, writer);
        }
        private void WriteDictionaryEntry(PdfResourceType type, PdfIndirectObjectWriter writer)
        {
            SortedList resources = GetResourcesByType(type);
            if (resources.Count == 0) return;
            writer.Write("/" + PdfResources.GetTypeName(type));
            writer.WriteDictionaryStart();
            foreach (DictionaryEntry entry in resources)
            {
                PdfIndirectObject ind = (PdfIndirectObject)entry.Value;
                writer.WriteDictionaryEntry("/" + ind.ResourceName, ind.IndirectReference);
            }
            writer.WriteDictionaryEnd();
        }
        #endregion
    }
}
