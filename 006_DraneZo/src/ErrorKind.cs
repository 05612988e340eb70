internal abstract partial class ErrorKind : GroupNode3
{
    public sealed partial class ErrorKindValue : EnumBase
    {
        /// <summary>
        /// Five public static values, each built once from a string returned by StringDecoder2; the
        /// fields are not readonly, so any code can replace them.
        /// </summary>
        public static ErrorKindValue OptionFirst = new ErrorKindValue(StringDecoder2.GetString(1581244735));
        public static ErrorKindValue OptionSecond = new ErrorKindValue(StringDecoder2.GetString(1581244874));
        public static ErrorKindValue OptionThird = new ErrorKindValue(StringDecoder2.GetString(1581226900));
        public static ErrorKindValue OptionFourth = new ErrorKindValue(StringDecoder2.GetString(1581244887));
        public static ErrorKindValue OptionFifth = new ErrorKindValue(StringDecoder2.GetString(1581244899));
    }
}
