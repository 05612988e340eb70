/*
 * COM-visible contract with four paint-state slots, stroke and fill PaintSource plus a clip path
 * and a mask, each readable and replaceable.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Version3)]
internal interface IPaintState
{
	PaintSource GetStrokePaint();

	void SetStrokePaint(PaintSource paint);

	PaintSource GetFillPaint();

	void SetFillPaint(PaintSource paint);

	ClipPath GetClipPath();

	void SetClipPath(ClipPath clip);

	ClipPath GetMask();

	void SetMask(ClipPath mask);
}
