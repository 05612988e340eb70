/// <summary>
/// Checks a version code.
/// </summary>
internal sealed class DateCodeChecker
{
    /// <summary>
    /// The code.
    /// </summary>
    private readonly string vendor;

    /// <summary>
    /// Initializes a new instance of the <see cref="DateCodeChecker"/> class.
    /// </summary>
    /// <param name="vendor">
    /// The code.
    /// </param>
    public DateCodeChecker(string vendor)
    {
        this.vendor = vendor;
    }

    /// <summary>
    /// Indicates whether the code denotes a recent version.
    /// </summary>
    ///
    /// <returns>
    /// true if detected - otherwise false.
    /// </returns>
    ///
    public bool IsModernCode()
    {
        // An exact match with this table string counts as recent before any parsing, so that code
        // never reaches int.Parse.
        if (this.vendor == StringTable.GetTagName(-510294913))
        {
            return true;
        }

        // The first two characters must be digits: a code shorter than two characters or with
        // non-digits there makes this throw.
        int prefix = int.Parse(this.vendor.Substring(0, 2));

        switch (prefix)
        {
            case 89:
                // A bare two-character code such as "89" yields '\0', which is not lower case, so
                // it is reported as not recent.
                var letter = this.vendor.Length < 3 ? '\0' : this.vendor[2];
                if (char.IsLower(letter))
                {
                    return true;
                }

                return false;

            case int value when value > 89:
                return true;

            // A "00" prefix is treated like the prefixes above 89.
            case 0:
                return true;
        }

        return false;
    }
}
