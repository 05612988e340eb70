using System;
using System.Globalization;

using System.Linq;


internal sealed partial class ExpressionFunctionLibrary : HostBindingBase
{
    static ExpressionFunctionLibrary()
    {
        cclf = typeof(fjq);
    }

    public override void RegisterFunctions()
    {
        // Only these four names are registered, although CallFunction also handles other names.
        this.anfa("text_callback_1", AccessLevel.ReadWrite);
        this.anfa("text_actualtext_1", AccessLevel.ReadWrite);
        this.anfa("text_removed_1", AccessLevel.ReadWrite);
        this.anfa("text_callback_2", AccessLevel.ReadWrite);
    }

    /// <summary>
    /// The type of the element.
    /// </summary>
    /// <returns>Returns the type of the element.</returns>
    public override Type ImplementationType()
    {
        return cclf;
    }

    /// <summary>
    /// Type of static required by element.
    /// </summary>
    /// <returns>Returns the type of static required by element.</returns>
    protected override Type ReturnType()
    {
        return HostObjectBinding.hdkType;
    }

    /// <summary>
    /// Invokes a named function on the target.
    /// </summary>
    /// <param name="method">Name of method.</param>
    /// <param name="target">Target of operation.</param>
    /// <param name="args">Arguments for operation.</param>
    /// <returns>Returns resulting operand.</returns>
    protected override ScriptValue CallFunction(string method, ScriptValue target, ScriptValue[] args)
    {
        // The target must wrap an fjq, otherwise the cast throws.
        var p = (fjq)target.__n9eef85fa4a3690657110e47c();

        switch (method)
        {
            case "text_callback_1":
                if (p.bgre().HasValue)
                {
                    return dawr(p.bgre().__n08e856c1ff1152025f76e4ce());
                }
                else
                {
                    return dawl();
                }

            case "text_actualtext_1":
                // Only the first argument is used, and the call falls through to the base after
                // setting it.
                p.bgrf((int?)args[0].__nfff3904176ad142ae867bfdb());
                break;

            case "text_callback_2":
                return dawp(p.bgrg());

            case "text_removed_1":
                p.bgrh(args[0].ToString());
                break;

            case "text_removed_2":
                return dawp(p.bgri());

            case "text_after_1":
                p.bgrj(args[0].ToString());
                break;

            case "text_after_2":
                if (p.bgre().HasValue)
                {
                    // Invariant culture keeps the number text the same on every locale.
                    return dawp(p.bgre().__n08e856c1ff1152025f76e4ce().ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    return dawl();
                }

            case "__getter":
                // Parsing uses invariant culture with NumberStyles.Any and throws on text that is
                // not a number.
                p.bgrf(int.Parse(args[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture));
                break;

            default:
                // Names not listed above raise an error instead of reaching the base.
                throw new OperationException("Unknown method name.");
        }

        return base.CallFunction(method, target, args);
    }
}
