using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public class MarkupConvertOptions : CommonConvertOptions<MarkupFileType>
    {
        /// <summary>
        /// Defaults: HTML output, zoom at 100, fixed layout with borders shown.
        /// </summary>
        public MarkupConvertOptions()
        {
            Format = MarkupFileType.Html;
            Zoom = 100;
            FixedLayout = true;
            FixedLayoutShowBorders = true;
        }
        
        public bool UsePdf { get; set; }
        public bool FixedLayout { get; set; }
        public bool FixedLayoutShowBorders { get; set; }
        public int Zoom { get; set; }
        
        /// <summary>
        /// Two options objects are equal only when all five values match, so any new property must
        /// be added here to take part in equality.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return UsePdf;
            yield return FixedLayout;
            yield return FixedLayoutShowBorders;
            yield return Zoom;

        }
    }
}
