/*
 * Builds a script error object whose prototype comes from the engine's factory, storing its text
 * as a script string property under a key taken from Strings. The engine is kept so that writes
 * can create script strings, and GetValue and ToString both read that property back.
 */
using System;
namespace Aspose.JavaScript.Aspose.JavaScript7088337
{
    [Serializable]
    internal sealed class Error : JObject
    {
        private ScriptEngine @global;
        public Error(ScriptEngine engine)
            : this(engine, string.Empty)
        {
        }
        public Error(ScriptEngine engine, string message)
            : base(engine.GetFactory().GetErrorPrototype())
        {
            // This must be assigned before SetMessage, which uses the engine's factory.
            @global = engine;
            SetMessage(message);
        }
        private string GetMessage()
        {
            return ((DictionaryObject)this).GetProperty(Strings.Get(-1648754308)).ToString();
        }
        private void SetMessage(string message)
        {
            SetProperty(Strings.Get(-1648754308), @global.GetFactory().CreateString(message));
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override object GetValue()
        {
            return GetMessage();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetTypeName()
        {
            return Strings.Get(-1648398617);
        }
        public override string ToString()
        {
            // GetValue is virtual, so this call reaches the override above and returns the stored
            // text.
            return ((Instance)this).GetValue().ToString();
        }
    }
}
