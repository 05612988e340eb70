/*
 * Labeled int token built with 2, "vfd" and 1073742031.
 */
using Aspose.Diagram;

sealed class TextSection : LabeledIntToken
{
    public TextSection() : base(2, "vfd", 1073742031)
    {
    }
}
