/*
 * Wraps a dictionary-backed stream object and reads its entries through typed getters, most of
 * which return null when the entry is absent. The bounding box, border and page timestamp are
 * cached after their first successful build. Later changes to those entries are not reflected once
 * cached. Two getters supply defaults instead: number 1 for the form type, and an identity matrix.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class SvgViewportElement : BaseItemResolver, ISheetContainer, IBoundsProvider, IStreamObject
{
      private IAxisRange boundingBox;

      private IDocumentNodeMap border;

      private IDocumentNodeMap fallbackBorder;

      private ITimestamped timestamp;

      /// <summary>
      /// Wraps an existing stream, which must have a secondary item whose value equals a fixed
      /// name; otherwise construction fails with ArgumentException.
      /// </summary>
      public SvgViewportElement(PdfStream stream, IDocumentNodeMap defaultBorder)
            : base(stream)
      {
            fallbackBorder = defaultBorder;
            if (GetSecondaryItem() == null || GetSecondaryItem().GetValue() != (StringDecoder2.GetString(1581228805)))
            {
                  throw new ArgumentException(StringDecoder2.GetString(1581160841));
            }
      }

      /// <summary>
      /// Builds a fresh object holding a fixed name entry, a rectangle from (0, 0) to (width,
      /// height) and an empty graphics state, the entries the getters below read back.
      /// </summary>
      public SvgViewportElement(DocumentContext context, int width, int height)
            : base(context)
      {
            SetChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581228805)));
            SetChild(StringDecoder2.GetString(1580232462), PdfObjectFactory.CreateRectangleFromCoordinates(this, 0.0, 0.0, width, height));
            SetChild(StringDecoder2.GetString(1580206073), PdfObjectFactory.CreateGraphicsState(this));
      }

      [SpecialName]
      public INumericValue GetFormType()
      {
            // Falls back to the number 1 when the entry is absent.
            return GetChild(StringDecoder2.GetString(1580220600), PdfObjectFactory.CreateNumber(1), false).GetSm();
      }

      [SpecialName]
      public IAxisRange GetBoundingBox()
      {
            // Built once from the rectangle entry; later calls return the cached box.
            if (boundingBox == null)
            {
                  IMutableNodeList list = GetChild(StringDecoder2.GetString(1580232462), null, true).GetSdl();
                  boundingBox = PdfObjectFactory.CreateRectangle(list);
            }
            return boundingBox;
      }

      [SpecialName]
      public IMutableNodeList GetMatrix()
      {
            // The default [1, 0, 0, 1, 0, 0] is the identity transform used when no matrix entry
            // exists.
            return GetChild(StringDecoder2.GetString(1580336656), PdfObjectFactory.CreateNumberArray(this, new[]
                  {
                        1.0,
                        0.0,
                        0.0,
                        1.0,
                        0.0,
                        0.0
                  }), false).GetSdl();
      }

      [SpecialName]
      public IDocumentNodeMap GetBorder()
      {
            // Prefers a graphics state built from this object's own entry, then the border passed
            // to the stream constructor. If neither exists it stays null and is retried on the
            // next call.
            if (border == null)
            {
                  if (ContainsKey(StringDecoder2.GetString(1580206073)))
                  {
                        INamedValueMap map = GetChild(StringDecoder2.GetString(1580206073)).GetNamedValueMap();
                        border = PdfObjectFactory.CreateGraphicsState(map);
                  }
                  else if (fallbackBorder != null)
                  {
                        border = fallbackBorder;
                  }
            }
            return border;
      }

      [SpecialName]
      public INamedValueMap GetOwner()
      {
            // Returns null rather than throwing when the entry is absent; the other map and number
            // getters below follow the same pattern.
            IStreamObject entry = GetChild(StringDecoder2.GetString(1581210437), null, false);
            if (entry == null)
            {
                  return null;
            }
            return entry.GetNamedValueMap();
      }

      [SpecialName]
      public INamedValueMap GetAuxiliaryMap()
      {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1581160872), null, false);
            if (entry == null)
            {
                  return null;
            }
            return entry.GetNamedValueMap();
      }

      [SpecialName]
      public INamedValueMap GetContainer()
      {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1580232102), null, false);
            if (entry == null)
            {
                  return null;
            }
            return entry.GetNamedValueMap();
      }

      [SpecialName]
      public ITimestamped GetPage()
      {
            // Whether the lookup takes its third argument depends on a container entry being
            // present. The timestamp is parsed once; a later call with the entry missing still
            // returns the cached value.
            IStreamObject entry = GetChild(StringDecoder2.GetString(1580232118), null, GetContainer() != null);
            if (entry != null && timestamp == null)
            {
                  timestamp = PdfObjectFactory.CreateStringTimestamp(entry.GetEpg());
            }
            return timestamp;
      }

      [SpecialName]
      public INumericValue GetBackground()
      {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1581216574), null, false);
            if (entry == null)
            {
                  return null;
            }
            return entry.GetSm();
      }

      [SpecialName]
      public INumericValue GetForeground()
      {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1580231747), null, false);
            if (entry == null)
            {
                  return null;
            }
            return entry.GetSm();
      }

      [SpecialName]
      public INamedValueMap GetRoot()
      {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1581160866), null, false);
            if (entry == null)
            {
                  return null;
            }
            return entry.GetNamedValueMap();
      }

      [SpecialName]
      public INamedValueMap GetSource()
      {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1581209693), null, false);
            if (entry == null)
            {
                  return null;
            }
            return entry.GetNamedValueMap();
      }

      [SpecialName]
      public INamedValue GetDefinition()
      {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1580722739), null, false);
            if (entry == null)
            {
                  return null;
            }
            return entry.GetYuv();
      }
}
