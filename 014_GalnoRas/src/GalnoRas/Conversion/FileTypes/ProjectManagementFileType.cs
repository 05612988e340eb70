using GalnoRas.Conversion.Options.Convert;
using System.Diagnostics.CodeAnalysis;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents file formats of project management.
    /// </summary>
    public sealed class ProjectManagementFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ProjectManagementFileType() { }

        /// <summary>
        /// Only convert options are overridden here; loading falls back to the base class. Mpt sits
        /// in ExcludedTargetTypes, and that array must stay below the entries because static
        /// initialisers run in written order.
        /// </summary>
        private ProjectManagementFileType(string extension, string mimeType) : base(extension, Resources.ProjectManagementFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// MPT - the Microsoft Project plan template file format.
        /// </summary>
        public static readonly ProjectManagementFileType Mpt = new ProjectManagementFileType(Resources.Mpt_Extension, Resources.Mpt_MimeType);

        /// <summary>
        /// MPP - the Microsoft Project data format.
        /// </summary>
        public static readonly ProjectManagementFileType Mpp = new ProjectManagementFileType(Resources.Mpp_Extension, Resources.Mpp_MimeType);

        /// <summary>
        /// MPX - the Microsoft Project interchange format.
        /// </summary>
        public static readonly ProjectManagementFileType Mpx = new ProjectManagementFileType(Resources.Mpx_Extension, Resources.Mpx_MimeType);

        /// <summary>
        /// XER - the Primavera/Oracle format.
        /// </summary>
        public static readonly ProjectManagementFileType Xer = new ProjectManagementFileType(Resources.Xer_Extension, Resources.Xer_MimeType);

        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = new[] { Mpt };

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new ProjectManagementConvertOptions() { Format = this };
    }
}
