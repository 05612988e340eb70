/*
 * Maps a ContentItem to a FontFace through two calls, Resolve and ResolveFallback, which take the
 * same argument and return the same type.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Permissions;

#nullable disable
internal interface IResolver2
{
  FontFace Resolve(ContentItem p0);

  FontFace ResolveFallback(ContentItem p0);
}
