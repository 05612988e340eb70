using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents options of video document on load. This class cannot be inherited.
    /// </summary>
    [Serializable]
    public sealed class VideoLoadOptions : LoadOptions
    {
        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        [Obsolete("Use WrapMembers extension method instead")]
        public override IEnumerable<object> WrapInObjectArray()
        {
            // Format alone makes up the preset, so video option sets differ only by format.
            yield return Format;
        }
    }
}
