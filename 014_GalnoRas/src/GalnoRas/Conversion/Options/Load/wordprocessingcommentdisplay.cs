using System;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Fluent;
using GalnoRas.Conversion.Integration;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Translation;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines how comments are displayed.
    /// </summary>
    [Serializable]
    public class WordProcessingCommentDisplay : Enumeration //KEEP THIS TYPE NON-ABSTRACT
    {
        /// <summary>
        /// A new instance of this class used for Json deserialization only.
        /// </summary>              
        [System.Diagnostics.DebuggerNonUserCode()]
        public WordProcessingCommentDisplay() { }

        /// <summary>
        /// This constructor is private, so code can only create new values through the public
        /// parameterless constructor used for deserialization. The three static fields below are
        /// the predefined values, each passing a decoded value and display name to the Enumeration
        /// base.
        /// </summary>
        private WordProcessingCommentDisplay(string value, string displayName)
            : base(value, displayName)
        {
        }
        /// <summary>
        /// Comments are hidden.
        /// </summary>
        public static readonly WordProcessingCommentDisplay Hidden = new WordProcessingCommentDisplay(StringDecoder.Decode(1061105248), StringDecoder.Decode(1061105175));
        /// <summary>
        /// Comments show in a balloon in the margin.
        /// </summary>
        public static readonly WordProcessingCommentDisplay Balloon = new WordProcessingCommentDisplay(StringDecoder.Decode(1061105178), StringDecoder.Decode(1061105160));
        /// <summary>
        /// Comments show with text color highlighting.
        /// </summary>
        public static readonly WordProcessingCommentDisplay Annotation = new WordProcessingCommentDisplay(StringDecoder.Decode(1061105185), StringDecoder.Decode(1061105360));
    }
}
