/*
 * Turns a presentation shape into CSS for an HTML element. ConvertShape checks its input and tags
 * the element, then calls ConvertShapeCore for declarations that are shared through an attribute
 * selector. In slide context it also writes per-element declarations under a generated id, keeping
 * only those that differ from the shared ones. CreateDeclarations is the common source of
 * position, size, fill, line and rotation declarations. ConvertGeometryShape works on its own: it
 * maps a shape type to corner radii, a clip-path polygon or an SVG background through
 * GetCornerRadius, AddClipPath and AddSvgBackground. Both converters read from and append to the
 * stylesheet or option list passed in.
 */
using System;
using System.IO;

internal static class ShapeConverter
{
	/// <summary>
	/// Arguments are checked in the order shape, element, stylesheet, and the first null throws
	/// ArgumentNullException. The result is the declaration set written under this element's id in
	/// Slide context; in any other context it is the shared set from ConvertShapeCore.
	/// </summary>
	internal static DeclarationCollection ConvertShape(Aspose.Slides.IShape shape, Element3 element, CssStylesheet stylesheet, PresentationContext context, bool addLayerClass)
	{
		if (!(shape is null))
		{
			if (!(element is null))
			{
				if (!(stylesheet is null))
				{
					if (addLayerClass)
					{
						element.GetAttributes().GetClassList().Add(SlideLayoutBuilder.GetLayerName(context));
					}

					// Only text-holding shapes whose context value is below 2 get the
					// DisplayValue.Start block.
					if (shape.IsTextHolder && (int)context < 2)
					{
						element.GetAttributes().Set(new DeclarationBlock(DisplayValue.Start));
					}

					// This must run before the slide-only steps. It sets the attribute that the
					// shared selector matches, and its result is the baseline for the comparison
					// below.
					DeclarationCollection inherited = ConvertShapeCore(shape, element, stylesheet, context);
					if (context != PresentationContext.Slide)
					{
						return inherited;
					}

					string id = NameGenerator.GetFor(element);
					element.GetAttributes().GetClassList().Add(id);
					DeclarationCollection own = CreateDeclarations(shape, element);
					// A non-placeholder shape in Slide context gets an empty collection from
					// ConvertShapeCore, so all of its own declarations go under the id.
					if (inherited is null || inherited.IsEmpty())
					{
						stylesheet.Add(new StyleBlock(new IdSelector(id), own));
						return own;
					}

					// Otherwise only the entries ExcludeUnchanged keeps from own, measured against
					// inherited, go under the id, so values the shared rule already supplies are
					// not written twice.
					DeclarationCollection changed = StyleEntries.ExcludeUnchanged(inherited, own);
					stylesheet.Add(new StyleBlock(new IdSelector(id), changed));
					return changed;
				}

				throw new ArgumentNullException(StringResolver.Resolve(-1069184327), StringResolver.Resolve(-1069181854));
			}

			throw new ArgumentNullException(StringResolver.Resolve(-1069184340), StringResolver.Resolve(-1069181779));
		}

		throw new ArgumentNullException(StringResolver.Resolve(-1069184361), StringResolver.Resolve(-1069181084));
	}
	/// <summary>
	/// Tags the node with an attribute derived from the shape and returns the declarations behind a
	/// selector for that attribute. The rule is created the first time and reused for later shapes
	/// with the same key and value.
	/// </summary>
	private static DeclarationCollection ConvertShapeCore(Aspose.Slides.IShape shape, HtmlNode node, CssStylesheet stylesheet, PresentationContext context)
	{
		// Double quotes in the shape name become single quotes before the name is used in
		// attribute values and selector text.
		string name = shape.Name.Replace('"', '\'');
		CssProperty property;
		// Placeholders are keyed by orientation, size, type and index, so shapes that fill the
		// same placeholder slot share one selector. The node also gets the shape's own name as a
		// tagged attribute.
		if (!(shape.Placeholder is null))
		{
			property = CssSpecialValue.CreateAlias(string.Format(StringResolver.Resolve(-1069184330), (sbyte)shape.Placeholder.Orientation, (sbyte)shape.Placeholder.Size, (sbyte)shape.Placeholder.Type, shape.Placeholder.Index));
			node.GetAttributes().Set(CssSpecialValue.CreateTagged(name));
		}
		else
		{
			// An unnamed shape falls back to a value built from NameGenerator's name for the node.
			property = string.IsNullOrEmpty(name) ? CssSpecialValue.CreateTagged(string.Format(StringResolver.Resolve(-1069184424), NameGenerator.GetFor(node))) : CssSpecialValue.CreateTagged(name);
			// In Slide context a non-placeholder shape gets only the attribute and an empty
			// result. ConvertShape then writes its full style under an id.
			if (context == PresentationContext.Slide)
			{
				node.GetAttributes().Set(property);
				return new DeclarationCollection();
			}
		}

		node.GetAttributes().Set(property);
		SelectorGroup selector = SelectorGroup.Convert(new LiteralValue(string.Format(StringResolver.Resolve(-1069179587), property.GetKey(), property.GetValueText())));
		// An existing rule for this selector wins. The first shape converted sets the shared
		// declarations, and later shapes with the same key get those contents back unchanged.
		if (stylesheet.GetDeclaration(selector, false) != null)
		{
			return stylesheet.GetDeclaration(selector, false).GetContents();
		}

		DeclarationCollection declarations = CreateDeclarations(shape, node);
		stylesheet.Add(new StyleBlock(selector, declarations));
		return declarations;
	}
	/// <summary>
	/// Builds a new collection on each call and uses the effective fill and line formats of the
	/// shape. X, Y, Height and Width go in as point lengths exactly as the shape reports them, and
	/// Rotation goes in as degrees.
	/// </summary>
	private static DeclarationCollection CreateDeclarations(Aspose.Slides.IShape shape, HtmlNode node)
	{
		DeclarationCollection declarations = new DeclarationCollection();
		declarations.Contains2(PositionKeyword.Absolute);
		FillConverter.ConvertFill(shape.FillFormat.GetEffective(), declarations, node);
		declarations.Contains2(ZIndex.FromNumber(shape.ZOrderPosition));
		declarations.Contains2(LeftOffset.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(shape.X, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT)));
		declarations.Contains2(SizeValue.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(shape.Y, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT)));
		declarations.Contains2(Height.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(shape.Height, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT)));
		declarations.Contains2(CssWidth.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(shape.Width, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT)));
		LineStyleConverter.ApplyLineFormat(shape.LineFormat.GetEffective(), declarations);
		declarations.Contains2(new TransformValue(new DefaultValueWrapper(Angle.FromFloat(shape.Rotation, Angle.Unit.Deg))));
		return declarations;
	}
	/// <summary>
	/// Chooses outline CSS from the ShapeType enum value plus one. Some values return with nothing
	/// added. Most reach AddClipPath, and so does any value not listed, because it falls out of the
	/// switch to the call at the end.
	/// </summary>
	internal static void ConvertGeometryShape(Aspose.Slides.IGeometryShape shape, IOptionList options)
	{
		Aspose.Slides.ShapeType shapeType = shape.ShapeType;
		BorderSpacing radius;
		float cornerRadius;
		// Because of the shift by one, case 0 is the enum value -1.
		switch ((int)shapeType + 1)
		{
			case 0:
			case 6:
			case 162:
			case 163:
			case 164:
			case 165:
			case 166:
			case 167:
			case 168:
			case 169:
			case 170:
			case 171:
			case 172:
			case 173:
				return;
			// All four corners get the same GetCornerRadius length in points; no clip path is
			// added for this case.
			case 27:
			{
				cornerRadius = GetCornerRadius(shape);
				options.Contains2(BottomLeftRadiusValue.WithDefault(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				options.Contains2(BorderBottomRightRadiusValue.Create(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				options.Contains2(BorderTopRightRadius.FromRadius(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				options.Contains2(BorderTopLeftRadius.FromCssValue(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				return;
			}

			// This case and the next three each add a clip path first and then round only selected
			// corners with the computed radius.
			case 28:
			{
				AddClipPath(shape, options);
				cornerRadius = GetCornerRadius(shape);
				options.Contains2(BorderTopRightRadius.FromRadius(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				return;
			}

			case 29:
			{
				AddClipPath(shape, options);
				cornerRadius = GetCornerRadius(shape);
				options.Contains2(BorderTopRightRadius.FromRadius(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				options.Contains2(BorderTopLeftRadius.FromCssValue(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				return;
			}

			case 30:
			{
				AddClipPath(shape, options);
				cornerRadius = GetCornerRadius(shape);
				options.Contains2(BorderTopLeftRadius.FromCssValue(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				options.Contains2(BorderBottomRightRadiusValue.Create(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				return;
			}

			case 31:
			{
				AddClipPath(shape, options);
				cornerRadius = GetCornerRadius(shape);
				options.Contains2(BorderTopLeftRadius.FromCssValue(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(cornerRadius, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PT))));
				return;
			}

			// Each shape in this group is exported whole as SVG and becomes the element's
			// background instead of getting a clip path.
			case 35:
			case 37:
			case 41:
			case 42:
			case 43:
			case 44:
			case 49:
			case 50:
			case 51:
			case 52:
			case 54:
			case 64:
			case 65:
			case 66:
			case 69:
			case 70:
			case 71:
			case 72:
			case 74:
			case 75:
			case 77:
			case 78:
			case 79:
			case 80:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 89:
			case 90:
			case 91:
			case 92:
			case 93:
			case 94:
			case 95:
			case 96:
			case 106:
			case 107:
			case 108:
			case 109:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
			case 121:
			case 122:
			case 123:
			case 124:
			case 125:
			case 126:
			case 128:
			case 129:
			case 130:
			case 131:
			case 136:
			case 137:
			case 138:
			case 139:
			case 140:
			case 146:
			case 147:
			case 148:
			case 149:
			case 150:
			case 154:
			case 155:
			case 156:
			case 157:
			case 158:
			case 160:
			case 180:
			case 181:
			case 182:
			{
				AddSvgBackground(shape, options);
				return;
			}

			// Each corner of the ExtraStyle gets the same length of 50 in unit PR.
			case 36:
			case 144:
			{
				radius = BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(50, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PR));
				options.Contains2(new ExtraStyle(radius, radius, radius, radius));
				return;
			}

			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 24:
			case 25:
			case 26:
			case 32:
			case 33:
			case 34:
			case 38:
			case 39:
			case 40:
			case 45:
			case 46:
			case 47:
			case 48:
			case 53:
			case 55:
			case 56:
			case 57:
			case 58:
			case 59:
			case 60:
			case 61:
			case 62:
			case 63:
			case 67:
			case 68:
			case 73:
			case 76:
			case 81:
			case 82:
			case 97:
			case 98:
			case 99:
			case 100:
			case 101:
			case 102:
			case 103:
			case 104:
			case 105:
			case 127:
			case 132:
			case 133:
			case 134:
			case 135:
			case 141:
			case 142:
			case 143:
			case 145:
			case 151:
			case 152:
			case 153:
			{
				AddClipPath(shape, options);
				return;
			}

			// The flip decides which side is rounded. With FlipH true the two left corners get 50
			// PR; otherwise the two right corners do.
			case 159:
			{
				if (shape.RawFrame.FlipH == Aspose.Slides.NullableBool.True)
				{
					options.Contains2(BottomLeftRadiusValue.WithDefault(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(50, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PR))));
					options.Contains2(BorderTopLeftRadius.FromCssValue(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(50, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PR))));
					return;
				}

				options.Contains2(BorderBottomRightRadiusValue.Create(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(50, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PR))));
				options.Contains2(BorderTopRightRadius.FromRadius(BorderSpacing.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(50, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PR))));
				return;
			}

			// These values break out of the switch to the clip path below, like unlisted ones.
			case 161:
			case 174:
			case 175:
			case 176:
			case 177:
			case 178:
			case 179:
				break;
		}

		AddClipPath(shape, options);
	}
	/// <summary>
	/// Exports the shape as SVG into memory and adds it as a no-repeat, cover-sized background. An
	/// IAutoShape with a text frame has its text set to empty first, so the export is taken without
	/// that text. Nothing restores the text afterwards.
	/// </summary>
	private static void AddSvgBackground(Aspose.Slides.IShape shape, IOptionList options)
	{
		Aspose.Slides.IAutoShape autoShape = shape as Aspose.Slides.IAutoShape;
		if (!(autoShape is null) && !(autoShape.TextFrame is null))
		{
			autoShape.TextFrame.Text = string.Empty;
		}

		Stream stream = new MemoryStream();
		Aspose.Slides.Export.ISVGOptions svgOptions = new Aspose.Slides.Export.SVGOptions();
		shape.WriteAsSvg(stream, svgOptions);
		// Rewinds the stream so the SvgImage reads from the start, not from where WriteAsSvg
		// stopped.
		stream.Position = 0L;
		// The image name is the current time in file-time ticks, and both position arguments come
		// from the same resolved string.
		BackgroundStyle background = new BackgroundStyle(new BackgroundImageValue(new GalnoRas.Editor.HtmlCss.Resources.Images.Vector.SvgImage(DateTime.Now.ToFileTimeUtc().ToString(), stream)), BackgroundPosition.ParsePair(StringResolver.Resolve(-1069048349), StringResolver.Resolve(-1069048349)), BackgroundSize.Cover, BackgroundRepeat.NoRepeatBoth, BackgroundColorValue.Specified);
		options.Contains2(background);
	}
	/// <summary>
	/// Scales the first adjustment value by the shorter side of the shape. For example, width 200,
	/// height 100 and AngleValue 0.1 give 0.1 * 100 = 10. With no adjustments, or a value whose
	/// magnitude is below 1e-5, the result is 0.
	/// </summary>
	private static float GetCornerRadius(Aspose.Slides.IGeometryShape shape)
	{
		if (shape.Adjustments.Count == 0)
		{
			return 0f;
		}

		Aspose.Slides.IAdjustValue adjustment = shape.Adjustments[0];
		if (Math.Abs(adjustment.AngleValue) < 1E-05)
		{
			return 0f;
		}

		// When width equals height, height is used, which gives the same result.
		if (!(shape.Width < shape.Height))
		{
			return adjustment.AngleValue * shape.Height;
		}

		return adjustment.AngleValue * shape.Width;
	}
	/// <summary>
	/// Turns the path points of the first shape element into a polygon whose coordinates are
	/// percentages of the shape's box, then passes it to options as a clip path. A path with no
	/// points adds nothing.
	/// </summary>
	private static void AddClipPath(Aspose.Slides.IGeometryShape shape, IOptionList options)
	{
		Polygon polygon;
		Aspose.Slides.ShapeElement element = (Aspose.Slides.ShapeElement)shape.CreateShapeElements()[0];
		if (element.GraphicsPath.PointCount == 0)
		{
			return;
		}

		float width = shape.Width;
		float height = shape.Height;
		float left = shape.Frame.X;
		float top = shape.Frame.Y;
		// The polygon starts with a Point.Zero entry that is removed below once path points follow
		// it.
		polygon = new Polygon(Point.Zero);
		foreach (System.Drawing.PointF point in element.GraphicsPath.PathPoints)
		{
			double x;
			double y;
			// Example: a frame at X 100, Y 50 with size 200 by 60 maps the point (150, 80) to x =
			// 50 / 200 * 100 = 25 and y = 30 / 60 * 100 = 50, both rounded to four decimals.
			x = Math.Round((double)((point.X - left) / width * 100), 4);
			y = Math.Round((double)((point.Y - top) / height * 100), 4);
			polygon.GetPoints().Add(Point.Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(x, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PR), GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(y, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PR)));
		}

		// PointCount was checked above, so at least one path point follows the seed and the seed
		// is removed here.
		if (polygon.GetPoints().GetCount() > 1)
		{
			polygon.GetPoints().RemoveAt(0);
		}

		options.Contains2(ClipPath.FromShape(polygon));
	}
}
