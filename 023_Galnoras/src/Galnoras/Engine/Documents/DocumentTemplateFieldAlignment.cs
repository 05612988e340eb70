/*
 * Template field text alignment, from Left 0 to FullJustify 4.
 */
namespace Galnoras.Engine.Documents
{
    public enum DocumentTemplateFieldAlignment
    {
        Left = 0,

        Center,

        Right,

        Justify,

        FullJustify
    }
}
