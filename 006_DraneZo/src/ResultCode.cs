/// <summary>
/// Defines 21 codes, 0 to 20, each pairing an integer with a control-type label, and keeps every
/// registered instance in a shared static list. Static initializers run in declaration order, so
/// the list exists before the instances are built. Each constructor with register true appends
/// itself, which leaves the codes in declaration order. GetRegistry returns that same list object,
/// so anything a caller adds to it also shows up in Enumerate.
/// </summary>
internal sealed class ResultCode
{
    /// <summary>
    /// This field must stay declared above the Kind fields. If it were declared later, it would
    /// still be null when their constructors call Register.
    /// </summary>
    private static readonly System.Collections.Generic.List<ResultCode> registry = new System.Collections.Generic.List<ResultCode>();

    internal static readonly ResultCode Kind0 = new ResultCode(0, "CheckBox", true);
    internal static readonly ResultCode Kind1 = new ResultCode(1, "RadioButton", true);
    internal static readonly ResultCode Kind2 = new ResultCode(2, "PushButton", true);
    internal static readonly ResultCode Kind3 = new ResultCode(3, "Signature", true);
    internal static readonly ResultCode Kind4 = new ResultCode(4, "DropDownList", true);
    internal static readonly ResultCode Kind5 = new ResultCode(5, "ListBox", true);
    internal static readonly ResultCode Kind6 = new ResultCode(6, "TextBox", true);
    internal static readonly ResultCode Kind7 = new ResultCode(7, "DateTime", true);
    internal static readonly ResultCode Kind8 = new ResultCode(8, "Address", true);
    internal static readonly ResultCode Kind9 = new ResultCode(9, "Currency", true);
    internal static readonly ResultCode Kind10 = new ResultCode(10, "SSN", true);
    internal static readonly ResultCode Kind11 = new ResultCode(11, "Image", true);
    internal static readonly ResultCode Kind12 = new ResultCode(12, "Numeric", true);
    internal static readonly ResultCode Kind13 = new ResultCode(13, "Percentage", true);
    internal static readonly ResultCode Kind14 = new ResultCode(14, "Options", true);
    internal static readonly ResultCode Kind15 = new ResultCode(15, "Combo", true);
    internal static readonly ResultCode Kind16 = new ResultCode(16, "Masked", true);
    internal static readonly ResultCode Kind17 = new ResultCode(17, "Email", true);
    internal static readonly ResultCode Kind18 = new ResultCode(18, "Password", true);
    internal static readonly ResultCode Kind19 = new ResultCode(19, "UpDown", true);
    internal static readonly ResultCode Kind20 = new ResultCode(20, "NumberBox", true);

    private readonly int code;

    private readonly string label;

    /// <summary>
    /// register defaults to true. Passing false builds a code that stays out of the registry.
    /// </summary>
    internal ResultCode(int codeValue, string labelText, bool register = true)
    {
        code = codeValue;
        label = labelText;

        if (register)
        {
            Register(this);
        }
    }

    internal int GetCode()
    {
        return code;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal static void Register(ResultCode item)
    {
        registry.Add(item);
    }

    internal static System.Collections.Generic.List<ResultCode> GetRegistry()
    {
        return registry;
    }

    /// <summary>
    /// Appends all 21 predefined codes in code order, without checking what is already listed. It
    /// is reached only through Enumerate's empty check.
    /// </summary>
    private static void RegisterAll()
    {
        Register(Kind0);
        Register(Kind1);
        Register(Kind2);
        Register(Kind3);
        Register(Kind4);
        Register(Kind5);
        Register(Kind6);
        Register(Kind7);
        Register(Kind8);
        Register(Kind9);
        Register(Kind10);
        Register(Kind11);
        Register(Kind12);
        Register(Kind13);
        Register(Kind14);
        Register(Kind15);
        Register(Kind16);
        Register(Kind17);
        Register(Kind18);
        Register(Kind19);
        Register(Kind20);
    }

    /// <summary>
    /// Refills the registry only when it holds no entries, then enumerates the live list.
    /// </summary>
    internal static System.Collections.Generic.IEnumerator<ResultCode> Enumerate()
    {
        if (registry.Count == 0)
        {
            RegisterAll();
        }

        return registry.GetEnumerator();
    }
}
