/*
 * BuildName ignores its node and returns an empty string.
 */
using System.Text;

internal abstract class NameBuilderBase
{
    #region Methods

    public string BuildName(SearchNode node)
    {
        return new StringBuilder().ToString();
    }

    #endregion
}
