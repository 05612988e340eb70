/*
 * Defines Visio-style diagram formats as static instances, which FileType discovers by reflection
 * over public fields and indexes by lowercased field name. Most instances go through the
 * two-argument constructor, which fixes Family to "Diagram". One instance uses the three-argument
 * form to supply its own family. ExcludedTargetTypes trims the target list through GetFromArray,
 * and both option factories pass this instance on as Format.
 */
using System;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported Diagram File Type
    /// </summary>
    [Serializable]
    public sealed class DiagramFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramFileType"/> class.
        /// </summary>
        public DiagramFileType()
        {
        }

        private DiagramFileType(string extension, string fileFormat) : base(extension, "Diagram", fileFormat)
        {
        }

        /// <summary>
        /// This overload passes family through unchanged instead of fixing it to "Diagram". Only
        /// Vdw uses it.
        /// </summary>
        private DiagramFileType(string extension, string family, string fileFormat) : base(extension, family, fileFormat)
        {
        }

        #region ====== Diagram ======

        public static readonly DiagramFileType Vsd = new DiagramFileType("vsd", "application/vnd.visio.drawing");
        public static readonly DiagramFileType Vsdx = new DiagramFileType("vsdx", "application/vnd.visio.drawing");
        public static readonly DiagramFileType Vss = new DiagramFileType("vss", "application/vnd.visio.stencil");
        public static readonly DiagramFileType Vst = new DiagramFileType("vst", "application/vnd.visio.template");
        /// <summary>
        /// Vsx and Vdx share the format string "application/xml". Lookup and equality both go by
        /// extension, so the shared string does not merge them.
        /// </summary>
        public static readonly DiagramFileType Vsx = new DiagramFileType("vsx", "application/xml");
        public static readonly DiagramFileType Vtx = new DiagramFileType("vtx", "application/visio");
        /// <summary>
        /// Through the three-argument overload, Family becomes "application/anvil.vis" and
        /// FileFormat becomes "vnd.visio". Description therefore reads "vnd.visio (vdw)".
        /// </summary>
        public static readonly DiagramFileType Vdw = new DiagramFileType("vdw", "application/anvil.vis", "vnd.visio");
        public static readonly DiagramFileType Vdx = new DiagramFileType("vdx", "application/xml");

        public static readonly DiagramFileType Vssx = new DiagramFileType("vssx", "application/vnd.visio.stencil");
        public static readonly DiagramFileType Vstx = new DiagramFileType("vstx", "application/vnd.visio.template");
        public static readonly DiagramFileType Vsdm = new DiagramFileType("vsdm", "application/vnd.ms-visio.drawing.macroEnabled.main+xml");
        public static readonly DiagramFileType Vssm = new DiagramFileType("vssm", "application/vnd.ms-visio.stencil.macroEnabled.main+xml");
        public static readonly DiagramFileType Vstm = new DiagramFileType("vstm", "application/vnd.ms-visio.template.macroEnabled.main+xml");
        
        /// <summary>
        /// This array is empty, so filtering source types keeps all thirteen diagram formats.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = { };
        /// <summary>
        /// Removing Vss, Vst and Vdw leaves ten target formats. The x-suffixed and macro-enabled
        /// stencil and template variants stay in.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = { Vss, Vst, Vdw };
        #endregion

        #region ====== internal ======

        internal override LoadOptions CreateLoadOptions()
        {
            return new DiagramLoadOptions { Format = this };
        }

        internal override ConvertOptions CreateConvertOptions()
        {
            return new DiagramConvertOptions { Format = this };
        }
        #endregion
    }
}
