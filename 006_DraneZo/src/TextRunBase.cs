/*
 * Abstract dzt subclass whose derived types must supply GetText.
 */
using System.Resources;

internal abstract class TextRunBase : dzt
{
    internal abstract string GetText();
}
