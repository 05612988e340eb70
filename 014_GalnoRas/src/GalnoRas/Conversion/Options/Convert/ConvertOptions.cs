using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options base class.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IConvertOptions" />
    /// <seealso cref="System.ICloneable" />
    [Serializable]
    public abstract class ConvertOptions : ValueObject, IConvertOptions, ICloneable
    {
        protected ConvertOptions()
        {
        }

        /// <summary>
        /// Gets or sets the format to convert into.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public virtual FileType Format { get; set; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Represents base class for conversion options.
    /// </summary>
    /// <typeparam name="TFileType">The type of the file type.</typeparam>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions" />
    [Serializable]
    public abstract class ConvertOptions<TFileType> : ConvertOptions where TFileType : FileType
    {
        protected ConvertOptions()
        {
        }

        /// <summary>
        /// Gets or sets the format to convert into.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        #pragma warning disable CS0108 // Member hides inherited member; missing new keyword
        public TFileType Format
        #pragma warning restore CS0108 // Member hides inherited member; missing new keyword
        {
            get => (TFileType) base.Format;
            set => base.Format = value;
        }
    }
}
