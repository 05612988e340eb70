/*
 * Makes a gwg shape from a TextRun and a flag, optionally with osu options.
 */
using DraneZo;

internal interface IShapeFactory
{
    gwg CreateShape(TextRun run, bool flag);

    gwg CreateShape(TextRun run, bool flag, osu options);
}
