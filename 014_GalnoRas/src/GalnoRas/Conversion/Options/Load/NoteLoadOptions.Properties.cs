using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines Note format which document will be loaded from.
    /// </summary>
    [Serializable]
    public sealed partial class NoteLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Password is part of equality, so sets that differ only by password are not equal.
            yield return this.Format;
            yield return this.DefaultFont;
            yield return this.FontSubstitutes;
            yield return this.Password;
        }
    }
}
