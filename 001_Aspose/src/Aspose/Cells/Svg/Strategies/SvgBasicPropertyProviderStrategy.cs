/*
 * Base strategy holding the list of presentation attribute names an SVG element accepts.
 * Subclasses add names in their constructors, and because base constructors run first, inherited
 * names always come before a class's own.
 */
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgBasicPropertyProviderStrategy" />
    /// </summary>
    class SvgBasicPropertyProviderStrategy : ISvgPropertyProviderStrategy
    {
        #region private variable

        /// <summary>
        /// Defines the PresentationProperties
        /// </summary>
        protected List<string> PresentationProperties = new List<string>();
        #endregion private variable

        #region ISvgPropertyProviderStrategy Members

        /// <summary>
        /// Gets the PresentationAttributes.
        /// </summary>
        public virtual IList PresentationAttributes
        {
            get
            {
                // Returns the list itself, not a copy.
                return this.PresentationProperties;
            }
        }

        #endregion ISvgPropertyProviderStrategy Members
    }
}
