/*
 * Splits a text item into one clone per character, placing each at a pen position stepped along a
 * fixed direction, and sets a cursor scale from the requested scale divided by three inherited
 * factors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class CharacterFlow : PathCursor
{
    public override void SetScale(float scale)
    {
        ewkc = scale / (Math.Abs(ewjp.__nc7ea06ad49faf9256f2b4332()) * ((ShapeTool)ewkj).__nd17cb6cf493c0b2012a071bd() * ((ShapeTool)ewkj).duvv);
    }

    internal static IList<TextItem> BuildCharacterRuns(TextItem source, PointF position)
    {
        TextItem run;
        IList<TextItem> list = new List<TextItem>(source.GetText().Length);
        // The step is 0.735 times the value read from the source, and the direction is the source
        // angle plus 90 degrees. With angle 0 and step 10, each next character moves 10 units
        // along +Y.
        float advance = source.__nfdba9b1932336ea9e0d8addd().__n4b9d7ac4fde589550bc03fb9() * 0.735f;
        float angle = source.__na1e32a26fcd3bfebe3f1750f() + 90f;
        char[] characters = source.GetText().ToCharArray();
        for (int index = 0; index < characters.Length; index++)
        {
            run = (TextItem)source.Clone();
            run.SetText(characters[index].ToString());
            run.SetOffsetX(position.X);
            run.SetOffsetY(position.Y);
            run.SetState(0);
            list.Add(run);
            AdvancePen(source, ref position, advance, angle);
        }

        return list;
    }

    internal static void AdvancePen(TextItem source, ref PointF position, float advance, float angle)
    {
        // && binds tighter than ||, so only the pairs (1, Left) and (3, Right) step backward;
        // every other combination steps forward by the same distance.
        if (source.__n4b41524b42c819afee7fb170() == 1 && source.GetAlignment() == fdg.Left || (source.__n4b41524b42c819afee7fb170() == 3 && source.GetAlignment() == fdg.Right))
        {
            position.X -= (float)((double)advance * Math.Cos((double)angle * Math.PI / 180.0));
            position.Y -= (float)((double)advance * Math.Sin((double)angle * Math.PI / 180.0));
            return;
        }

        position.X += (float)((double)advance * Math.Cos((double)angle * Math.PI / 180.0));
        position.Y += (float)((double)advance * Math.Sin((double)angle * Math.PI / 180.0));
    }
}
