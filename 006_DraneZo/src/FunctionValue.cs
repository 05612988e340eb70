/*
 * Represents a function value: a name plus an ordered array of argument values. Its text is
 * rebuilt on every read from the name, the serialized arguments with a separator string between
 * them, and the parentheses. Equality requires another function value with the same name and equal
 * arguments at each position.
 */
using System.IO;

internal sealed class FunctionValue : CssValue3
{
    private string name;
    private CssValue3[] arguments;

    internal FunctionValue(string name, params CssValue3[] arguments) : base(3)
    {
        this.name = name;
        this.arguments = arguments;
    }

    public string GetFunctionName() => name;

    public CssValue3[] GetArguments() => arguments;

    public override string CSSText
    {
        get
        {
            using (StringWriter writer = new StringWriter())
            {
                StyleSerializer serializer = new StyleSerializer();
                writer.Write(name);
                writer.Write('(');
                // An empty argument array gives only the name followed by "()". Otherwise the
                // separator is written only between arguments, never before the first one.
                if (arguments.Length != 0)
                {
                    serializer.WriteDeclaration(arguments[0], writer);
                    for (int i = 1; i < arguments.Length; i++)
                    {
                        writer.Write(StringDecoder2.GetString(1580704150));
                        serializer.WriteDeclaration(arguments[i], writer);
                    }
                }
                writer.Write(')');
                return writer.GetStringBuilder().ToString();
            }
        }
        set
        {
            // The text is read-only here, and assigning it goes to the error helper rather than
            // being parsed.
            ThrowHelper.ThrowError9();
        }
    }

    protected override bool IsEqualTo(CssValue3 other)
    {
        FunctionValue function = other as FunctionValue;
        if (function is null)
        {
            return false;
        }
        if (ReferenceEquals(this, function))
        {
            return true;
        }
        // Equality compares the name and each argument in order.
        if (!name.Equals(function.name) || arguments.Length != function.arguments.Length)
        {
            return false;
        }
        for (int i = 0; i < arguments.Length; i++)
        {
            // object.Equals treats two nulls as equal and one null as unequal; otherwise it defers
            // to the argument's own Equals.
            if (!object.Equals(arguments[i], function.arguments[i]))
            {
                return false;
            }
        }
        return true;
    }
}
