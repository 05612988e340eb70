/// <summary>
/// Exception that carries two LayerGrid contexts along with the message and inner exception. The
/// constructor sets both contexts once through private setters, and internal getters read them
/// back. ToString passes both contexts and the message, in that order, to a decoded format string.
/// </summary>
internal class ConversionException : System.Exception
{
    private LayerGrid primaryContext;
    private LayerGrid secondaryContext;
    public ConversionException(LayerGrid value, LayerGrid index, string message, System.Exception innerException) : base(message, innerException)
    {
        SetPrimaryContext(value);
        SetSecondaryContext(index);
    }
    internal LayerGrid GetPrimaryContext()
    {
        return this.primaryContext;
    }
    private void SetPrimaryContext(LayerGrid value)
    {
        primaryContext = value;
    }
    internal LayerGrid GetSecondaryContext()
    {
        return this.secondaryContext;
    }
    private void SetSecondaryContext(LayerGrid value)
    {
        secondaryContext = value;
    }
    public override string ToString()
    {
        return string.Format(StringDecoder2.GetString(1579430296), this.GetPrimaryContext(), this.GetSecondaryContext(), this.Message);
    }
}
