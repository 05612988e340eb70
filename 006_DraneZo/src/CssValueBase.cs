/*
 * Defines shared keyword and function values. There are two fixed keyword singletons, and function
 * values that carry keyword arguments as ErrorDetail entries under names fetched from
 * StringDecoder2.
 */
using System;

internal abstract partial class CssValueBase : GroupNode3
{
    public sealed partial class KeywordValue : NodeGroup3
    {
        public static readonly CssValueBase.KeywordValue Inherit = new CssValueBase.KeywordValue(new NodeClone("http://www.w3.org/2000/svg"));

        public static readonly CssValueBase.KeywordValue Initial = new CssValueBase.KeywordValue(new NodeClone("http://www.w3.org/1999/xlink"));
    }

    public sealed partial class FunctionValue : EnumBase
    {
        /// <summary>
        /// Every GetChildNames call returns this one shared array, so callers must not write into
        /// it.
        /// </summary>
        private static readonly string[] childNames = new string[1] { StringDecoder2.GetString(1581246166) };

        /// <summary>
        /// Built with no arguments and passed through Seal before the cast, so the shared Empty
        /// instance is the sealed result.
        /// </summary>
        public static readonly CssValueBase.FunctionValue Empty = (CssValueBase.FunctionValue)new CssValueBase.FunctionValue(StringDecoder2.GetString(1581246080), Array.Empty<ErrorDetail>()).Seal();

        public static CssValueBase.FunctionValue Of(CssValueBase.KeywordValue value)
        {
            // Of and OfAlternate differ only in the name they pass, and both wrap the keyword as
            // the single argument.
            return new CssValueBase.FunctionValue(StringDecoder2.GetString(1581246125), new ErrorDetail[1] { value });
        }

        public static CssValueBase.FunctionValue OfAlternate(CssValueBase.KeywordValue value)
        {
            return new CssValueBase.FunctionValue(StringDecoder2.GetString(1581246129), new ErrorDetail[1] { value });
        }

        /// <inheritdoc />
        internal override string[] GetChildNames()
        {
            return CssValueBase.FunctionValue.childNames;
        }
    }
}
