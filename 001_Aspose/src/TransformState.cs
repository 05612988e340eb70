/*
 * Graphics state snapshot: transform Matrix, integer offset, clip Region, smoothing mode and text
 * rendering hint. Clone and CopyFrom copy the Matrix and Region, so saved and live states do not
 * share these mutable GDI+ objects. Getters and setters hand out and store references directly.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal sealed class TransformState {
	private Matrix transform;

	private Point offset;

	private Region clip;

	private SmoothingMode smoothingMode;

	private TextRenderingHint textHint;

	internal TransformState() {
		transform = new Matrix();
		offset = new Point(0, 0);
		// A parameterless Region is infinite, so a fresh state clips nothing.
		clip = new Region();
		smoothingMode = SmoothingMode.None;
		textHint = TextRenderingHint.SystemDefault;
	}

	internal TransformState Clone() {
		TransformState copy = new TransformState();
		copy.transform = transform.Clone();
		copy.offset = new Point(offset.X, offset.Y);
		if (clip != null) {
			copy.clip = clip.Clone();
		}
		copy.smoothingMode = smoothingMode;
		copy.textHint = textHint;
		return copy;
	}

	internal void CopyFrom(TransformState source) {
		transform = source.transform.Clone();
		offset = new Point(source.offset.X, source.offset.Y);
		// If source.clip is null, the current clip is kept rather than cleared.
		if (source.clip != null) {
			clip = source.clip.Clone();
		}
		smoothingMode = source.smoothingMode;
		textHint = source.textHint;
	}

	internal Matrix GetTransform() {
		return transform;
	}

	internal void SetTransform(Matrix value) {
		// Stores the caller's Matrix itself, so later changes to it affect this state.
		transform = value;
	}

	public Point GetOffset() {
		return offset;
	}

	public void SetOffset(Point value) {
		offset = value;
	}

	public Region GetClip() {
		return clip;
	}

	public void SetClip(Region value) {
		// Null resets the clip to an infinite Region.
		if (value == null) {
			clip = new Region();
		} else {
			clip = value;
		}
	}

	internal SmoothingMode GetSmoothing() {
		return smoothingMode;
	}

	internal void SetSmoothing(SmoothingMode value) {
		smoothingMode = value;
	}

	internal TextRenderingHint GetTextHint() {
		return textHint;
	}

	internal void SetTextHint(TextRenderingHint value) {
		textHint = value;
	}
}
