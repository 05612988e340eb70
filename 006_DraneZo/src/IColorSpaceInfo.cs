/*
 * Exposes a brush scope, a font family target, an index and a behavior.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IColorSpaceInfo
{
Brush2 GetScope();
FontFamily2 GetTarget();
int GetIndex();
Behavior GetBehavior();
}
