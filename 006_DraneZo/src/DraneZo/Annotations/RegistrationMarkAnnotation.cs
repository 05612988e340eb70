/*
 * Builds a printer-mark annotation that draws a registration target in the page margin on one side
 * of the trim box. The rectangle comes from CalculateRectangle, both at construction and whenever
 * RefreshPlacement finds the annotation outside the page box. GetCrossCenter then places the
 * target inside that rectangle, and BuildAppearanceOperators draws it there. Setting Position
 * always runs RefreshPlacement, so a change of side reaches the rectangle.
 */
using DraneZo.Drawing;
using DraneZo.Operators;
using System;
using System.Collections.Generic;

namespace DraneZo.Annotations;

public sealed class RegistrationMarkAnnotation : PrinterMarkAnnotation
{
	private PrinterMarkSidePosition sidePosition;

	public PrinterMarkSidePosition Position
	{
		get
		{
			return sidePosition;
		}
		set
		{
			// The field is set before RefreshPlacement because MoveOutsideOfPageBox reads Position
			// when it recomputes the rectangle.
			sidePosition = value;
			RefreshPlacement();
		}
	}

	public override AnnotationType AnnotationType => DraneZo.Annotations.AnnotationType.RegistrationMark;

	public RegistrationMarkAnnotation(Page page, PrinterMarkSidePosition position)
		: base(page, CalculateRectangle(page.TrimBox, page.MediaBox, position))
	{
		INamedValue subtype = PdfObjectFactory.CreateName("RegistrationMark");
		if (heam().ContainsKey("Subtype"))
		{
			heam().AddChild("Subtype", (IStreamObject)subtype);
		}
		else
		{
			heam().SetChild("Subtype", (IStreamObject)subtype);
		}
		// Assigning through the property rather than the field runs RefreshPlacement once the
		// Subtype entry is written.
		Position = position;
	}

	/// <summary>
	/// The mark is 32 units along the trim edge and is centred on that edge. Its depth is at most
	/// 32, clipped to the margin between the trim box and the media box. Example for Top with trim
	/// LLX 0, width 600, URY 800 and media URY 820: height is min(32, 20) = 20, and the result
	/// spans (284, 800) to (316, 820).
	/// </summary>
	private static Rectangle CalculateRectangle(Rectangle pageTrimBox, Rectangle pageMediaBox, PrinterMarkSidePosition position)
	{
		double width;
		double height;
		Point origin;
		switch (position)
		{
		case PrinterMarkSidePosition.Top:
			width = 32.0;
			height = Math.Min(32.0, pageMediaBox.URY - pageTrimBox.URY);
			origin = new Point(pageTrimBox.LLX + pageTrimBox.Width / 2.0 - width / 2.0, pageTrimBox.URY);
			break;
		case PrinterMarkSidePosition.Bottom:
			width = 32.0;
			height = Math.Min(32.0, pageTrimBox.LLY - pageMediaBox.LLY);
			origin = new Point(pageTrimBox.LLX + pageTrimBox.Width / 2.0 - width / 2.0, pageTrimBox.LLY - height);
			break;
		case PrinterMarkSidePosition.Left:
			width = Math.Min(32.0, pageTrimBox.LLX - pageMediaBox.LLX);
			height = 32.0;
			origin = new Point(pageTrimBox.LLX - width, pageTrimBox.LLY + pageTrimBox.Height / 2.0 - height / 2.0);
			break;
		case PrinterMarkSidePosition.Right:
			width = Math.Min(32.0, pageMediaBox.URX - pageTrimBox.URX);
			height = 32.0;
			origin = new Point(pageTrimBox.URX, pageTrimBox.LLY + pageTrimBox.Height / 2.0 - height / 2.0);
			break;
		default:
			throw new ArgumentOutOfRangeException("position");
		}
		// The rectangle is built from its lower-left corner plus the width and height.
		return new Rectangle(origin.X, origin.Y, origin.X + width, origin.Y + height, true);
	}

	public override void Accept(AnnotationSelector visitor)
	{
		visitor.Visit(this);
	}

	internal override void RefreshPlacement()
	{
		MoveOutsideOfPageBox();
		base.RefreshPlacement();
	}

	internal override List<Operator> BuildAppearanceOperators(Annotation.AnnotationContext context, Annotation annotation)
	{
		List<Operator> operators = new List<Operator>();
		operators.Add(new GSave());
		// All four inks are at full value, so the mark prints on every separation.
		operators.Add(new SetCMYKColor(1.0, 1.0, 1.0, 1.0));
		operators.Add(new SetCMYKColorStroke(1.0, 1.0, 1.0, 1.0));
		operators.Add(new SetLineWidth(0.25));
		// The centre is in the annotation's own coordinates, not page coordinates.
		Point center = GetCrossCenter();
		operators.Add(new MoveTo(center.X - 6.0, center.Y));
		operators.Add(new LineTo(center.X + 6.0, center.Y));
		operators.Add(new MoveTo(center.X, center.Y - 6.0));
		operators.Add(new LineTo(center.X, center.Y + 6.0));
		operators.Add(new ClosePathStroke());
		// A ring of radius 5 is stroked, then the same circle shrunk to radius 3 is filled as a
		// solid disc at the centre.
		Circle circle = new Circle((float)center.X, (float)center.Y, 5f);
		circle.__ne31d52dfc70eb4f98b58c90d(operators);
		operators.Add(new ClosePathStroke());
		circle.Radius = 3.0;
		circle.__ne31d52dfc70eb4f98b58c90d(operators);
		operators.Add(new ClosePath());
		operators.Add(new Fill());
		operators.Add(new GRestore());
		// A second cross, half as long and stroked with zero ink, is drawn over the filled disc so
		// it shows through it.
		operators.Add(new GSave());
		operators.Add(new SetCMYKColorStroke(0.0, 0.0, 0.0, 0.0));
		operators.Add(new SetLineWidth(0.25));
		operators.Add(new MoveTo(center.X - 3.0, center.Y));
		operators.Add(new LineTo(center.X + 3.0, center.Y));
		operators.Add(new MoveTo(center.X, center.Y - 3.0));
		operators.Add(new LineTo(center.X, center.Y + 3.0));
		operators.Add(new ClosePathStroke());
		operators.Add(new GRestore());
		return operators;
	}

	/// <summary>
	/// The centre stays 16 units from the side of the rectangle that touches the trim box, so the
	/// target sits next to the trim even when a narrow margin makes the rectangle less than 32
	/// deep. For Bottom with height 20, y is 20 - 16 = 4.
	/// </summary>
	private Point GetCrossCenter()
	{
		switch (Position)
		{
		case PrinterMarkSidePosition.Top:
		case PrinterMarkSidePosition.Right:
			return new Point(16.0, 16.0);
		case PrinterMarkSidePosition.Bottom:
			return new Point(16.0, Rect.Height - 16.0);
		case PrinterMarkSidePosition.Left:
			return new Point(Rect.Width - 16.0, 16.0);
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	protected override void MoveOutsideOfPageBox()
	{
		// The rectangle is recomputed from the page boxes only when IsOutsideOfPageBox reports
		// true; otherwise the current Rect is kept.
		if (IsOutsideOfPageBox())
		{
			Rect = CalculateRectangle(heau().TrimBox, heau().MediaBox, Position);
		}
	}
}
