/*
 * Builder contract whose three generic Include methods each return the builder, so calls can be
 * chained.
 */
#nullable disable
namespace DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
internal interface IBuilder
{
  IBuilder IncludeMgz<T>() where T : mgz, new();

  IBuilder IncludeAzy<T>() where T : azy, new();

  IBuilder IncludeAas<T>() where T : aas, new();
}
