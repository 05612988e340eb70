internal abstract partial class ErrorKind : ElementBase {
    public sealed partial class ErrorKindValue : EnumerationBase {
        /// <summary>
        /// Four kinds, each named by a StringTable lookup during static initialization.
        /// </summary>
        public static ErrorKind.ErrorKindValue KindAlpha = new ErrorKind.ErrorKindValue(StringTable.Get(-530995537));
        public static ErrorKind.ErrorKindValue KindBeta = new ErrorKind.ErrorKindValue(StringTable.Get(-530995584));
        public static ErrorKind.ErrorKindValue KindGamma = new ErrorKind.ErrorKindValue(StringTable.Get(-530995330));
        /// <summary>
        /// KindDelta uses the same StringTable key as EntryCatalog's EmptyEntry, FlagSet's
        /// EmptyFlag and ResourceType's EmptyResource.
        /// </summary>
        public static ErrorKind.ErrorKindValue KindDelta = new ErrorKind.ErrorKindValue(StringTable.Get(-530983656));
    }
}
