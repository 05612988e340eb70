/*
 * An immutable pair of a warning type and its message, both fixed by the constructor.
 */
namespace DraneZo;

public sealed class WarningInfo
{
    private readonly string _message;
    private readonly WarningType _type;

    public WarningInfo(WarningType type, string message)
    {
        _type = type;
        _message = message;
    }

    public string WarningMessage     => _message;
    public WarningType WarningTypeProperty => _type;
}
