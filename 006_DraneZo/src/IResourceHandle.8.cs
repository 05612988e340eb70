/*
 * Disposable ngp subtype with a settable hxs transform and an rp clip.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropLevel(InteropLevelKind.Full)]
internal interface IResourceHandle: ngp, System.IDisposable
{
	hxs GetTransform();
		void SetTransform(hxs value);
	rp GetClip();
		void SetClip(rp value);
}
