/*
 * Delegate that tests a Forms Field and returns true or false.
 */
using DraneZo.Forms;


internal delegate bool FieldPredicate(Field p0);
