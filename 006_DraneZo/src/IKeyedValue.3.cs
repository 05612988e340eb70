/*
 * Declares a name and value string pair with a csx kind.
 */
using DraneZo;

internal interface IKeyedValue
{
    string GetName();
    string GetValue();
    csx GetKind();
}
