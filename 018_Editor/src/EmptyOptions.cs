/*
 * Has no fields, and constructing it does nothing beyond creating the object.
 */
using GalnoRas.Editor;

internal sealed class EmptyOptions
{
    public EmptyOptions()
    {
    }
}
