/*
 * Wraps a message as a script error object. The constructors store the text as a property under a
 * fixed key, using the base object's storage. Value and ToString read it back from that property.
 */
namespace Aspose.JavaScript.Aspose.JavaScript7074193
{
    using System;

    [Serializable]
    internal sealed class Error : JObject
    {
        /// <summary>
        /// Kept so that SetMessage can convert the text through the same context that built the
        /// base object.
        /// </summary>
        private ScriptContext global;

        public Error(ScriptContext a) : this(a, string.Empty)
        {
        }

        public Error(ScriptContext a, string b) : base(a.croe().eepn())
        {
            this.global = a;
            // Runs after the base constructor, so the property storage already exists when the
            // message is written.
            this.SetMessage(b);
        }

        private string GetMessage()
        {
            // Reads the stored property back and turns it into text.
            return base.datt(StringTable.dajl(-960639292)).ToString();
        }

        private void SetMessage(string a)
        {
            base.datt(StringTable.dajl(-960639292), this.global.croe().djjm(a));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override object Value()
        {
            return this.GetMessage();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string TypeName()
        {
            return StringTable.dajl(-960976194);
        }

        public override string ToString()
        {
            // Goes through Value, so the result is the stored message.
            return this.Value().ToString();
        }
    }
}
