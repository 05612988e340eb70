/*
 * Reports a format name that comes from a shared string table rather than a literal.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text;

/// <summary>
/// Supplies the font format name.
/// </summary>
internal sealed class FontNameProvider : FontNameBase
{
    #region Public methods
    #region Overrides of FontNameBase
    public override string GetFormatName()
    {
        // Returns whatever the table gives for this fixed key.
        return StringTable5.Lookup(-844463244);
    }
    #endregion
    #endregion

}
