[System.Serializable]
    internal sealed class WrapperCommand : WrapperBase
    {
        private bool initialized = false;

        public WrapperCommand()
        {
            if (!initialized)
            {
                InitializeTypes();
                initialized = true;
            }
        }

        /// <summary>
        /// The deserialization constructor skips InitializeTypes, so cqsy is not set by this class.
        /// </summary>
        public WrapperCommand(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }

        public override string GetDisplayName() { return StringTable.gsek(-702314216); }
        private void InitializeTypes() { cqsy = new System.Type[] { typeof(ErrorReporter) }; }
        /// <summary>
        /// Always returns true; the reporter's result is wrapped, then handed back to the context.
        /// </summary>
        public override bool Execute(ExecutionContext context) { ErrorReporter reporter = context.__n2bc31a69b4235d3177d51309(); context.__n88244cd8f3c890ecb1050f81(new PayloadWrapper(reporter.__nb158a364d9911c0e42a6b4b8())); return true; }
    }
