using System;

internal sealed class ColorTransform2 : ColorFilterBase {
	public override ColorValue6 Transform(ColorValue6 color) {
		// Adds 255 times the fraction, rounded. For 0.5 the sum grows by 128, since 127.5 rounds
		// to even.
		int shifted = color.gpej() + (int)Math.Round(255d * ftzl().fhmc());
		return new ColorValue6(shifted, color);
	}

	protected override ColorFilterBase CreateNew() {
		return new ColorTransform2();
	}
}
