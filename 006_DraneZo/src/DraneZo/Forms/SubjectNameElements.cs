/*
 * Lists seven subject name elements by short code, numbered 0 to 6 in declared order.
 */
namespace DraneZo.Forms
{
    public enum SubjectNameElements
    {
        CN,
        O,
        L,
        OU,
        S,
        C,
        E
    }
}
