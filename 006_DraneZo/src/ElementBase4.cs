/*
 * Base class for drawable elements that serialise themselves through a MarkupWriter. The
 * constructor fixes an id, a visibility flag and transformed bounds. WriteElement then emits a
 * fixed attribute set before handing over to the subclass's WriteContent and WriteEpilogue.
 * Subclasses supply GetKind and those two hooks, and may extend WriteId and ComputeFlags. The
 * static helpers append operators and coordinates to a ContentWriter for use in subclass content.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Security.Cryptography.X509Certificates;


internal abstract class ElementBase4 : ptq
{
      private readonly string elementId;
      protected readonly DrawingContext Document;
      /// <summary>
      /// Accumulates bits from ComputeFlags on every WriteElement call; bits are only ORed in,
      /// never cleared.
      /// </summary>
      private int flags;
      private RectangleF bounds = RectangleF.Empty;
      protected bool IsVisible = true;
      protected abstract ShapeKind GetKind();
      protected ElementBase4(DrawingContext context, Element2 element, RectangleF rectangle) : base(context.dykg())
      {
            elementId = string.Format(StringTable.bjbg(391522024), (object)element.Id, (object)dykh());
            // IsVisible is the negation of ElementUtil.blyv for this element and is later read by
            // ComputeFlags.
            IsVisible = !ElementUtil.blyv(element, ElementNames.zou.glpq);
            global::System.Drawing.Drawing2D.Matrix matrix = context.dykg().fchj().__n1a9d3290ecf73dcf56f6e2d0();
            PointF[] array = new PointF[]
            {
                  new PointF(rectangle.Left, rectangle.Top),
                  new PointF(rectangle.Right, rectangle.Top),
                  new PointF(rectangle.Left, rectangle.Bottom),
                  new PointF(rectangle.Right, rectangle.Bottom)
            };
            // All four corners are transformed, so a rotating or skewing matrix still yields the
            // enclosing axis-aligned box; e.g. a 90° rotation mapping (x,y) to (-y,x) turns
            // rectangle 0,0–10,5 into corners (0,0),(0,10),(-5,0),(-5,10), giving left -5, top 0,
            // right 0, bottom 10.
            matrix.TransformPoints(array);
            bounds = RectangleF.FromLTRB(Math.Min(Math.Min(array[0].X, array[1].X), Math.Min(array[2].X, array[3].X)), Math.Min(Math.Min(array[0].Y, array[1].Y), Math.Min(array[2].Y, array[3].Y)), Math.Max(Math.Max(array[0].X, array[1].X), Math.Max(array[2].X, array[3].X)), Math.Max(Math.Max(array[0].Y, array[1].Y), Math.Max(array[2].Y, array[3].Y)));
            Document = context;
      }
      protected virtual void WriteId(MarkupWriter writer)
      {
            writer.azvp(StringTable.bjbg(391176082), elementId);
      }
      /// <summary>
      /// Attributes are written between azvl and azvm, WriteContent runs before azvm, and
      /// WriteEpilogue runs only after gclj.
      /// </summary>
      public override void WriteElement(MarkupWriter writer)
      {
            writer.azvy(dykl());
            writer.gcli(this);
            writer.azvl();
            writer.azvn(StringTable.bjbg(391173412), StringTable.bjbg(391176107));
            writer.azvn(StringTable.bjbg(391175149), StringTable.bjbg(391176100));
            writer.azvn(StringTable.bjbg(391173624), Document.dyki());
            writer.azvn(StringTable.bjbg(391176118), ShapeKindCodec.auhm(GetKind()));
            writer.azvn(StringTable.bjbg(391176140), 4);
            RectangleF rectangleF = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            writer.azvn(StringTable.bjbg(391176133), rectangleF);
            // Because flags is ORed, a bit set on an earlier call persists; the flag attribute is
            // written only when the result is nonzero.
            flags |= ComputeFlags();
            if (HasFlags())
            {
                  writer.azvn(StringTable.bjbg(391176039), flags);
            }
            WriteId(writer);
            WriteContent(writer);
            writer.azvm();
            writer.gclj();
            WriteEpilogue(writer);
      }
      protected abstract void WriteContent(MarkupWriter writer);
      protected abstract void WriteEpilogue(MarkupWriter writer);
      /// <summary>
      /// Yields 1 when the element is hidden and 0 otherwise; overrides can add further bits.
      /// </summary>
      protected virtual int ComputeFlags()
      {

            return (!IsVisible) ? 1 : 0;
      }
      protected string FormatLabel(ITextStyle style, ISizeInfo size)
      {
            Font2 font = StyleRegistry.fchh().fhos(style);
            return string.Format(StringTable.bjbg(391176145), ContentWriter.azvz(size), font.dykk(), ContentWriter.azwa(style.GetLineSpacing()));
      }
      /// <summary>
      /// Writes the rectangle twice: first its exact Left, Top, Right and Bottom, then with Left
      /// and Top raised by 1 and Right and Bottom lowered by 2, so 0,0,10,20 becomes 1,1,8,18.
      /// </summary>
      protected static void WriteRectangle(ContentWriter writer, RectangleF rectangle)
      {
            writer.azvh(StringTable.bjbg(391176191));
            writer.azvh(rectangle.Left);
            writer.azvj();
            writer.azvh(rectangle.Top);
            writer.azvj();
            writer.azvh(rectangle.Right);
            writer.azvj();
            writer.azvh(rectangle.Bottom);
            writer.azvh(StringTable.bjbg(391175690));
            writer.azvh(StringTable.bjbg(391175687));
            writer.azvh(rectangle.Left + 1f);
            writer.azvj();
            writer.azvh(rectangle.Top + 1f);
            writer.azvj();
            writer.azvh(rectangle.Right - 2f);
            writer.azvj();
            writer.azvh(rectangle.Bottom - 2f);
            writer.azvh(StringTable.bjbg(391175690));
      }
      protected static void WriteMarker(ContentWriter writer)
      {
            writer.azvh(StringTable.bjbg(391175698));
      }
      protected static void WriteMarkerEnd(ContentWriter writer)
      {
            writer.azvh(StringTable.bjbg(391175731));
      }
      protected static void WriteFont(ContentWriter writer, ISizeInfo size)
      {
            writer.azvh(ContentWriter.azvz(size));
            writer.azvh(StringTable.bjbg(391175768));
      }
      /// <summary>
      /// Looks up the font for the style the same way FormatLabel does and returns it so the caller
      /// can pass it to WriteText.
      /// </summary>
      protected Font2 WriteStyle(ContentWriter writer, ITextStyle style)
      {
            writer.azvh(StringTable.bjbg(391518905));
            Font2 font = StyleRegistry.fchh().fhos(style);
            writer.azvh(font.dykk());
            writer.azvj();
            writer.azvh(style.GetLineSpacing());
            writer.azvh(StringTable.bjbg(391175767));
            return font;
      }
      protected static void WritePoint(ContentWriter writer, float x, float y)
      {
            writer.azvh(StringTable.bjbg(391175778));
            writer.azvh(x);
            writer.azvj();
            writer.azvh(y);
            writer.azvh(StringTable.bjbg(391175805));
      }
      /// <summary>
      /// Unlike WritePoint, begins with azvj before the x coordinate.
      /// </summary>
      protected static void WriteLineTo(ContentWriter writer, float x, float y)
      {
            writer.azvj();
            writer.azvh(x);
            writer.azvj();
            writer.azvh(y);
            writer.azvh(StringTable.bjbg(391175816));
      }
      /// <summary>
      /// A Font2 that is not a FontFace is cast to GlyphRun; any other type makes the cast throw
      /// InvalidCastException.
      /// </summary>
      protected static void WriteText(ContentWriter writer, string text, Font2 font)
      {
            if (font is FontFace fontFace)
            {
                  WriteText(writer, text, fontFace);
            }
            else
            {
                  WriteText(writer, text, (GlyphRun)font);
            }
      }
      protected static void WriteText(ContentWriter writer, string text, FontFace fontFace)
      {
            writer.azvh(StringTable.bjbg(391512443));
            fontFace.ctmc(text, writer);
            writer.azvh(StringTable.bjbg(391175815));
      }
      /// <summary>
      /// Passes the text to glyphRun first, then writes the text itself between the fixed strings,
      /// whereas the FontFace overload lets the font write the text.
      /// </summary>
      protected static void WriteText(ContentWriter writer, string text, GlyphRun glyphRun)
      {
            writer.azvh(StringTable.bjbg(391512443));
            glyphRun.__n66602964f982c1d14cf65efe(text);
            writer.azvh(text);
            writer.azvh(StringTable.bjbg(391175815));
      }
      private bool HasFlags()
      {

            return flags != 0;
      }
      internal string GetElementId()
      {

            return elementId;
      }
      internal RectangleF GetBounds()
      {

            return bounds;
      }
      /// <summary>
      /// Replaces the bounds computed in the constructor; WriteElement reads bounds at write time,
      /// so the change applies to the next write.
      /// </summary>
      internal void SetBounds(RectangleF rectangle)
      {
            bounds = rectangle;
      }
      internal DrawingContext GetDocument()
      {

            return Document;
      }
}
