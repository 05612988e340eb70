/*
 * Copies the vector graphics that overlap a rectangle on a page and places each shifted copy in
 * the content stream right after its source. A GraphicsAbsorber collects the page's graphic
 * elements. Two passes then count and gather the matching elements, each with the index of its
 * last operator. The copies are inserted from the highest position downward, and ShiftOperator
 * offsets path coordinates.
 */
using System;
using System.Collections.Generic;
using DraneZo;

namespace DraneZo
{
    public static class PageExtensions
    {
        /// <summary>
        /// 复制指定区域内的图形对象（GraphicElement），并通过修改 CTM（当前变换矩阵）将它们在页面上平移到新位置。
        /// </summary>
        public static void DuplicateIntersectingGraphics(this Page page, Rectangle region, double deltaX, double deltaY)
        {
            Vector.GraphicsAbsorber absorber = new Vector.GraphicsAbsorber();
            try
            {
                absorber.Visit(page);

                // The first pass only counts elements that intersect the region and have at least
                // one operator, so the arrays below can be sized exactly.
                int count = 0;
                foreach (Vector.GraphicElement element in absorber.Elements)
                {
                    if (element.Rectangle.IsIntersect(region))
                    {
                        if (element.Operators != null && element.Operators.Count > 0)
                        {
                            count++;
                        }
                    }
                }

                if (count == 0)
                {
                    // Nothing matched, so it returns early; the finally block still disposes the
                    // absorber.
                    return;
                }

                Vector.GraphicElement[] matched = new Vector.GraphicElement[count];
                int[] insertPositions = new int[count];
                int index = 0;
                foreach (Vector.GraphicElement element in absorber.Elements)
                {
                    // This repeats the first pass's test, so index never goes past count.
                    if (element.Rectangle.IsIntersect(region) &&
                        element.Operators != null && element.Operators.Count > 0)
                    {
                        Operator lastOp = element.Operators[element.Operators.Count - 1];
                        matched[index] = element;
                        insertPositions[index] = lastOp.Index;
                        index++;
                    }
                }

                OperatorCollection contents = page.Contents;
                // Sorts the insertion positions ascending and reorders matched with them, so each
                // element stays paired with its own position.
                System.Array.Sort(insertPositions, matched);

                // Working from the highest position down means each insertion only shifts
                // operators after it, so the lower positions still waiting to be used stay valid.
                for (int i = matched.Length - 1; i >= 0; i--)
                {
                    Vector.GraphicElement element = matched[i];
                    int insertAt = insertPositions[i];

                    List<Operator> ops = element.Operators;
                    List<Operator> shiftedOps = new List<Operator>();
                    // The offset is divided by the element's matrix scale so that, once the matrix
                    // is applied, the shift comes out to deltaX; with deltaX 10 and A 2, dx is 5.
                    // A zero scale falls back to the raw delta.
                    double dx = element.Matrix.A != 0 ? deltaX / element.Matrix.A : deltaX;
                    double dy = element.Matrix.D != 0 ? deltaY / element.Matrix.D : deltaY;
                    foreach (Operator op in ops)
                    {
                        Operator shifted = ShiftOperator(op.hjky(), dx, dy);
                        shiftedOps.Add(shifted);
                    }

                    // Inserting after the element's last operator puts the copy directly after the
                    // original in drawing order.
                    contents.Insert(insertAt + 1, shiftedOps);
                }
            }
            finally
            {
                absorber.Dispose();
            }
        }

        private static Operator ShiftOperator(Operator op, double dx, double dy)
        {
            // Only MoveTo, LineTo and CurveTo get their coordinates offset; any other operator is
            // returned unchanged.
            if (op is DraneZo.Operators.MoveTo moveTo)
            {
                return new DraneZo.Operators.MoveTo(moveTo.X + dx, moveTo.Y + dy);
            }
            if (op is DraneZo.Operators.LineTo lineTo)
            {
                return new DraneZo.Operators.LineTo(lineTo.X + dx, lineTo.Y + dy);
            }
            if (op is DraneZo.Operators.CurveTo curveTo)
            {
                return new DraneZo.Operators.CurveTo(
                    curveTo.X1 + dx, curveTo.Y1 + dy,
                    curveTo.X2 + dx, curveTo.Y2 + dy,
                    curveTo.X3 + dx, curveTo.Y3 + dy);
            }

            return op;
        }
    }
}
