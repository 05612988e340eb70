using System;
using System.Collections.Generic;
using System.IO;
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
    /// Options used to load XML files.
    /// </summary>
    [Serializable]
    public sealed class XmlLoadOptions : WebLoadOptions
    {
        /// <summary>
        /// A new instance of <see cref="XmlLoadOptions"/> class with default settings.
        /// </summary>
        public XmlLoadOptions()
        {
            // SetFormat is used because the Format declared in this class has no setter. This runs
            // after the WebLoadOptions constructor, so Xml overwrites its Html default.
            SetFormat(WebFileType.Xml);
        }

        /// <summary>
        /// The type of the web input document. (Xml)
        /// </summary>
        new public WebFileType Format { get => base.Format; }
        /// <summary>
        /// This writes through WebLoadOptions.Format, which the read-only Format in this class
        /// hides.
        /// </summary>
        private void SetFormat(WebFileType value)
        {
            base.Format = value;
        }

        /// <summary>
        /// Factory to create custom XSLT for converting XML into FO document.
        /// </summary>
        public Func<Stream> XslFoFactory { get; set; }

        /// <summary>
        /// Factory to create custom XSLT for converting XML into Html document.
        /// </summary>
        public Func<Stream> XsltFactory { get; set; }

        /// <summary>
        /// Whether instance XML/Xaml/XPS document will be returned from GalnoRas.Conversion.ConvertSession.GetSourceDocument() method.
        /// </summary>
        public bool UseAsDataSource { get; set; }


        /// <inheritdoc/>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Base components come first, then the XML-specific ones are appended.
            foreach (var component in base.GetEqualityComponents())
            {
                yield return component;
            }
            // The factories compare by delegate hash code, and an unset factory contributes null.
            yield return XslFoFactory?.GetHashCode();
            yield return XsltFactory?.GetHashCode();
            yield return UseAsDataSource;
        }
    }
}
