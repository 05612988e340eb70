/*
 * Single-method provider that hands out an ICursor.
 */
using DraneZo.Text;
using DraneZo.Operators;
internal interface IDataProvider
{
ICursor GetCursor();
}
