/*
 * Script error object that keeps its text in a "message" property and returns that text as both
 * Value and its string form.
 */
using System;

namespace Aspose.JavaScript.Aspose.JavaScript7646056
{
    [Serializable]
    internal sealed class Error : JObject
    {
        /// <summary>
        /// Kept so SetMessage can reach the engine after construction.
        /// </summary>
        private Engine global;

        public Error(Engine engine) : this(engine, string.Empty)
        {
        }

        public Error(Engine engine, string message) : base(engine.ayzo().enae())
        {
            this.global = engine;
            // Runs after the base constructor, so the property is written on a fully built object.
            this.SetMessage(message);
        }

        private string GetMessage()
        {
            return this.byig("message").ToString();
        }

        private void SetMessage(string message)
        {
            this.byig("message", (Instance) this.global.ayzo().drgs(message));
        }

        public override object Value
        {
            get
            {
                return this.GetMessage();
            }
        }

        public override string ClassName
        {
            get
            {
                return "Error";
            }
        }

        public override string ToString()
        {
            // Goes through Value, so it reflects the current "message" property.
            return this.Value.ToString();
        }
    }
}
