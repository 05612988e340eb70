/*
 * Places an image on a page and pads its size with four inset values from
 * __neb6e9faa8f208b3a47e5454d(). For example, a 100×50 image with bscu 2, bscv 3, bsct 4 and bscw
 * 1 measures 105×55.
 */
using System.Drawing;

namespace DraneZo;

internal sealed partial class ImagePageElement : rri
{
	private twk layout;

	public ImagePageElement(Image img, ggf context)
	{
		eite = img;
		__n97d0037c75064f1b7adb79cc(context);
	}

	public override global::System.Drawing.SizeF __n71d14a1f5ebefe13f6d3c60d()
	{
		Size size = eite.Size;
		float width = (float)size.Width + __neb6e9faa8f208b3a47e5454d().bscu + __neb6e9faa8f208b3a47e5454d().bscv;
		size = eite.Size;
		return new global::System.Drawing.SizeF(width, (float)size.Height + __neb6e9faa8f208b3a47e5454d().bsct + __neb6e9faa8f208b3a47e5454d().bscw);
	}

	public override mpo[] GetDrawables()
	{
		return new mpo[1] { GetLayout() };
	}

	public twk GetLayout()
	{
		PointF pointF = default(PointF);
		// The layout is built on the first call and then reused. The origin and insets read at
		// that moment therefore fix the drawable's position.
		if (layout == null)
		{
			pointF = __n6b0ad96586f7cc6f746037e4();
			float x = pointF.X + __neb6e9faa8f208b3a47e5454d().bscu;
			pointF = __n6b0ad96586f7cc6f746037e4();
			layout = new twk(new PointF(x, pointF.Y + __neb6e9faa8f208b3a47e5454d().bsct), eite.Size, eite);
		}
		return layout;
	}
}
