/*
 * Merges two TtfFont objects by creating a FontMerger over primary and secondary; the constructor
 * sets fontTypes to a one-element array holding FontType's default value.
 */
using Aspose.Font;
using Aspose.Font.Ttf;

internal sealed class TtfFontPairConverter : FontMergerBase<global::Aspose.Font.Ttf.TtfFont>
{
    public TtfFontPairConverter(TtfFont first, TtfFont second)
        : base(first, second)
    {
        fontTypes = new FontType[1];
    }

    protected override FontMerger3<TtfFont> CreateMerger()
    {
        return new FontMerger(primary, secondary);
    }
}
