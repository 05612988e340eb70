/*
 * Holds a view's origin, integer level and separate X and Y zoom factors, starting at (0,0), level
 * 0 and zoom 1. The setters store values without validation.
 */
using System.Drawing;

internal sealed class ViewState {
	private PointF origin;
	private int level;
	private float zoomX;
	private float zoomY;

	public ViewState() {
		origin = new PointF(0f, 0f);
		level = 0;
		zoomX = 1f;
		zoomY = 1f;
	}

	public PointF GetOrigin() {
		return origin;
	}

	public void SetOrigin(PointF value) {
		origin = value;
	}

	public int GetLevel() {
		return level;
	}

	public void SetLevel(int value) {
		level = value;
	}

	public float GetZoomX() {
		return zoomX;
	}

	public void SetZoomX(float value) {
		zoomX = value;
	}

	public float GetZoomY() {
		return zoomY;
	}

	public void SetZoomY(float value) {
		zoomY = value;
	}

	/// <summary>
	/// Returns a separate ViewState typed as object, so callers must cast it back; later setter
	/// calls on either instance do not affect the other.
	/// </summary>
	public object Duplicate() {
		var copy = new ViewState();
		copy.origin = new PointF(origin.X, origin.Y);
		copy.level = level;
		copy.zoomX = zoomX;
		copy.zoomY = zoomY;
		return copy;
	}
}
