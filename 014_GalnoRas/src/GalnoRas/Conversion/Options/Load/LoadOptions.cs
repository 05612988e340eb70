using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Runtime.CompilerServices;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for different file types
    /// </summary>
    [Serializable]
    public abstract class LoadOptions : ValueObject
    {
        /// <summary>
        /// Gets the format of conversion.
        /// </summary>                
        public virtual FileType Format { get; protected set; } = FileType.Unknown;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadOptions"></see> class.
        /// </summary>
        protected LoadOptions()
        {
        }
    }
}
