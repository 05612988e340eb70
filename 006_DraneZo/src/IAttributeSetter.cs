/*
 * Sets or adds a length property, given as a name and a string value, on an SVG element.
 */
#pragma warning disable 1591

internal interface IAttributeSetter
{
    void SetLengthProperty(string name, string value, ISvgElement element);

    void AddLengthProperty(string name, string value, ISvgElement element);
}
