/*
 * A point shape that holds x, y and an optional thickness. CreateStyle builds a shading style from
 * these values plus the current position and style.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Drawing;

internal sealed class PointGeometry : SpacingBase {
	public PointGeometry(float x, float y) : base(FillKind2.Point) {
		_horizontal = x;
		_vertical = y;
	}
	public PointGeometry(float x, float y, float thickness) : base(FillKind2.Point) {
		_horizontal = x;
		_vertical = y;
		// Without this argument, Thickness keeps whatever value the base class gives it.
		Thickness = thickness;
	}
	public override ColorValue8 CreateStyle() {
		ColorValue8 style = new ColorValue8();
		style.SetKind(PixelFormat3.Shading);
		ToleranceSettings shade = new ToleranceSettings(_horizontal, _vertical, Thickness);
		shade.SetPositionX(Position.X);
		shade.SetPositionY(Position.Y);
		shade.SetOrigin(Style);
		style.SetShade(shade);
		return style;
	}
}
