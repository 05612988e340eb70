using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for different file types
    /// </summary>
    [Serializable]
    public class FinanceLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinanceLoadOptions"></see> class.
        /// </summary>  
        public FinanceLoadOptions()
        {
        }

        /// <summary>
        /// Gets or sets the format of conversion.
        /// </summary>
        public new FinanceFileType Format
        {
            // Format starts as FileType.Unknown until a caller assigns a FinanceFileType. Until
            // then the getter casts Unknown to FinanceFileType.
            get { return (FinanceFileType)base.Format; }
            set { base.Format = value; }
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
