/*
 * A CSS function value: a name with a list of argument values. It renders itself back to CSS text
 * and compares itself with other function values. The text is rebuilt on every read of CSSText and
 * cannot be assigned.
 */
using System;
using System.IO;

internal sealed class FunctionCall : CssValue
{
    /// <summary>
    /// Name.
    /// </summary>
    private string name;

    private CssValue[] arguments;

    /// <summary>
    /// Initializes a new instance with the specified values.
    /// </summary>
    internal FunctionCall(string name, params CssValue[] arguments) : base(3)
    {
        this.name = name;
        this.arguments = arguments;
    }

    /// <summary>
    /// Gets name.
    /// </summary>
    /// <returns>Returns name.</returns>
    public string GetName()
    {
        return name;
    }

    /// <summary>
    /// Gets args.
    /// </summary>
    /// <returns>Returns args.</returns>
    public CssValue[] GetArguments()
    {
        return arguments;
    }

    /// <summary>
    /// Gets CSS representation of the function.
    /// </summary>
    public override string CSSText
    {
        get
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                CssSerializer serializer = new CssSerializer();
                stringWriter.Write(name);
                stringWriter.Write('(');

                // With no arguments the text is just the name and empty parentheses. Otherwise the
                // first argument is written bare and each later one follows the separator, so two
                // arguments give name, "(", first, separator, second, ")". A null array throws
                // NullReferenceException here.
                if (arguments.Length > 0)
                {
                    serializer.__nd8419cefb82214596d461213(arguments[0], stringWriter);

                    for (int i = 1; i < arguments.Length; i++)
                    {
                        stringWriter.Write(StringTable5.Lookup(-844758424));
                        serializer.__nd8419cefb82214596d461213(arguments[i], stringWriter);
                    }
                }

                stringWriter.Write(')');

                return stringWriter.GetStringBuilder().ToString();
            }
        }

        set
        {
            // Every assignment fails through the shared error helper.
            ErrorHelper.ThrowErrorCode9();
        }
    }

    /// <summary>
    /// Checks equality.
    /// </summary>
    /// <param name="value">CSS object.</param>
    /// <returns>True or false.</returns>
    protected override bool __n1edef9f1220572798b0d7b9b(CssValue value)
    {
        FunctionCall other = value as FunctionCall;
        if ((object)other == null)
            return false;

        if ((object)this == (object)other)
            return true;
        // The names are compared case-sensitively with string.Equals, then the arguments pairwise.
        if (!name.Equals(other.name))
            return false;
        if (arguments == null || other.arguments == null)
            return arguments == other.arguments;
        if (arguments.Length != other.arguments.Length)
            return false;
        for (int i = 0; i < arguments.Length; i++)
        {
            if (!Equals(arguments[i], other.arguments[i]))
                return false;
        }
        return true;
    }
}
