/*
 * COM-visible contract with a settable ObjectFactory5 position and an ItemCollection4 driver.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IPlaybackSource
{
ObjectFactory5 GetPosition();
void SetPosition(ObjectFactory5 position);
ItemCollection4 GetDriver();
}
