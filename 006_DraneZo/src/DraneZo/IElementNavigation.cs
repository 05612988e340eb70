/*
 * Read-only navigation properties whose qua attributes give them the DOM names firstElementChild,
 * lastElementChild, previousElementSibling, nextElementSibling and childElementCount; only the
 * first two also carry gwq.
 */
#nullable disable
namespace DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
[osf]
[exh]
internal interface IElementNavigation
{
  [qua("firstElementChild")]
  [gwq]
  grl FirstElementChild2 { get; }

  [qua("lastElementChild")]
  [gwq]
  grl LastElementChild2 { get; }

  [qua("previousElementSibling")]
  grl PreviousElementSibling { get; }

  [qua("nextElementSibling")]
  grl NextElementSibling { get; }

  [qua("childElementCount")]
  int ChildElementCount2 { get; }
}
