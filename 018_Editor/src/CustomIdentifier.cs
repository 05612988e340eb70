using System;

    /// <summary>
    /// A named CSS value that carries a required non-blank message.
    /// </summary>
    internal sealed class CustomIdentifier : NamedCssValue2
    {
        readonly string message;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIdentifier"/> class.
        /// </summary>
        public CustomIdentifier(TextSpan location, HtmlNode2 type, bool recoverable, string message) : base(location, type, StringResolver.Resolve(-1069213300), recoverable)
        {
            // A blank message is rejected at construction, so the message is never blank
            // afterwards.
            if (StringHelpers.IsBlank(message))
                throw new ArgumentException(StringResolver.Resolve(-1069213287), StringResolver.Resolve(-1069213366));

            this.message = message;
        }

        /// <summary>
        /// Returns the message.
        /// </summary>
        public string GetIdentifier2()
        {
            return message;
        }

        /// <summary>
        /// Returns the message.
        /// </summary>
        public override string ToString()
        {
            return message;
        }
    }
