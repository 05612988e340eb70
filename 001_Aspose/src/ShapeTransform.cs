/*
 * Holds a drawing Matrix and a RenderRequest behind plain get/set pairs; both stay null until set
 * and are returned as stored.
 */
using System.Drawing.Drawing2D;

internal sealed class ShapeTransform
{
    private Matrix transform;

    private RenderRequest brush;
    public ShapeTransform()
    {
        
    }

      public Matrix GetTransform() {
		return transform;
	}

	public void SetTransform(Matrix c) {
		this.transform = c;
	}

	public RenderRequest GetBrush() {
		return brush;
	}

	public void SetBrush(RenderRequest c) {
		this.brush = c;
	}
}
