/*
 * Attribute class with no members, itself marked with Tag.
 */
using Aspose.Diagram;

[Tag]
internal sealed class TagAttribute : System.Attribute
{
}
