/// <summary>
/// Holds one ApiException through a plain read-write property, null until assigned.
/// </summary>
internal sealed class ErrorHolder2
{
    private ApiException _error;

    public ApiException Error
    {
        get
        {
            return _error;
        }

        set
        { 
            _error = value;
        }
    }
}
