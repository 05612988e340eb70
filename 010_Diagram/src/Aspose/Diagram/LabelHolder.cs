/*
 * Mutable holder for one label string, which stays null until assigned.
 */
namespace Aspose.Diagram
{
    internal sealed class LabelHolder
    {
        internal string Label;
    }
}
