/*
 * Builds a list of layout slots from the value stored under key 312 in a parse context. Create
 * returns null when that value is missing, is not a Value2, or has a null or empty child list.
 * Otherwise each child that is a StrokeGeometry with a brush, or with a miter limit of magnitude
 * at least 1, becomes a LayoutSlot2. The slot's kind comes from its style index. The result may
 * hold an empty list when every child is skipped.
 */
using System;
using System.Collections.Generic;

internal sealed class RecordList2
   {
      private List<LayoutSlot2> items;

      private RecordList2(List<LayoutSlot2> list)
      {
         SetItems(list);
      }

      internal List<LayoutSlot2> GetItems()
      {
         return this.items;
      }

      private void SetItems(List<LayoutSlot2> value)
      {
         this.items = value;
      }

      public static RecordList2 Create(ParseContext context)
      {
         if (!(context.alau(312) is Value2 value) || value.__nac9ee4acfff3ae79a04f30fd() == null || value.__nac9ee4acfff3ae79a04f30fd().Count == 0)
         {
            return null;
         }
         List<LayoutSlot2> list = new List<LayoutSlot2>();
         foreach (Value2 item in value.__nac9ee4acfff3ae79a04f30fd())
         {
            // Example: a stroke with no brush and miter limit 0.5 is skipped, while one with no
            // brush and limit -2 is kept.
            if (!(item is StrokeGeometry stroke) || stroke.GetBrush() == null && System.Math.Abs(stroke.GetMiterLimit()) < 1f)
            {
               continue;
            }
            LayoutSlot2 item2 = new LayoutSlot2(ToDocumentKind(stroke.GetStyleIndex()), stroke.GetBrush(), stroke.GetMiterLimit());
            list.Add(item2);
         }
         return new RecordList2(list);
      }

      /// <summary>
      /// Maps style indexes 315 through 323 to nine Document6 values. Any other index throws
      /// ApplicationException, which escapes Create and discards the whole list.
      /// </summary>
      private static Document6 ToDocumentKind(int styleIndex)
      {
         switch (styleIndex)
         {
            default:
               throw new ApplicationException(StringDecoder2.GetString(1579545887));
            case 316:
               return Document6.emnm;
            case 317:
               return Document6.emnn;
            case 323:
               return Document6.emno;
            case 318:
               return Document6.emnp;
            case 319:
               return Document6.emnq;
            case 320:
               return Document6.emnr;
            case 321:
               return Document6.emns;
            case 322:
               return Document6.emnt;
            case 315:
               return Document6.emnl;
         }
      }
   }
