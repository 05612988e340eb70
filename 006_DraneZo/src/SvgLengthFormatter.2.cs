internal sealed class SvgLengthFormatter : rvr<uk>
{
    /// <inheritdoc/>
    public override string FormatValue(uk value, eir options)
    {
        // The animated value is used only when options.bkjo() is true; otherwise the base value is
        // formatted.
        var listValue = !options.bkjo() ? value.BaseVal : value.AnimVal;
        return lju.ddit<qts>(listValue);
    }
}
