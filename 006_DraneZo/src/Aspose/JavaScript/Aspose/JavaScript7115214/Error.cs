namespace Aspose.JavaScript.Aspose.JavaScript7115214
{
    [System.Serializable]
    internal sealed class Error : JObject
    {
        private fad @global;
        /// <summary>
        /// Chains to the two-argument constructor, so every Error gets a message property set.
        /// </summary>
        public Error(fad engine) : this(engine, string.Empty) {}
        public Error(fad engine, string message) : base(engine.atqg().efiu())
        {
            // Must be assigned before SetMessage, which reads @global to build the stored value.
            @global = engine;
            SetMessage(message);
        }
        private string GetMessage() {
            // Reads the key that SetMessage writes, so this returns the message stored by the
            // constructor.
            return ((DictionaryObject) this).bdad(hop.bdkk(-1020541214)).ToString();
        }
        private void SetMessage(string message) {
            bdad(hop.bdkk(-1020541214), (Instance) @global.atqg().djxl(message));
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override object Value() {
            return GetMessage();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string ClassName() {
            return hop.bdkk(-1020354316);
        }
        public override string ToString() {
            // The cast does not bypass the override, so this returns the message text.
            return ((Instance) this).Value().ToString();
        }
    }
}
