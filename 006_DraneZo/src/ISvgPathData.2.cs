/*
 * Script-visible SVGAnimatedPathData that exposes the base and animated path segment lists as bjs
 * properties.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Element]
[BindingName("SVGAnimatedPathData")]
[ComPolicy(CompatibilityMode.Extended)]
internal interface ISvgPathData {
  [BindingName("pathSegList")]
  bjs PathSegList { get; }
  [BindingName("animatedPathSegList")]
  bjs AnimatedPathSegList { get; }
}
