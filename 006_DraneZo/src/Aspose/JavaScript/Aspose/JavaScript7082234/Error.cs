namespace Aspose.JavaScript.Aspose.JavaScript7082234
{
    using System;
    
    /// <summary>
    /// This class represents an Error
    /// </summary>
    [Serializable]
    internal sealed class Error : JObject
    {
        /// <summary>
        /// The global object
        /// </summary>
        private Global global;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="global">The global object</param>
        public Error(Global global)
            : this(global, string.Empty)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="global">The global object</param>
        /// <param name="message">The error message</param>
        public Error(Global global, string message)
            : base(global.GlobalObject.ObjectPrototype)
        {
            // Must be assigned before Message, because the Message setter reads this.global to
            // create the string object.
            this.global = global;
            this.Message = message;
        }
        
        /// <summary>
        /// Gets or sets the javascript message
        /// </summary>
        private string Message
        {
            get
            {
                // The text is read from the "message" property on every call, so a later change to
                // that property shows up in Value and ToString.
                return this.Property("message").ToString();
            }

            set
            {
                // The message is stored as a script string object, not a plain .NET string.
                this.Property("message", this.global.GlobalObject.CreateNewStringObject(value));
            }
        }
        
        /// <summary>
        /// Gets The value of this object
        /// </summary>
        public override object Value
        {
            get
            {
                return this.Message;
            }
        }
        
        /// <summary>
        /// Gets The class of this object
        /// </summary>
        public override string Class
        {
            get
            {
                return "Error";
            }
        }
        
        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>The string representation</returns>
        public override string ToString()
        {
            // Returns the message text, since Value is the message.
            return this.Value.ToString();
        }
    }
}
