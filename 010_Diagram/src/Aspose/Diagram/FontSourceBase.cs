using System;
using System.Collections;

namespace Aspose.Diagram
{
    /// <summary>
    /// <para>Base class for all font sources configured using <see cref="Aspose.Diagram.FontConfigs"/> API.</para>
    /// </summary>
    public abstract class FontSourceBase
    {
        /// <summary>
        /// Gets font source type.
        /// </summary>
        public abstract FontSourceType Type
        { 
            // Derived classes report which kind of source they are, for example FontsFolder for a
            // folder source.
            get; 
        }

        /// <summary>
        /// Clones font source. 
        /// </summary>
        internal abstract FontSourceBase Clone();

        /// <summary>
        /// Obtains list of font files available with this font source.
        /// </summary>
        internal abstract ArrayList GetFontInfos();
    }
}
