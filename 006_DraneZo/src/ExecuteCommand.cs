[System.Serializable]
    internal sealed class ExecuteCommand : CommandBase
    {
        public override string GetDisplayName() { return StringTable.gsek(-702255088); }
        /// <summary>
        /// Always returns true, since no outcome of the context call is checked here.
        /// </summary>
        public override bool Execute(ExecutionContext context) { context.__ne187ef8d44bdaf43cf00f3b8(); return true; }
    }
