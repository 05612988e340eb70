using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents options of XML document on load. This class cannot be inherited.
    /// </summary>
    [Serializable]
    public sealed class XmlLoadOptions : WebLoadOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is data source. If true - load base path directory as data source.
        /// </summary>
        public bool UseAsDataSource { get; set; }

        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        [Obsolete("Use WrapMembers extension method instead")]
        public override IEnumerable<object> WrapInObjectArray()
        {
            // The web values come first, so UseAsDataSource always lands after every value
            // WebLoadOptions emits, and any change to the base order moves it as well.
            foreach (var arr in base.WrapInObjectArray())
                yield return arr;
            // Appending at the end keeps the XML preset a strict extension of the web preset.
            yield return UseAsDataSource;
      }
    }
}
