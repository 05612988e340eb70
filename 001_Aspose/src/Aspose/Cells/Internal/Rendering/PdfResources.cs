/*
 * Collects the PDF resources a document uses (fonts, shadings, patterns, extended graphics states
 * and XObjects) in one sorted list per type, and later writes both the resource dictionary and the
 * objects. Fetch methods create resources through the shared PdfContext and register them. Fonts,
 * hatch patterns, keyed images and watermarks are reused from caches, while shadings, other
 * patterns, graphics states and unkeyed images are created new on every call. GetResourcesByType
 * routes every access to the matching list, and the static table supplies the type names used when
 * writing.
 */
using Aspose.Cells;
using System.Drawing;
using System.Collections;
using System.Text;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.Internal.Rendering
{
    internal class PdfResources
    {
        /// <summary>
        /// Shared by all instances; filled once by the static constructor and read by GetTypeName
        /// and GetBriefTypeName.
        /// </summary>
        private static Hashtable mResourceTypeInfo;

        [CXXRawPointerMember()]
        private PdfContext mContext;

        /// <summary>
        /// SortedList keeps entries in key order, so counts, index lookups and written output all
        /// follow that order. Fonts are keyed by GetFontHash and the other lists by ResourceName;
        /// SortedList.Add throws on a duplicate key, so keys must be unique within a list.
        /// </summary>
        private SortedList mFonts = new SortedList();
        private SortedList mPatterns = new SortedList();
        private SortedList mExtGStates = new SortedList();
        private SortedList mXObjects = new SortedList();
        private SortedList mShadings = new SortedList();

        /// <summary>
        /// mImageTable maps a picture ID to either a PdfImage or a PdfForm, and mWatermarkTable
        /// maps a watermark Id to a PdfForm; both hold objects that are also registered in
        /// mXObjects. mPatternCache maps a hatch-brush hash to its pattern.
        /// </summary>
        private Hashtable mImageTable = new Hashtable();
        private Hashtable mWatermarkTable = new Hashtable();
        private Hashtable mPatternCache = new Hashtable();

        internal PdfResources(PdfContext context)
        {
            mContext = context;
        }

        internal int GetCount(PdfResourceType type)
        {
            return GetResourcesByType(type).Count;
        }

        /// <summary>
        /// The index is a position in key order of that type's list, valid from 0 to GetCount minus
        /// one.
        /// </summary>
        internal PdfIndirectObject GetByIndex(PdfResourceType type, int index)
        {
            return (PdfIndirectObject)GetResourcesByType(type).GetByIndex(index);
        }

        internal PdfFont FetchFont(GlyphsFont glyphsFont, bool isComposite, bool isEmbedded)
        {
            // Composite fonts pick a CID variant by outline: CFF outlines split on whether a top
            // DICT is present, TrueType outlines use FontType2. Non-composite fonts are always
            // simple TrueType.
            PdfFontType fontType;
            if (isComposite)
            {
                if (glyphsFont.TTFont.IsCff)
                {
                    if (glyphsFont.TTFont.IsCffTopDict)
                    {
                        fontType = PdfFontType.Type0_CompositeCID_FontType0_TopDICT;
                    }
                    else
                    {
                        fontType = PdfFontType.Type0_CompositeCID_FontType0_OpenType;
                    }
                }
                else
                {
                    fontType = PdfFontType.Type0_CompositeCID_FontType2;
                }
            }
            else
            {
                fontType = PdfFontType.SimpleTrueType;
            }

            // Two requests share one PdfFont only if family, bold/italic bits, font type and both
            // flags all match.
            string hash = GetFontHash(glyphsFont.Name, glyphsFont.Style, fontType, isComposite,isEmbedded);
            SortedList containee = GetResourcesByType(PdfResourceType.Font);
            PdfFont font = (PdfFont)containee[hash];
            if (font == null)
            {
                font = PdfFont.FromType(mContext, glyphsFont.TTFont, glyphsFont.Style,
                    fontType, isComposite, isEmbedded);

                containee.Add(hash, font);
            }
            return font;
        }

        internal PdfShading FetchShading(Brush brush)
        {            

            // Only gradient brushes yield a shading; any other brush returns null without touching
            // the lists. Each gradient call creates and registers a new shading, so equal brushes
            // are not merged.
            GarmenixGradientBrush garmenixGradientBrush = brush as GarmenixGradientBrush;
            PdfShading shading = null;
            if (garmenixGradientBrush != null)
            {
                shading = new PdfShading(mContext, garmenixGradientBrush);
            }
            else
            {                
                return null;
            }

            SortedList containee = GetResourcesByType(PdfResourceType.Shading);
            containee.Add(shading.ResourceName, shading);

            return shading;
        }

        internal PdfPattern FetchPattern(Brush brush)
        {
            //hash the Hatch brush before fetching.
            if (brush is GarmenixHatchBrush)
            {
                // Hatch brushes with the same style and colors reuse one pattern, so only the
                // first request registers it in mPatterns.
                string hash = GetHatchBrushHash((GarmenixHatchBrush)brush);
                if (mPatternCache.ContainsKey(hash))
                {
                    return (PdfPattern)mPatternCache[hash];
                }
                else
                {
                    PdfPattern pattern = PdfPattern.CreatePatternFromBrush(brush, mContext);
                    SortedList containee = GetResourcesByType(PdfResourceType.Pattern);
                    containee.Add(pattern.ResourceName, pattern);
                    mPatternCache[hash] = pattern;
                    return pattern;
                }
            }
            else
            {
                // Any other brush gets a new pattern on every call.
                PdfPattern pattern = PdfPattern.CreatePatternFromBrush(brush, mContext);
                SortedList containee = GetResourcesByType(PdfResourceType.Pattern);
                containee.Add(pattern.ResourceName, pattern);
                return pattern;
            }
        }

        internal PdfExtGState FetchExtGState()
        {
            // Every call registers a new graphics state; nothing is shared.
            PdfExtGState extGState = new PdfExtGState(mContext);
            SortedList containee = GetResourcesByType(PdfResourceType.ExtGState);
            containee.Add(extGState.ResourceName, extGState);
            return extGState;
        }

        /// <summary>
        /// This overload has no key: it always creates and registers a new image.
        /// </summary>
        internal PdfImage FetchImage(PdfImageData imageData)
        {
            SortedList containee = GetResourcesByType(PdfResourceType.XObject);
            PdfImage image = new PdfImage(mContext, imageData);
            containee.Add(image.ResourceName, image);
            return image;
        }

        internal PdfImage FetchImage(PdfImageData imageData, string picID)
        {
            SortedList containee = GetResourcesByType(PdfResourceType.XObject);
            // The first request for a picID creates and registers the image; later requests return
            // it without registering it again.
            if (!mImageTable.ContainsKey(picID))
            {
                PdfImage image = new PdfImage(mContext, imageData);
                mImageTable[picID] = image;
                containee.Add(image.ResourceName, image);
                return image;
            }
            else
            {
                return (PdfImage)mImageTable[picID];

            }

        }

        internal PdfForm FetchImage(GarmenixImage imageNode, bool isBlackWhite, string picID)
        {
            SortedList containee = GetResourcesByType(PdfResourceType.XObject);
            // Shares mImageTable with the PdfImage overload, so a picID fetched here must never
            // have been stored as a PdfImage, or the cast on return fails. The form takes its size
            // from the node's Size.
            if (!mImageTable.ContainsKey(picID))
            {
                PdfForm image = new PdfForm(mContext, imageNode.Size.Width, imageNode.Size.Height, isBlackWhite);
                mImageTable[picID] = image;
                containee.Add(image.ResourceName, image);
                return image;
            }
            else
            {
                return (PdfForm)mImageTable[picID];

            }

        }

        internal PdfXObject GetImage(string picID)
        {
            // The Hashtable indexer returns null for an unknown picID.
            return (PdfXObject)mImageTable[picID];
        }

        internal PdfForm FetchWatermark(GarmenixWatermark watermark, bool isBlackWhite)
        {
            SortedList containee = GetResourcesByType(PdfResourceType.XObject);
            // Same first-use rule as keyed images, but keyed by watermark Id and sized to the
            // watermark's bound.
            if (!mWatermarkTable.ContainsKey(watermark.Id))
            {
                PdfForm image = new PdfForm(mContext, watermark.Bound.Width, watermark.Bound.Height, isBlackWhite);
                mWatermarkTable[watermark.Id] = image;
                containee.Add(image.ResourceName, image);
                return image;
            }
            else
            {
                return (PdfForm)mWatermarkTable[watermark.Id];

            }

        }

        internal PdfForm GetWatermark(int id)
        {
            return (PdfForm)mWatermarkTable[id];
        }

        internal void WriteDictionary(PdfIndirectObjectWriter writer)
        {
            // Type order here matches WriteObjects. Each non-empty type writes its name, then a
            // nested dictionary that maps each resource name to its indirect reference.
            WriteDictionaryEntry(PdfResourceType.Font, writer);
            WriteDictionaryEntry(PdfResourceType.Shading, writer);
            WriteDictionaryEntry(PdfResourceType.Pattern, writer);
            WriteDictionaryEntry(PdfResourceType.ExtGState, writer);
            WriteDictionaryEntry(PdfResourceType.XObject, writer);
        }

        internal void WriteObjects(PdfIndirectObjectWriter writer)
        {
            WriteObjectsByType(PdfResourceType.Font, writer);
            WriteObjectsByType(PdfResourceType.Shading, writer);
            WriteObjectsByType(PdfResourceType.Pattern, writer);
            WriteObjectsByType(PdfResourceType.ExtGState, writer);
            WriteObjectsByType(PdfResourceType.XObject, writer);
        }

        private void WriteDictionaryEntry(PdfResourceType type, PdfIndirectObjectWriter writer)
        {
            SortedList resources = GetResourcesByType(type);
            if (resources.Count == 0) return;
            // Fonts are ordered by their hash key, but the name written for each is still
            // ResourceName.
            writer.Write("/" + GetTypeName(type));
            writer.WriteDictionaryStart();
            foreach (DictionaryEntry entry in resources)
            {
                PdfIndirectObject ind = (PdfIndirectObject)entry.Value;
                writer.WriteDictionaryEntry("/" + ind.ResourceName, ind.IndirectReference);
            }
            writer.WriteDictionaryEnd();
        }

        private void WriteObjectsByType(PdfResourceType type, PdfIndirectObjectWriter writer)
        {
            SortedList resources = GetResourcesByType(type);
            if (resources.Count == 0) return;
            // Pushes buffered output to the underlying stream every 100 objects; the count
            // restarts for each type.
            int i = 0;
            foreach (DictionaryEntry entry in resources)
            {
                PdfIndirectObject ind = (PdfIndirectObject)entry.Value;
                ind.WriteToPdf(writer);
                i++;
                //flush the writer.
                if (i % 100 == 0)
                {
                    writer.BaseStream.Flush();
                }
            }
        }

        #region Static Methods

        internal static string GetTypeName(PdfResourceType type)
        {
            return ((PdfResourceTypeInfo)mResourceTypeInfo[type]).Name;
        }

        internal static string GetBriefTypeName(PdfResourceType type)
        {
            return ((PdfResourceTypeInfo)mResourceTypeInfo[type]).BriefName;
        }

        private static string GetFontHash(string familyName, System.Drawing.FontStyle style,
                PdfFontType fontType, bool isComposite,bool isEmbedded)
        {
            // Only bold (1) and italic (2) survive the mask, so underline and strikeout do not
            // split fonts. Example: style Bold|Underline (5) becomes 1, and a composite embedded
            // font ends in "TT".
            return familyName + PalFormatter.IntToStr((int)style & 3) +
                    PalFormatter.IntToStr((int)fontType) + (isComposite ? "T" : "F")+
                    (isEmbedded ? "T" : "F");
        }

        [JavaThrows(true)]
        private SortedList GetResourcesByType(PdfResourceType type)
        {
            // The only route from a type to its list; an undefined enum value throws an
            // InvalidData exception.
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

        /// <summary>
        /// The key is the hatch style, the foreground ARGB and the background ARGB joined by
        /// underscores, so brushes that differ only in alpha get different keys.
        /// </summary>
        private static string GetHatchBrushHash(GarmenixHatchBrush brush)
        {
            System.Text.StringBuilder hash = new System.Text.StringBuilder();
            hash.Append(PalFormatter.IntToStr((int)brush.HatchStyle));
            hash.Append("_");
            hash.Append(PalFormatter.IntToStr(brush.ForegroundColor.ToArgb()));
            hash.Append("_");
            hash.Append(PalFormatter.IntToStr(brush.BackgroundColor.ToArgb()));
            return hash.ToString();
        }

        # endregion

        #region Static Construstor

        /// <summary>
        /// Maps each of the five resource types to its full name and short name. GetTypeName casts
        /// without a null check, so a type missing here would fail there.
        /// </summary>
        static PdfResources()
        {
            mResourceTypeInfo = new Hashtable();

            mResourceTypeInfo.Add(PdfResourceType.Font, new PdfResourceTypeInfo("Font", "F"));
            mResourceTypeInfo.Add(PdfResourceType.Pattern,
                    new PdfResourceTypeInfo("Pattern", "P"));
            mResourceTypeInfo.Add(PdfResourceType.ExtGState,
                    new PdfResourceTypeInfo("ExtGState", "GS"));
            mResourceTypeInfo.Add(PdfResourceType.XObject,
                    new PdfResourceTypeInfo("XObject", "X"));
            mResourceTypeInfo.Add(PdfResourceType.Shading,
                    new PdfResourceTypeInfo("Shading", "Sh"));
        }

        #endregion
    }
}
