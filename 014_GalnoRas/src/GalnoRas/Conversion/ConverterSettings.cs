using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using GalnoRas.Conversion.Caching;
using GalnoRas.Conversion.Logging;
using GalnoRas.Conversion.Reporting;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Describes converter settings.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class ConverterSettings
    {
        /// <summary>
        /// Initializes new instance of class ConverterSettings.
        /// </summary>
        public ConverterSettings()
        {
            // The list starts with the default font folder; callers add folders to the same list,
            // since it has no public setter.
            FontDirectories = new List<string>(){FontSettings.DefaultFontFolder};
        }

        /// <summary>
        /// Gets or sets cache object.
        /// </summary>
        public ICache Cache { get; set; } = NullCache.Instance;

        /// <summary>
        /// Gets or sets logger object.
        /// </summary>
        public ILogger Logger { get; set; } = NullLogger.Instance;

        /// <summary>
        /// Gets or sets listener object.
        /// </summary>
        public IConverterListener Listener { get; set; } = NullConverterListener.Instance;

        /// <summary>
        /// Fonts directories.
        /// </summary>
        public List<string> FontDirectories { get; private set; }

        /// <summary>
        /// Temporary folder.<br/>
        /// By default System.IO.Path.GetTempPath() is used.
        /// </summary>
        public string TempFolder { get; set; } = Path.GetTempPath();
    }
}
