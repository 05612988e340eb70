internal abstract partial class TransferState : ElementBase {
    public sealed partial class TransferStateValue : ElementBase, TransferState.ITransferPart, IArgumentSource, IMarkable {
        public sealed partial class TransferStateCode : EnumerationBase {
            /// <summary>
            /// Eight state codes nested three types deep. They are plain static fields that only
            /// the static constructor assigns, and none of them is null once TransferStateCode has
            /// been initialized.
            /// </summary>
            public static TransferState.TransferStateValue.TransferStateCode State1;
            public static TransferState.TransferStateValue.TransferStateCode State2;
            public static TransferState.TransferStateValue.TransferStateCode State3;
            public static TransferState.TransferStateValue.TransferStateCode State4;
            public static TransferState.TransferStateValue.TransferStateCode State5;
            public static TransferState.TransferStateValue.TransferStateCode State6;
            public static TransferState.TransferStateValue.TransferStateCode State7;
            public static TransferState.TransferStateValue.TransferStateCode State8;
            /// <summary>
            /// The explicit static constructor runs once, the first time TransferStateCode or one
            /// of its static members is used, and assigns State1 through State8 in order. If
            /// StringTable.Get throws here, every later access to the type throws
            /// TypeInitializationException.
            /// </summary>
            static TransferStateCode()  {
                State1 = new TransferState.TransferStateValue.TransferStateCode(StringTable.Get(-530987919));
                State2 = new TransferState.TransferStateValue.TransferStateCode(StringTable.Get(-530987929));
                State3 = new TransferState.TransferStateValue.TransferStateCode(StringTable.Get(-530987939));
                State4 = new TransferState.TransferStateValue.TransferStateCode(StringTable.Get(-530987982));
                State5 = new TransferState.TransferStateValue.TransferStateCode(StringTable.Get(-530987993));
                State6 = new TransferState.TransferStateValue.TransferStateCode(StringTable.Get(-530988006));
                State7 = new TransferState.TransferStateValue.TransferStateCode(StringTable.Get(-530988019));
                State8 = new TransferState.TransferStateValue.TransferStateCode(StringTable.Get(-530987777));
            }
        }
    }
}
