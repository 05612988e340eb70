using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents options of 3D document on load.
    /// </summary>
    [Serializable]
    public class ThreeDLoadOptions : LoadOptions
    {
        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        [Obsolete("Use WrapMembers extension method instead")]
        public override IEnumerable<object> WrapInObjectArray()
        {
            // Format is the only value, so two 3D option sets match exactly when their formats are
            // equal.
            yield return Format;
        }
    }
}
