using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents page description language conversion options.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.CommonConvertOptions{GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType}" />
    [Serializable]
    public class PageDescriptionLanguageConvertOptions : CommonConvertOptions<PageDescriptionLanguageFileType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageDescriptionLanguageConvertOptions"/> class.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="PageDescriptionLanguageFileType">PageDescriptionLanguageFileTypes Xps</see> </item>
        /// </list>
        /// </remarks>
        public PageDescriptionLanguageConvertOptions()
        {
            Format = PageDescriptionLanguageFileType.Xps;
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public int Height { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();
            yield return this.Width;
            yield return this.Height;
        }
    }
}
