/*
 * A script error object: its message lives in the "message" property, so value and ToString return
 * whatever that property currently holds.
 */
namespace Aspose.JavaScript.Aspose.JavaScript7170770
{
    using System;


    [Serializable]
    internal sealed class Error : JObject
    {
        private readonly Context global;

        public Error(Context global) : this(global, string.Empty)
        {
        }

        public Error(Context global, string init)
            : base(global.GetErrorPrototype())
        {
            // Must come before the Message assignment, whose setter uses this field.
            this.global = global;
            Message = init;
        }

        private string Message
        {
            get
            {
                return Get("message").ToString();
            }
            set
            {
                // Stores the result of the context's GetNameInternal, not the raw string; the
                // getter turns it back into text with ToString.
                Put("message", this.global.GetNameInternal(value));
            }
        }

        public override object value
        {
            get
            {
                return Message;
            }
        }

        public override string @class
        {
            get
            {
                return "Error";
            }
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
