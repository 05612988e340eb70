/*
 * Sets Extent, Start and Length from the metrics' Top, Right and Bottom, fills missing ones from
 * the image size at metrics.Left(), and adds one child node that GetParentNode returns and Write
 * delegates to.
 */
using System.Drawing;

internal sealed class ScaledImageLayout : KeywordOperator {
	internal ScaledImageLayout(LayoutMetrics5 metrics, ImageBase image) {
		Extent = metrics.Top();
		Start = metrics.Right();
		Length = metrics.Bottom();
		double scale = 65781.76;
		bool allZero;
		bool noTop;
		bool noSides;
		Size size = image.GetSizeAt(metrics.Left());
		allZero = metrics.Top() == 0 && metrics.Right() == 0 && metrics.Bottom() == 0;
		if (allZero) {
			Extent = (int) ((double) size.Width * scale * 72d / (double) image.GetHorizontalResolution());
			Start = (int) ((double) size.Height * scale * 72d / (double) image.GetVerticalResolution());
		} else {
			noTop = metrics.Top() == 0;
			if (noTop) {
				// With only Top missing, Extent keeps the image's aspect ratio: Right 100 plus
				// Bottom 50 with a 200 by 100 image gives 300, and long arithmetic keeps the
				// product from overflowing int.
				Extent = (int) (((long) metrics.Right() + metrics.Bottom()) * size.Width / size.Height);
			} else {
				noSides = metrics.Right() == 0 && metrics.Bottom() == 0;
				if (noSides) {
					Start = metrics.Top() * size.Height / size.Width;
				}
			}
		}

		GetChildren().Add(new SumExpressionNode(this, image, metrics.Left()));
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override ResourceBase2 GetParentNode() {
		ResourceBase2 node = GetChildren()[0];
		return node;
	}

	internal override void Write(OutputWriter writer) {
		GetChildren()[0].Write(writer);
	}
}
