/*
 * Turns an int into a string, with a second overload that takes an extra bool. The interface does
 * not define how the two overloads relate to each other.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Permissions;

#nullable disable
internal interface IValueFormatter
{
  string FormatValue(int p0);

  string FormatValue(int p0, bool p1);
}
