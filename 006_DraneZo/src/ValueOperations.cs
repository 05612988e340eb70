    /*
     * Two serializable operations that each list their argument types in cytb and run against an
     * ExecutionContext, returning true. StoreValueOperation takes a value and a key from the
     * context and writes the pair into a table looked up by that key, or into a fallback table.
     * SetSharedValueOperation copies a result from the context into a static field that all its
     * instances share.
     */
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    internal sealed class StoreValueOperation : OperationBase
    {
        private bool initialized = false;

        public StoreValueOperation()
        {
            if (!initialized)
            {
                InitializeArgumentTypes();
                initialized = true;
            }
        }
        public StoreValueOperation(SerializationInfo info, StreamingContext context) { }
        public override string GetName()
        {
            return StringTable2.eqpa(734590347);
        }

        private void InitializeArgumentTypes()
        {
            // Two Datum entries, matching the two values the execute method reads from the
            // context.
            cytb = new Type[] { typeof (Datum), typeof (Datum) };
        }
        public override bool __n7feac8a520b73350498da237(ExecutionContext context)
        {
            // The same context call is made twice: the first result becomes the value and the
            // second the key, so swapping these lines would swap key and value.
            Datum value = context.__n1170655c638a3a00cefca0d6();
            Datum key = context.__n1170655c638a3a00cefca0d6();
            KeyValueTable table = context.__n22fedcbe9609e3d33d4be44e().__nb3d219644232ecf44194e1cb(key);
            // When no table is found for the key, the pair is written into the table returned by
            // __nfaf103d56d57c9270a789edf instead.
            if (table == null)
            {
                context.__n22fedcbe9609e3d33d4be44e().__nfaf103d56d57c9270a789edf().__n89da572869c59746ff03b985(key, value);
            }
            else
            {
                table.__n89da572869c59746ff03b985(key, value);
            }
            return true;
        }
    }

    [Serializable]
    internal sealed class SetSharedValueOperation : SharedValueOperationBase
    {
        private bool initialized = false;

        public SetSharedValueOperation()
        {
            if (!initialized)
            {
                InitializeArgumentTypes();
                initialized = true;
            }
        }
        public SetSharedValueOperation(SerializationInfo info, StreamingContext context) { }
        public override string GetName()
        {
            return StringTable2.eqpa(734728776);
        }

        private void InitializeArgumentTypes()
        {
            cytb = new Type[] { typeof (Payload) };
        }
        public override bool __n7feac8a520b73350498da237(ExecutionContext context)
        {
            // beau is a static field of SharedValueOperationBase, so every instance of it and its
            // subclasses sees this assignment.
            SharedValueOperationBase.beau = context.__n21da3420ab7101793d901d62().__nc9c985909ad3b10787ab3a26();
            return true;
        }
    }
