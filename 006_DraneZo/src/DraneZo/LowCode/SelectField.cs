/*
 * Declares a predicate that decides for each form field whether it is selected.
 */
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public delegate bool SelectField(Field field);
}
