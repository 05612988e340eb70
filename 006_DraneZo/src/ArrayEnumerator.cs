/// <summary>
/// Steps epeo through epeu and returns -1 once epeo reaches eper minus one.
/// </summary>
internal sealed class ArrayEnumerator : rpz
{
    #region public methods

    public override int NextValue()
    {
        if (epeo == eper - 1)
        {
            return -1;
        }

        epeo++;
        return epeu[epeo];
    }

    #endregion public methods
}
