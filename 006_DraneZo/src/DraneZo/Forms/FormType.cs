/*
 * Lists three form kinds, standard, static and dynamic, numbered 0 to 2.
 */
namespace DraneZo.Forms
{
    public enum FormType
    {
        Standard,
        Static,
        Dynamic
    }
}
