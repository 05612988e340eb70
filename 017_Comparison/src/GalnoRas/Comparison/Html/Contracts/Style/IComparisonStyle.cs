using System.Collections.Generic;

namespace GalnoRas.Comparison.Html.Contracts.Style
{
    /// <summary>
    /// Clone comes from ICloneable and returns object, so callers cast back to IComparisonStyle.
    /// StyleList is a List, so duplicate keys and insertion order are kept as added.
    /// </summary>
    internal interface IComparisonStyle : System.ICloneable
    {
        /// <summary>
        /// Gets css styles as string
        /// </summary>
        /// <returns>string</returns>
        string GetFullCss();

        /// <summary>
        /// key value pairs of added classes
        /// </summary>
        List<KeyValuePair<string, string>> StyleList { get; set; }

        /// <summary>
        /// Set style value
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        void SetStyleValue(string key, string value);

        /// <summary>
        /// Set style source for delete changes
        /// </summary>
        /// <param name="styleName">source style</param>
        void SetSourceStyle(string styleName);
            
        /// <summary>
        /// Erase css styles for div elements
        /// </summary>
        void EraseCssStyle();
    }
}
