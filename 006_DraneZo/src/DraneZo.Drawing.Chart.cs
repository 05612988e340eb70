using System.Drawing;

internal sealed class LabelPositioner {
	public static void AdjustLabelStart(IPageSettings obj) {
		IGraphicsContext graphics = obj.Frame();
		float x = 0f;
		float y = 0f;
		// Offset is Spacing times Scale in the rotation's direction, e.g. rotation 90 with spacing
		// 5 and scale 2 moves x by 10. Any other rotation leaves the point at 0,0.
		switch (graphics.Rotation()) {
		case 0:
			x = obj.Origin().X;
			y = obj.Origin().Y + obj.Spacing() * obj.Scale();
			break;
		case 90:
			x = obj.Origin().X + obj.Spacing() * obj.Scale();
			y = obj.Origin().Y;
			break;
		case 270:
			x = obj.Origin().X - obj.Spacing() * obj.Scale();
			y = obj.Origin().Y;
			break;
		case 180:
			x = obj.Origin().X;
			y = obj.Origin().Y - obj.Spacing() * obj.Scale();
			break;
		}
		// Gap 3 with stacked options overrides the rotation result and places the label Rows below
		// the origin.
		if (obj.Gap() == 3 && graphics.Options().IsStacked()) {
			x = obj.Origin().X;
			y = obj.Origin().Y + obj.Rows();
		}
		graphics.SetPosition(new PointF(x, y));
	}

	public static void AdjustLabelAxis(IPageSettings obj, int posAlign) {
		IGraphicsContext graphics = obj.Frame();
		float x = graphics.Left();
		// Alignments 1 and 3 start from Location; every other value starts from Left.
		if (posAlign == 1 || posAlign == 3) {
			x = graphics.Location().X;
		}
		float y = graphics.Location().Y;
		if (obj.Gap() == 3 && graphics.Options().IsStacked()) {
			x = graphics.Location().X;
			y = graphics.End().Y + 50f;
		}
		obj.SetOrigin(new PointF(x, y));
	}

	public static void AdjustLabelEnd(IPageSettings obj) {
		float x = obj.Origin().X;
		float y = obj.Origin().Y;
		// Every branch adds zero, so the origin is written back unchanged.
		switch (obj.Frame().Rotation()) {
		case 90:
			y += 0f;
			break;
		case 180:
			y += 0f;
			break;
		case 270:
			y += 0f;
			break;
		}
		obj.SetOrigin(new PointF(x, y));
	}
}
