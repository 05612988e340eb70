/*
 * Gets a Font's inner object by casting it to NativeFontWrapper and calling kxx(), returning null
 * for a null font, and passes that object to the object overload of UnwrapFontCore.
 */
using Aspose.Font;

internal static partial class FontUnwrapper
{
    public static object GetInnerObject(Font font)
    {
        object nativeFont = null;

        if (font != null)
        {
            nativeFont = ((NativeFontWrapper)font).kxx();
        }

        return nativeFont;
    }

    public static FontObject2 UnwrapFontCore(Font font)
    {
        return UnwrapFontCore(GetInnerObject(font));
    }
}
