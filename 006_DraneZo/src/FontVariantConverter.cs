/*
 * Converts between CapsMode values and their text names for the EnumNameConverter base, and
 * handles only Normal and SmallCaps.
 */
using System;

internal sealed class FontVariantConverter : EnumNameConverter {
    protected override Enum ParseEnumCore(string value) {
        // Parsing ignores case because it upper-cases the input before comparing it with the
        // decoded names; any other text throws ArgumentException.
        string name = value.ToUpper();
        if (name == StringDecoder2.GetString(1581190281)) {
            return CapsMode.Normal;
        }
        if (name == StringDecoder2.GetString(1580886992)) {
            return CapsMode.SmallCaps;
        }
        throw new ArgumentException();
    }
    protected override string FormatEnumCore(Enum value) {
        CapsMode mode = (CapsMode) value;
        // Formatting maps each mode to its own decoded string, and any other CapsMode value
        // throws.
        if (mode == CapsMode.Normal) {
            return StringDecoder2.GetString(1580714667);
        }
        if (mode == CapsMode.SmallCaps) {
            return StringDecoder2.GetString(1580887008);
        }
        throw new ArgumentException();
    }
}
