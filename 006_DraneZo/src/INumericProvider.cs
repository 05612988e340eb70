/*
 * Produces a double per NextValue call.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Drawing.Text;
using System.Resources;
using DraneZo.Text;
internal interface INumericProvider
{
double NextValue();
}
