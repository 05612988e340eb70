/*
 * Defines the CAD family of file types as shared static instances, each pairing a lowercase
 * extension with a MIME-style format string and the family "Cad". FileType.GetAll reflects over
 * these public static fields, and the extension lookup indexes them by lowercased field name.
 * ExcludedTargetTypes lists instances that the filtering helpers drop. Both option factories
 * return options carrying this instance as Format.
 */
using System;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported Cad File Type
    /// </summary>
    [Serializable]
    public sealed class CadFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CadFileType"/> class.
        /// </summary>
        public CadFileType()
        {
        }

        /// <summary>
        /// Every named instance below is built through this constructor, so Family is fixed to
        /// "Cad". The public parameterless constructor never assigns Family.
        /// </summary>
        private CadFileType(string extension, string fileFormat) : base(extension, "Cad", fileFormat)
        {
        }

        #region ====== Cad ======

        public static readonly CadFileType Dxf = new CadFileType("dxf", "image/vnd.dxf");
        public static readonly CadFileType Dwg = new CadFileType("dwg", "image/vnd.dwg");
        public static readonly CadFileType Dgn = new CadFileType("dgn", "image/x-dgn");
        public static readonly CadFileType Dwf = new CadFileType("dwf", "model/vnd.dwf");
        public static readonly CadFileType Stl = new CadFileType("stl", "application/sla");
        public static readonly CadFileType Ifc = new CadFileType("ifc", "application/step");
        public static readonly CadFileType Plt = new CadFileType("plt", "application/hpgl");
        public static readonly CadFileType Igs = new CadFileType("igs", "application/iges");
        /// <summary>
        /// Dwt has the same format string as Dwg. FileType equality compares extension and class
        /// name, so the two stay distinct.
        /// </summary>
        public static readonly CadFileType Dwt = new CadFileType("dwt", "image/vnd.dwg");
        public static readonly CadFileType Dwfx = new CadFileType("dwfx", "model/vnd.dwf");
        public static readonly CadFileType Cf2 = new CadFileType("cf2", "download/v");

        /// <summary>
        /// This array is internal, so GetAll does not pick it up. When it is passed to
        /// GetFromArray, only Dxf, Dwf and Ifc survive out of the eleven CAD types.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = { Dwg, Dgn, Stl, Plt, Igs, Dwt, Dwfx, Cf2 };

        #endregion 

        #region ====== internal ======

        internal override LoadOptions CreateLoadOptions()
        {
            return new CadLoadOptions { Format = this };
        }

        internal override ConvertOptions CreateConvertOptions()
        {
            return new CadConvertOptions { Format = this };
        }
        #endregion
    }
}
