/*
 * Holds the mutable state used while one glyph's outline is interpreted: a four-entry matrix, unit
 * direction vectors, two accumulators, angles, counters and flags, an operand stack and an integer
 * map. The constructor fixes the defaults. In this class the outline snapshot fields are set only
 * by LoadGlyph, so it must be called before they are read.
 */
using System.Collections.Generic;
using Aspose.Font.Glyphs;

internal sealed class GlyphContext
{
    internal InstructionInterpreter.FillRule
        fillMode;

    internal int
        startIndex,
        step;

    internal bool
        closed;

    internal double
        tolerance;

    internal double[]
        matrix;

    internal Vector2D
       origin,
        offset;

    internal AccumulatorBase
        startPoint,
        endPoint;

    internal Vector2D
        direction;

    internal double
        startAngle,
        endAngle;

    internal bool
        isRelative;

    internal int
        repeatCount,
        ordinal,
        kind,
        flags;

    internal OutlineSnapshot
        current;
    internal OutlineSnapshot
        glyphPath;
    internal OutlineSnapshot
        contour;
    internal OutlineSnapshot
        cursor;

    internal OutlineSnapshot
        anchor;

    internal OperandStack
        resultBuffer = new OperandStack();

    internal Dictionary<int, int>
        lookup = new Dictionary<int, int>();

    public GlyphContext()
    {
        matrix = new double[4];
        for (int i = 0; i < 4; i++)
            matrix[i] = 0.0d;
        // Vector2D.Set normalizes its input, so (1, 0) is stored unchanged as a unit vector.
        origin = new Vector2D();
        origin.Set(1.0d, 0.0d);
        offset = new Vector2D();
        offset.Set(1.0d, 0.0d);
        direction = new Vector2D();
        direction.Set(1.0d, 0.0d);
        startPoint = new Accumulator();
        endPoint = new Accumulator();
        startAngle = 0.0d;
        endAngle = 0.0d;
        isRelative = true;
        repeatCount = 1;
        step = 1;
        fillMode = InstructionInterpreter.FillRule.NonZero;
    }

    public void
    LoadGlyph(
        Glyph
       glyph
        )
    {
        // The cast throws InvalidCastException if the glyph's outline is not OutlineData. The four
        // view fields below all start on this same snapshot.
        glyphPath = new OutlineSnapshot(
            (OutlineData)glyph.
            GetOutline());

        current = glyphPath;
        contour = glyphPath;
        cursor = glyphPath;
        anchor = glyphPath;
    }
}
