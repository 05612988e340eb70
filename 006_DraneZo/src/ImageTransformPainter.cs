/*
 * Draws embedded image data into the session's context within the stored bounds, applying the
 * stored matrix beforehand only when it is not the identity, with the context state saved before
 * and restored after.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

internal sealed class ImageTransformPainter
{
	private byte[] imageData;

	private RectangleF bounds;

	private Matrix transform;

	public ImageTransformPainter(byte[] imageData, RectangleF bounds, Matrix transform)
	{
		this.imageData = imageData;
		this.bounds = bounds;
		this.transform = transform;
	}

	public void Draw(IChannelSession session, CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		// The restore below repeats this test, so each save gets a matching restore.
		if (!transform.IsIdentity)
		{
			session.GetContext().SaveState();
			session.GetContext().GetTransform().Apply(new MatrixCommand(transform));
		}
		session.GetContext().DrawImage(imageData, PageHandle.Embedded, RectangleConverter.ToRectangle(bounds));
		if (!transform.IsIdentity)
		{
			session.GetContext().RestoreState();
		}
	}
}
