using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Provides file formats for presentations.
    /// </summary>
    [Serializable]
    public sealed class PresentationFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PresentationFileType() { }

        /// <summary>
        /// Only a target exclusion list is declared here, and it is empty. Fodp reuses the Odp MIME
        /// type. The OS lines in each entry's doc comment are descriptive only; the code does not
        /// check the operating system.
        /// </summary>
        private PresentationFileType(string extension, string mimeType) : base(extension, Resources.PresentationFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// PPT - the Microsoft PowerPoint format.
        /// 
        /// Supported OS: Windows OS family, Apple OS family, Unix-like OS family.
        /// </summary>
        public static readonly PresentationFileType Ppt = new PresentationFileType(Resources.Ppt_Extension, Resources.Ppt_MimeType);

        /// <summary>
        /// PPS- the Microsoft PowerPoint format in which the slide show opens in presentation mode rather than edit mode.
        /// 
        /// Supported OS: Windows OS family and Apple OS family.
        /// </summary>
        public static readonly PresentationFileType Pps = new PresentationFileType(Resources.Pps_Extension, Resources.Pps_MimeType);

        /// <summary>
        /// PPTX - the Microsoft PowerPoint 2007 Open XML format.
        /// 
        /// Supported OS: Windows OS family, Apple OS family, Unix-like OS family.
        /// </summary>
        public static readonly PresentationFileType Pptx = new PresentationFileType(Resources.Pptx_Extension, Resources.Pptx_MimeType);

        /// <summary>
        /// PPSX - the Microsoft PowerPoint 2007 Open XML format in which the slide show opens in presentation mode rather than edit mode.
        /// 
        /// Supported OS: Windows OS family and Apple OS family.
        /// </summary>
        public static readonly PresentationFileType Ppsx = new PresentationFileType(Resources.Ppsx_Extension, Resources.Ppsx_MimeType);

        /// <summary>
        /// ODP - the OASIS OpenDocument format for presentations.
        /// 
        /// Supported OS: Unix-like OS family, Apple OS family.
        /// </summary>
        public static readonly PresentationFileType Odp = new PresentationFileType(Resources.Odp_Extension, Resources.Odp_MimeType);

        /// <summary>
        /// OTP - the OpenDocument Presentation Template.
        /// </summary>
        public static readonly PresentationFileType Otp = new PresentationFileType(Resources.Otp_Extension, Resources.Otp_MimeType);

        /// <summary>
        /// POTX - the Microsoft PowerPoint 2007 Open XML format for Presentation templates.
        /// 
        /// Supported OS: Windows OS family, Apple OS family, Unix-like OS family.
        /// </summary>
        public static readonly PresentationFileType Potx = new PresentationFileType(Resources.Potx_Extension, Resources.Potx_MimeType);

        /// <summary>
        /// POT - the Microsoft PowerPoint Presentation Template file format.
        /// 
        /// Supported OS: Windows OS family and Apple OS family.
        /// </summary>
        public static readonly PresentationFileType Pot = new PresentationFileType(Resources.Pot_Extension, Resources.Pot_MimeType);

        /// <summary>
        /// POTM - the Microsoft PowerPoint Macro-Enabled Presentation Templates.
        /// 
        /// Supported OS: Windows OS family, Apple OS family, Unix-like OS family.
        /// </summary>
        public static readonly PresentationFileType Potm = new PresentationFileType(Resources.Potm_Extension, Resources.Potm_MimeType);

        /// <summary>
        /// PPTM - the Microsoft PowerPoint Macro-Enabled Presentation format.
        /// 
        /// Supported OS: Windows OS family, Apple OS family, Unix-like OS family.
        /// </summary>
        public static readonly PresentationFileType Pptm = new PresentationFileType(Resources.Pptm_Extension, Resources.Pptm_MimeType);

        /// <summary>
        /// PPSM - the Microsoft PowerPoint Macro-Enabled Presentation file that usually automatically starts the slide show in presentation mode rather than edit mode.
        /// 
        /// Supported OS: Windows OS family, Apple OS family, Unix-like OS family.
        /// </summary>
        public static readonly PresentationFileType Ppsm = new PresentationFileType(Resources.Ppsm_Extension, Resources.Ppsm_MimeType);

        /// <summary>
        /// FODP - a flat XML-based OpenDocument Presentation format.
        /// 
        /// Supported OS: Unix-like OS family, Apple OS family, Windows OS family.
        /// </summary>
        public static readonly PresentationFileType Fodp = new PresentationFileType(Resources.Fodp_Extension, Resources.Odp_MimeType);

        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = Array.Empty<FileType>();

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions() => new PresentationLoadOptions() { Format = this };

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new PresentationConvertOptions() { Format = this };
    }
}
