/*
 * Derives line settings for an Aspose.Slides shape from a border declaration found through the
 * resolver. LoadFromShape fills the fields through private setters and returns the same instance
 * for chaining. If no border is found, hasLine stays false and the other fields keep their
 * defaults.
 */
using System;
using System.Drawing;
using System.Linq;

internal sealed class LineFormat {
	private readonly Resolver resolver;
	private Aspose.Slides.FillType fillType;
	private Color lineColor;
	private double lineWidth;
	private Aspose.Slides.LineDashStyle dashStyle;
	private bool hasLine;
	internal LineFormat(Resolver resolver) {
		this.resolver = resolver;
	}
	internal Aspose.Slides.FillType GetFillType() {
		return fillType;
	}
	private void SetFillType(Aspose.Slides.FillType value) {
		fillType = value;
	}
	internal Color GetLineColor() {
		return lineColor;
	}
	private void SetLineColor(Color value) {
		lineColor = value;
	}
	internal double GetLineWidth() {
		return lineWidth;
	}
	private void SetLineWidth(double value) {
		lineWidth = value;
	}
	internal Aspose.Slides.LineDashStyle GetDashStyle() {
		return dashStyle;
	}
	private void SetDashStyle(Aspose.Slides.LineDashStyle value) {
		dashStyle = value;
	}
	internal bool HasLine() {
		return hasLine;
	}
	private void SetHasLine(bool value) {
		hasLine = value;
	}
	/// <summary>
	/// Only the left side's style is compared. Dashed maps to Dash, dotted to Dot, and solid or any
	/// other style to Solid.
	/// </summary>
	private static Aspose.Slides.LineDashStyle ToDashStyle(BorderStyle style) {
		if (style.GetLeft().Equals(BorderLeftStyle.FromStyleKind(BorderStyle2.Dashed))) {
			return Aspose.Slides.LineDashStyle.Dash;
		}
		if (style.GetLeft().Equals(BorderLeftStyle.FromStyleKind(BorderStyle2.Solid))) {
			return Aspose.Slides.LineDashStyle.Solid;
		}
		if (!style.GetLeft().Equals(BorderLeftStyle.FromStyleKind(BorderStyle2.Dotted))) {
			return Aspose.Slides.LineDashStyle.Solid;
		}
		return Aspose.Slides.LineDashStyle.Dot;
	}
	internal LineFormat LoadFromShape() {
		BorderValue border = null;
		// Walks the items from last to first and overwrites border on each match, so the
		// collection with the lowest index that holds the key supplies the value. For example,
		// with matches at indexes 3 and 1, index 1 wins.
		for (int i = resolver.GetItemCount()-1; i>=0; i--) {
			DeclarationCollection declarations = resolver.GetItems()[i];
			if (declarations.Contains(StringResolver.bsm(-1069137736)))
			border = declarations.GetDeclaration<BorderValue>();
		}
		if (border==(BorderValue)null) {
			return this;
		}
		SetHasLine(true);
		// A found border always yields a visible line with a solid fill.
		SetFillType(Aspose.Slides.FillType.Solid);
		SetLineColor(border.GetWidths().ite().huc().iod());
		SetLineWidth(border.GetColors().ixj().idk().FloatValue);
		SetDashStyle(ToDashStyle(border.GetStyles()));
		return this;
	}
}
