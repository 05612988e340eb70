/*
 * Formatter subclass that must give its element name.
 */
#pragma warning disable 1591

internal abstract class NamedElement : Formatter
{
    internal abstract string GetElementName();
}
