/*
 * Produces Bounds values for a named layout element whose depth is read from dvit under one
 * decoded key. CreateShape calls CreateBounds with both margin flags off and the depth in the
 * right position. EmitEnd registers the object through LoadBindings, and the parent setter stores
 * the given layout node as Painter.
 */
using System;

internal sealed class BoundsFactory : NamedObject
   {
      public override Bounds CreateShape(int pageNum, int top, int left, int right)
      {
         // The caller's right value is not used here. With both flags false, CreateBounds returns
         // Bounds(pageNum, top, depth, depth).
         int depth = Convert.ToInt32(dvit[StringDecoder2.GetString(1580716174)]);
         return CreateBounds(pageNum, top, left, depth, false, false, 0, 0);
      }

      public override void EmitEnd()
      {
         LoadBindings(this);
      }

      public override void __n50b323796cabb963a867b9cc(LayoutNode6 parent)
      {
         Painter = parent;
      }

      public override string GetKind()
      {
         return StringDecoder2.GetString(1580694841);
      }

      public int GetDepth()
      {
         return Convert.ToInt32(dvit[StringDecoder2.GetString(1580716174)]);
      }

      public override string ElementName()
      {
         return StringDecoder2.GetString(1580692144);
      }

      public override string __n80dbeab41b6c75cf6002b6a2()
      {
         return StringDecoder2.GetString(1580718625);
      }

      /// <summary>
      /// The left argument is never read, and the third Bounds component is always the depth looked
      /// up again. Example: top 100, right 500, selection margin 20, ruler margin 10 with both
      /// flags set gives top 80 and right 470.
      /// </summary>
      public Bounds CreateBounds(int pageNum, int top, int left, int right, bool showSelectionMarginOnly, bool showRulerMarginOnly, int selectionMarginWidth, int rulerMarginWidth)
      {
         int depth = Convert.ToInt32(dvit[StringDecoder2.GetString(1580716174)]);
         int newTop = top;
         int newRight = right;
         if (showSelectionMarginOnly)
         {
            newTop -= selectionMarginWidth;
            newRight -= selectionMarginWidth;
         }
         if (showRulerMarginOnly)
         {
            newRight -= rulerMarginWidth;
         }
         return new Bounds(pageNum, newTop, depth, newRight);
      }
   }
