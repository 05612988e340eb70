/*
 * Provides a fixed set of shared numbered entries, including a default style, four registry
 * entries numbered 0 to 3, and ten named values numbered 55 to 64, all with decoded labels. It
 * offsets the inherited base code and makes every loader factory produce a FormulaCompiler.
 * Callers get the same compiler type whether they start from an element alone, from a file path or
 * from a stream.
 */
using System;

internal class ErrorCatalog2: LookupTables3
{
    /// <summary>
    /// These statics are created once, when the class is first used, and their labels are decoded
    /// at that moment.
    /// </summary>
    internal static readonly StyleKind5 DefaultStyle = new StyleKind5(10, StringDecoder2.GetString(1579587258));

    internal static readonly RegistryEntry FirstEntry = new RegistryEntry(0, StringDecoder2.GetString(1579594042));

    internal static readonly RegistryEntry SecondEntry = new RegistryEntry(1, StringDecoder2.GetString(1579594205));

    internal static readonly RegistryEntry ThirdEntry = new RegistryEntry(2, StringDecoder2.GetString(1579594217));

    internal static readonly RegistryEntry FourthEntry = new RegistryEntry(3, StringDecoder2.GetString(1579594228));

    /// <summary>
    /// The numbers 55 to 64 run without gaps, and every entry passes the same false flag.
    /// </summary>
    internal static readonly NamedValue3 ErrorInvalidFormat = new NamedValue3(55, StringDecoder2.GetString(1579585867), false);

    internal static readonly NamedValue3 ErrorMissingFont = new NamedValue3(56, StringDecoder2.GetString(1579585878), false);

    internal static readonly NamedValue3 ErrorCorrupt = new NamedValue3(57, StringDecoder2.GetString(1579585890), false);

    internal static readonly NamedValue3 ErrorCode58 = new NamedValue3(58, StringDecoder2.GetString(1579585805), false);

    internal static readonly NamedValue3 ErrorCode59 = new NamedValue3(59, StringDecoder2.GetString(1579585813), false);

    internal static readonly NamedValue3 ErrorCode60 = new NamedValue3(60, StringDecoder2.GetString(1579585824), false);

    internal static readonly NamedValue3 ErrorCode61 = new NamedValue3(61, StringDecoder2.GetString(1579585994), false);

    internal static readonly NamedValue3 ErrorCode62 = new NamedValue3(62, StringDecoder2.GetString(1579586004), false);

    internal static readonly NamedValue3 ErrorCode63 = new NamedValue3(63, StringDecoder2.GetString(1579586018), false);

    internal static readonly NamedValue3 ErrorCancelled = new NamedValue3(64, StringDecoder2.GetString(1579585928), false);

    internal override int GetBaseCode()
    {
        // The offset is added to whatever the base class returns. For example, a base value of 100
        // gives 58000.
        int code = base.GetBaseCode() + 57900;
        return code;
    }

    internal override ExpressionParser4 CreateLoader(GraphicsElement2 element, ContextSettings settings)
    {
        // Same element and settings as the other two overloads, without an outside source.
        ExpressionParser4 parser = new FormulaCompiler(element, settings);
        return parser;
    }

    internal override ExpressionParser4 CreateLoaderFromString(String filePath, GraphicsElement2 element, ContextSettings settings)
    {
        // The path is passed through unchanged, so any checks on it happen inside FormulaCompiler.
        ExpressionParser4 parser = new FormulaCompiler(filePath, element, settings);
        return parser;
    }

    internal override ExpressionParser4 CreateLoaderFromStream(System.IO.Stream streamToVerify, GraphicsElement2 element, ContextSettings settings)
    {
        // The stream is handed to the compiler as is, and this method does not dispose it.
        ExpressionParser4 parser = new FormulaCompiler(streamToVerify, element, settings);
        return parser;
    }
}
