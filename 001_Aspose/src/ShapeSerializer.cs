/// <summary>
/// Serializes a shape's drawing formatting (fill, outline, effects and 3-D settings) as XML
/// elements through an XmlStreamWriter, building element and attribute names from StringTable
/// entries. An instance holds the writer, the shape and a resolver. Its entry points WriteShape,
/// WriteShapeProperties and WriteShapeFill call the fill, line, effect and 3-D writers in a fixed
/// order onto that one writer. Most other methods are static and take the writer as a parameter, so
/// effects, 3-D scenes, text bodies, fills and colors can be written without an instance.
/// Throughout, an attribute whose value equals the one the code compares against is left out, and
/// objects holding captured raw XML are written back as that XML instead of being rebuilt.
/// </summary>
internal sealed class ShapeSerializer
{
	/// <summary>
	/// Used only by WriteFill's texture case, to look up the relationship id that the texture's
	/// image element refers to.
	/// </summary>
	internal DrawingContext ImageResolver;

	/// <summary>
	/// Source of the fill, line, effects, 3-D settings and name that the instance methods write;
	/// its Workbook is passed to the fill writers to resolve colors.
	/// </summary>
	internal ShapeFormat Shape;

	/// <summary>
	/// Target of every instance method; the static helpers receive a writer as an argument instead
	/// of using this field.
	/// </summary>
	internal XmlStreamWriter Writer;

	/// <summary>
	/// Only stores the three collaborators; nothing is written until one of the Write methods is
	/// called.
	/// </summary>
	internal ShapeSerializer(XmlStreamWriter writer, ShapeFormat shape, DrawingContext imageResolver)
	{
		Writer = writer;
		ImageResolver = imageResolver;
		Shape = shape;
	}

	/// <summary>
	/// Writes the fill before the line, unlike WriteShapeProperties, then effects, the scene and
	/// the shape 3-D element; callers that depend on element order must pick the matching entry
	/// point.
	/// </summary>
	internal void WriteShape()
	{
		WriteFill(Shape.GetFillType(), Shape.Fill);
		WriteLineFormat();
		WriteEffectList(Writer, Shape.Effects);
		WriteTextThreeD(Writer, Shape.ThreeD);
		WriteShape3D(Writer, Shape.ThreeD);
		// The name is passed to WriteRawString rather than an escaped-attribute writer, after all
		// formatting elements, so it is emitted as trailing content exactly as stored.
		if (Shape.Name != null)
		{
			Writer.WriteRawString(Shape.Name);
		}
	}

	/// <summary>
	/// Same sequence as WriteShape, except that the outline comes ahead of the fill and no name
	/// follows.
	/// </summary>
	internal void WriteShapeProperties()
	{
		WriteLineFormat();
		WriteFill(Shape.GetFillType(), Shape.Fill);
		WriteEffectList(Writer, Shape.Effects);
		WriteTextThreeD(Writer, Shape.ThreeD);
		WriteShape3D(Writer, Shape.ThreeD);
	}

	/// <summary>
	/// Writes only the outline and then the fill, skipping effects and both 3-D elements.
	/// </summary>
	internal void WriteShapeFill()
	{
		WriteLineFormat();
		WriteFill(Shape.GetFillType(), Shape.Fill);
	}

	/// <summary>
	/// Null writes nothing. Captured raw XML is replayed unchanged. An empty list still produces an
	/// empty container element, so an explicit empty effect list survives a round trip. Otherwise
	/// the children follow a fixed order: soft edge, glow, shadow, reflection, then the edge-radius
	/// element.
	/// </summary>
	internal static void WriteEffectList(XmlStreamWriter writer, EffectList effects)
	{
		if (effects == null)
		{
			return;
		}
		if (effects.RawXml != null)
		{
			writer.WriteRawString(effects.RawXml);
			return;
		}
		// IsEmpty is tested only after the raw XML check, so captured raw effects are written even
		// when the list itself holds nothing.
		if (effects.IsEmpty())
		{
			writer.WriteStartElement(StringTable.Get(-301111630), null);
			writer.WriteFullEndElement();
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301111630), null);
		if (effects.GetSoftEdge() != null)
		{
			WriteEffect(writer, effects.GetSoftEdge());
		}
		if (effects.GetGlow() != null)
		{
			WriteEffect(writer, effects.GetGlow());
		}
		if (effects.Shadow != null)
		{
			Aspose.Cells.Drawing.ShadowEffect shadowEffect = effects.Shadow;
			// At most one shadow element is written, chosen by its kind; a kind outside these
			// three writes none. The static type each getter returns decides which WriteEffect
			// overload runs.
			switch (shadowEffect.GetKind())
			{
			case ShadowKind.Outer:
				WriteEffect(writer, shadowEffect.GetOuterShadow());
				break;
			case ShadowKind.Preset:
				WriteEffect(writer, shadowEffect.GetPresetShadow());
				break;
			case ShadowKind.Inner:
				WriteEffect(writer, shadowEffect.GetInnerShadow());
				break;
			}
		}
		if (effects.Reflection != null)
		{
			WriteEffect(writer, effects.Reflection);
		}
		// A negative radius means no edge element. Zero still writes one, e.g. a radius of 0 gives
		// the element with the value 0.
		if (effects.GetEdgeRadius() >= 0)
		{
			writer.WriteStartElement(StringTable.Get(-301115932), null);
			// Uses the same attribute name that the glow and soft-edge writers use for their
			// radius.
			writer.WriteEscapedAttribute(StringTable.Get(-301416996), EnumStringConverter.FormatInteger(effects.GetEdgeRadius()));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each attribute is compared with the value this method treats as its default and is written
	/// only when different. For example, StartAlpha and EndPosition are skipped at 100000, and
	/// EndAlpha and StartPosition are skipped at 0. Integer fields go through FormatInteger, and
	/// angle, scale and skew fields through FormatDecimal.
	/// </summary>
	private static void WriteEffect(XmlStreamWriter writer, Aspose.Cells.Drawing.ReflectionEffect reflection)
	{
		writer.WriteStartElement(StringTable.Get(-301115957), null);
		if (reflection.BlurRadiusEmu != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116104), EnumStringConverter.FormatInteger(reflection.BlurRadiusEmu));
		}
		if (reflection.StartAlpha != 100000)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116118), EnumStringConverter.FormatInteger(reflection.StartAlpha));
		}
		if (reflection.StartPosition != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116128), EnumStringConverter.FormatInteger(reflection.StartPosition));
		}
		if (reflection.EndAlpha != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116132), EnumStringConverter.FormatInteger(reflection.EndAlpha));
		}
		if (reflection.EndPosition != 100000)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116151), EnumStringConverter.FormatInteger(reflection.EndPosition));
		}
		if (reflection.DistanceEmu != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301432453), EnumStringConverter.FormatInteger(reflection.DistanceEmu));
		}
		if (reflection.DirectionAngle != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301254704), EnumStringConverter.FormatDecimal(reflection.DirectionAngle));
		}
		if (reflection.FadeDirectionAngle != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116156), EnumStringConverter.FormatDecimal(reflection.FadeDirectionAngle));
		}
		if (reflection.ScaleX != 100000.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111667), EnumStringConverter.FormatDecimal(reflection.ScaleX));
		}
		if (reflection.ScaleY != 100000.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111676), EnumStringConverter.FormatDecimal(reflection.ScaleY));
		}
		if (reflection.SkewX != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111565), EnumStringConverter.FormatDecimal(reflection.SkewX));
		}
		if (reflection.SkewY != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301412144), EnumStringConverter.FormatDecimal(reflection.SkewY));
		}
		if (reflection.AlignmentValue != default)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301128780), EnumStringConverter.RectangleAlignmentToString(reflection.AlignmentValue));
		}
		// The rotate-with-shape attribute appears only when the flag is false, using a fixed table
		// string; a true flag writes nothing.
		if (!reflection.IsRotatedWithShape)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116042), StringTable.Get(-301355666));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the preset shadow variant. The preset name is written only when non-null and
	/// non-empty, and distance and direction only when non-zero. Its color is always written with
	/// preferPresetColor false, unlike the outer and inner variants.
	/// </summary>
	private static void WriteEffect(XmlStreamWriter writer, ShadowEffectWrapper shadow)
	{
		writer.WriteStartElement(StringTable.Get(-301116069), null);
		if (shadow.presetName != null && shadow.presetName.Length != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301127190), shadow.presetName);
		}
		if (shadow.Distance != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301432453), EnumStringConverter.FormatInteger(shadow.Distance));
		}
		if (shadow.Direction != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301254704), EnumStringConverter.FormatInteger(shadow.Direction));
		}
		if (shadow.Color != null)
		{
			WriteColor(writer, shadow.Color, shadow.Parent.GetWorkbook(), preferPresetColor: false);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the outer shadow variant with blur, distance, direction, scale, skew and alignment
	/// attributes. Each is omitted at the value it is compared with: scales at 100000, alignment at
	/// the enum default, and the rest at zero.
	/// </summary>
	private static void WriteEffect(XmlStreamWriter writer, OuterShadowEffect shadow)
	{
		writer.WriteStartElement(StringTable.Get(-301111648), null);
		if (shadow.BlurRadius != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116104), EnumStringConverter.FormatInteger(shadow.BlurRadius));
		}
		if (shadow.Distance != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301432453), EnumStringConverter.FormatInteger(shadow.Distance));
		}
		if (shadow.Direction != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301254704), EnumStringConverter.FormatInteger(shadow.Direction));
		}
		if (shadow.ScaleX != 100000)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111667), EnumStringConverter.FormatInteger(shadow.ScaleX));
		}
		if (shadow.ScaleY != 100000)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111676), EnumStringConverter.FormatInteger(shadow.ScaleY));
		}
		if (shadow.SkewX != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111565), EnumStringConverter.FormatInteger(shadow.SkewX));
		}
		if (shadow.SkewY != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301412144), EnumStringConverter.FormatInteger(shadow.SkewY));
		}
		if (shadow.Alignment != default)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301128780), EnumStringConverter.RectangleAlignmentToString(shadow.Alignment));
		}
		// As for reflection, rotate-with-shape is written only when false.
		if (!shadow.RotateWithShape)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116042), StringTable.Get(-301355666));
		}
		// IsPlainBlack is tested on GetCellsColor rather than on Color. When it holds, WriteColor
		// first tries to write a named color for the value.
		if (shadow.Color != null)
		{
			bool flag = IsPlainBlack(shadow.GetCellsColor());
			WriteColor(writer, shadow.Color, shadow.Parent.GetWorkbook(), flag);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// True only for a color that is not automatic, has RGB type and a stored value of 0. Any
	/// theme, indexed or automatic color, or any other RGB value, returns false.
	/// </summary>
	private static bool IsPlainBlack(Aspose.Cells.CellsColor color)
	{
		if (!color.InnerColor.IsAutomatic() && color.InnerColor.GetColorType() == Aspose.Cells.ColorType.RGB && color.InnerColor.GetIndexedValue() == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes the third shadow variant, with only blur, distance and direction attributes, each
	/// omitted when zero. It adds an optional color chosen the same way as for the outer shadow.
	/// </summary>
	private static void WriteEffect(XmlStreamWriter writer, ShadowEffectAdapter shadow)
	{
		writer.WriteStartElement(StringTable.Get(-301116086), null);
		if (shadow.BlurRadius != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301116104), EnumStringConverter.FormatInteger(shadow.BlurRadius));
		}
		if (shadow.Distance != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301432453), EnumStringConverter.FormatInteger(shadow.Distance));
		}
		if (shadow.Direction != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301254704), EnumStringConverter.FormatInteger(shadow.Direction));
		}
		if (shadow.Color != null)
		{
			bool flag = IsPlainBlack(shadow.GetCellsColor());
			WriteColor(writer, shadow.Color, shadow.Parent.GetWorkbook(), flag);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Returns before opening any element when HasGlow is false, so a glow object can exist without
	/// being written. A zero radius is omitted, but the element and its color still appear.
	/// </summary>
	private static void WriteEffect(XmlStreamWriter writer, Aspose.Cells.Drawing.GlowEffect glow)
	{
		if (!glow.HasGlow())
		{
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301159752), null);
		if (glow.RadiusEmu != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301416996), EnumStringConverter.FormatInteger(glow.RadiusEmu));
		}
		if (glow.InnerColor != null)
		{
			WriteColor(writer, glow.InnerColor, glow.Parent.GetWorkbook(), preferPresetColor: false);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The radius is omitted when zero. The growing attribute is written only when IsGrowing is
	/// false, with the same table string the gradient writer uses for a false rotate-with-shape
	/// value.
	/// </summary>
	private static void WriteEffect(XmlStreamWriter writer, SoftEdgeEffect softEdge)
	{
		writer.WriteStartElement(StringTable.Get(-301159765), null);
		if (softEdge.Radius != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301416996), EnumStringConverter.FormatInteger(softEdge.Radius));
		}
		if (!softEdge.IsGrowing())
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301159770), StringTable.Get(-301355666));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Builds the shape 3-D element from a Scene3D object, using the same element name and
	/// attribute rules as WriteShape3D. Bevels go through WriteBevel and colors are resolved
	/// through the scene's Workbook. Null writes nothing, and raw XML is replayed as it is.
	/// </summary>
	internal static void WriteScene3D(XmlStreamWriter writer, Scene3D scene)
	{
		if (scene == null)
		{
			return;
		}
		if (scene.RawXml != null)
		{
			writer.WriteRawString(scene.RawXml);
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301111451), null);
		if (scene.Z != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301382564), EnumStringConverter.FormatInteger(scene.Z));
		}
		if (scene.ExtrusionHeight != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111472), EnumStringConverter.FormatInteger(scene.ExtrusionHeight));
		}
		if (scene.ContourWidth != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301159789), EnumStringConverter.FormatInteger(scene.ContourWidth));
		}
		// WarmMatte is the material treated as the default and is never written; any other
		// material is converted to its text.
		if (scene.GetMaterial() != Aspose.Cells.Drawing.PresetMaterialType.WarmMatte)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111481), EnumStringConverter.PresetMaterialTypeToString(scene.GetMaterial()));
		}
		if (scene.GetTopBevel() != null)
		{
			WriteBevel(writer, scene.GetTopBevel(), StringTable.Get(-301159796));
		}
		if (scene.GetBottomBevel() != null)
		{
			WriteBevel(writer, scene.GetBottomBevel(), StringTable.Get(-301159681));
		}
		// Extrusion and contour colors are each wrapped in their own element and written with
		// alpha -1, so WriteColorWithTint adds no alpha modifier to them.
		if (scene.ExtrusionColor != null)
		{
			writer.WriteStartElement(StringTable.Get(-301112184), null);
			WriteColorWithTint(writer, scene.ExtrusionColor, -1, scene.Workbook);
			writer.WriteFullEndElement();
		}
		if (scene.ContourColor != null)
		{
			writer.WriteStartElement(StringTable.Get(-301159702), null);
			WriteColorWithTint(writer, scene.ContourColor, -1, scene.Workbook);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Produces the same element as WriteScene3D, read from a ThreeDFormat. RawShapeXml takes
	/// precedence. A format for which HasShape3D is false writes nothing here, even if it carries
	/// scene data that WriteTextThreeD would write.
	/// </summary>
	internal static void WriteShape3D(XmlStreamWriter writer, Aspose.Cells.Drawing.ThreeDFormat format)
	{
		if (format == null)
		{
			return;
		}
		if (format.RawShapeXml != null)
		{
			writer.WriteRawString(format.RawShapeXml);
			return;
		}
		if (!format.HasShape3D())
		{
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301111451), null);
		if (format.ZEmu != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301382564), EnumStringConverter.FormatInteger(format.ZEmu));
		}
		if (format.ExtrusionHeightEmu != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111472), EnumStringConverter.FormatInteger(format.ExtrusionHeightEmu));
		}
		if (format.ContourWidthEmu != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301159789), EnumStringConverter.FormatInteger(format.ContourWidthEmu));
		}
		if (format.Material != Aspose.Cells.Drawing.PresetMaterialType.WarmMatte)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301111481), EnumStringConverter.PresetMaterialTypeToString(format.Material));
		}
		// The top bevel comes before the bottom one; each helper writes nothing when its bevel
		// type is the enum default.
		WriteTopBevel(writer, format);
		WriteBottomBevel(writer, format);
		if (format.ExtrusionCellColor != null)
		{
			writer.WriteStartElement(StringTable.Get(-301112184), null);
			WriteColorWithTint(writer, format.ExtrusionCellColor, -1, format.GetWorkbook());
			writer.WriteFullEndElement();
		}
		if (format.ContourCellColor != null)
		{
			writer.WriteStartElement(StringTable.Get(-301159702), null);
			WriteColorWithTint(writer, format.ContourCellColor, -1, format.GetWorkbook());
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Width and height are omitted when equal to 76200, and the type when it is Circle, so a
	/// Circle bevel of 76200 by 76200 becomes an element with no attributes. A default bevel type
	/// skips the element entirely.
	/// </summary>
	private static void WriteTopBevel(XmlStreamWriter writer, Aspose.Cells.Drawing.ThreeDFormat format)
	{
		if (format.GetTopBevelType() == default)
		{
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301159713), null);
		if (format.GetTopBevelWidth() != 76200)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301377936), EnumStringConverter.FormatInteger(format.GetTopBevelWidth()));
		}
		if (format.GetTopBevelHeight() != 76200)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301377944), EnumStringConverter.FormatInteger(format.GetTopBevelHeight()));
		}
		if (format.GetTopBevelType() != Aspose.Cells.Drawing.BevelType.Circle)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301127190), EnumStringConverter.BevelTypeToString(format.GetTopBevelType()));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Mirrors WriteTopBevel for the bottom bevel, with its own element name but the same attribute
	/// names and omission rules.
	/// </summary>
	private static void WriteBottomBevel(XmlStreamWriter writer, Aspose.Cells.Drawing.ThreeDFormat format)
	{
		if (format.GetBottomBevelType() == default)
		{
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301159736), null);
		if (format.GetBottomBevelWidth() != 76200)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301377936), EnumStringConverter.FormatInteger(format.GetBottomBevelWidth()));
		}
		if (format.GetBottomBevelHeight() != 76200)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301377944), EnumStringConverter.FormatInteger(format.GetBottomBevelHeight()));
		}
		if (format.GetBottomBevelType() != Aspose.Cells.Drawing.BevelType.Circle)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301127190), EnumStringConverter.BevelTypeToString(format.GetBottomBevelType()));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Bevel-object variant used by WriteScene3D. The element name is the table prefix joined to
	/// the passed name, and the checks match the ThreeDFormat bevel writers, e.g. width 50800 with
	/// height 76200 writes only the width.
	/// </summary>
	private static void WriteBevel(XmlStreamWriter writer, Aspose.Cells.Drawing.Bevel bevel, string elementName)
	{
		if (bevel.Type == default)
		{
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301131036) + elementName, null);
		if (bevel.WidthEmu != 76200)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301377936), EnumStringConverter.FormatInteger(bevel.WidthEmu));
		}
		if (bevel.HeightEmu != 76200)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301377944), EnumStringConverter.FormatInteger(bevel.HeightEmu));
		}
		if (bevel.Type != Aspose.Cells.Drawing.BevelPresetType.Circle)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301127190), EnumStringConverter.BevelTypeToString(bevel.GetBevelType()));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Dispatches on fillType rather than on the runtime type of CurrentFill, and casts the current
	/// fill to the class that type implies. Group and None become empty elements, and fill types
	/// with no case here write nothing. It serves both the shape fill and, through WriteLineFormat,
	/// the line fill, since a LineFormat is passed where a FillFormat is expected.
	/// </summary>
	internal void WriteFill(Aspose.Cells.Drawing.FillType fillType, Aspose.Cells.Drawing.FillFormat format)
	{
		Aspose.Cells.Drawing.Fill fill = ((format != null) ? format.CurrentFill : null);
		switch (fillType)
		{
		case Aspose.Cells.Drawing.FillType.Group:
			Writer.WriteElement(StringTable.Get(-301131083), null);
			break;
		case Aspose.Cells.Drawing.FillType.None:
			Writer.WriteElement(StringTable.Get(-301129507), null);
			break;
		case Aspose.Cells.Drawing.FillType.Gradient:
			WriteGradientFill(Writer, (Aspose.Cells.Drawing.GradientFill)fill, Shape.Workbook);
			break;
		case Aspose.Cells.Drawing.FillType.Pattern:
			WritePatternFill(Writer, (Aspose.Cells.Drawing.PatternFill)fill, Shape.Workbook);
			break;
		case Aspose.Cells.Drawing.FillType.Solid:
			WriteSolidFill(Writer, (Aspose.Cells.Drawing.SolidFill)fill, Shape.Workbook);
			break;
		case Aspose.Cells.Drawing.FillType.Texture:
			// Texture fills need the image relationship id, which only ImageResolver supplies; the
			// static writer receives the id already resolved.
			WriteTextureFill(Writer, (Aspose.Cells.Drawing.TextureFill)fill, ImageResolver.GetImageRelationshipId((Aspose.Cells.Drawing.TextureFill)fill));
			break;
		}
	}

	/// <summary>
	/// Inside one outer element, writes the image reference with the relationship id and an
	/// optional alpha child (omitted at 100000) and closes it. It then adds one empty element,
	/// followed by either the tile or the stretch settings, so the order of these children is fixed
	/// by the order of the calls.
	/// </summary>
	internal static void WriteTextureFill(XmlStreamWriter writer, Aspose.Cells.Drawing.TextureFill texture, string relationshipId)
	{
		writer.WriteStartElement(StringTable.Get(-301159879), null);
		writer.WriteStartElement(StringTable.Get(-301112104), null);
		writer.WriteEscapedAttribute(StringTable.Get(-301112117), relationshipId);
		if (texture.GetAlphaAmount() != 100000)
		{
			writer.WriteStartElement(StringTable.Get(-301112272), null);
			writer.WriteEscapedAttribute(StringTable.Get(-301112284), EnumStringConverter.FormatInteger(texture.GetAlphaAmount()));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		// This empty element sits between the image element and the tile or stretch element;
		// moving the call changes the child order.
		writer.WriteElement(StringTable.Get(-301107055), null);
		if (texture.IsTiling)
		{
			WriteTile(writer, texture);
		}
		else
		{
			WriteStretch(writer, texture);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The casts truncate offsets to integers, e.g. 12.7 becomes 12 and -3.9 becomes -3. Zero
	/// offsets and zero scales are omitted, while mirror and alignment are always written, even at
	/// their defaults.
	/// </summary>
	private static void WriteTile(XmlStreamWriter writer, Aspose.Cells.Drawing.TextureFill texture)
	{
		Aspose.Cells.Drawing.TilePicOption tilePicOption = texture.TilePicOption;
		writer.WriteStartElement(StringTable.Get(-301159896), null);
		if (tilePicOption.OffsetX != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301159909), EnumStringConverter.FormatInteger((int)tilePicOption.OffsetX));
		}
		if (tilePicOption.OffsetY != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301159918), EnumStringConverter.FormatInteger((int)tilePicOption.OffsetY));
		}
		if (tilePicOption.ScaleX != 0.0)
		{
			// The scale is multiplied by 1000 before it is rounded to an integer, so 37.6 is
			// written as 37600.
			writer.WriteEscapedAttribute(StringTable.Get(-301111667), EnumStringConverter.FormatInteger((int)System.Math.Round(tilePicOption.ScaleX * 1000.0)));
		}
		if (tilePicOption.ScaleY != 0.0)
		{
			// As with the horizontal scale, a value of 12.9 is written as
			// 12900.
			writer.WriteEscapedAttribute(StringTable.Get(-301111676), EnumStringConverter.FormatInteger((int)System.Math.Round(tilePicOption.ScaleY * 1000.0)));
		}
		writer.WriteEscapedAttribute(StringTable.Get(-301159927), EnumStringConverter.MirrorToString(tilePicOption.MirrorType));
		writer.WriteEscapedAttribute(StringTable.Get(-301128780), EnumStringConverter.RectangleAlignmentToString(tilePicOption.AlignmentType));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes two nested elements. The inner one gets each side offset only when it is non-zero, so
	/// a texture with no offsets writes both elements with no attributes.
	/// </summary>
	private static void WriteStretch(XmlStreamWriter writer, Aspose.Cells.Drawing.TextureFill texture)
	{
		Aspose.Cells.Drawing.PicFormatOption picFormatOption = texture.PicFormatOption;
		writer.WriteStartElement(StringTable.Get(-301112061), null);
		writer.WriteStartElement(StringTable.Get(-301111949), null);
		if (picFormatOption.GetLeftOffset() != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301432565), EnumStringConverter.FormatInteger(picFormatOption.GetLeftOffset()));
		}
		if (picFormatOption.GetTopOffset() != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301371552), EnumStringConverter.FormatInteger(picFormatOption.GetTopOffset()));
		}
		if (picFormatOption.GetRightOffset() != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301432573), EnumStringConverter.FormatInteger(picFormatOption.GetRightOffset()));
		}
		if (picFormatOption.GetBottomOffset() != 0.0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301371544), EnumStringConverter.FormatInteger(picFormatOption.GetBottomOffset()));
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the pattern preset as an attribute, then a foreground child and a background child,
	/// each holding one color.
	/// </summary>
	internal static void WritePatternFill(XmlStreamWriter writer, Aspose.Cells.Drawing.PatternFill pattern, Aspose.Cells.Workbook workbook)
	{
		string text = EnumStringConverter.FillPatternToText(pattern.Pattern);
		writer.WriteStartElement(StringTable.Get(-301131146), null);
		writer.WriteEscapedAttribute(StringTable.Get(-301127190), text);
		writer.WriteStartElement(StringTable.Get(-301131163), null);
		// A percent of 100 maps to -1, meaning no alpha modifier; any other percent is multiplied
		// by 1000, e.g. 40 gives 40000, which WriteColorWithTint then applies to the color as an
		// alpha modifier.
		int alpha = ((pattern.GetForegroundAlphaPercent() == 100) ? (-1) : (pattern.GetForegroundAlphaPercent() * 1000));
		WriteColorWithTint(writer, pattern.ForegroundCellColor, alpha, workbook);
		writer.WriteFullEndElement();
		writer.WriteStartElement(StringTable.Get(-301131199), null);
		alpha = ((pattern.GetBackgroundAlphaPercent() == 100) ? (-1) : (pattern.GetBackgroundAlphaPercent() * 1000));
		WriteColorWithTint(writer, pattern.BackgroundCellColor, alpha, workbook);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Children come in this order: stop list, linear or path shade, tile rectangle, each only when
	/// present. The flip attribute is optional, but the rotate-with-shape attribute is always
	/// written, choosing between two table strings by RotateWithShapeFlag.
	/// </summary>
	internal static void WriteGradientFill(XmlStreamWriter writer, Aspose.Cells.Drawing.GradientFill gradient, Aspose.Cells.Workbook workbook)
	{
		writer.WriteStartElement(StringTable.Get(-301159930), null);
		if (gradient.FlipValue != null)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301159927), gradient.FlipValue);
		}
		string line = (gradient.RotateWithShapeFlag ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
		writer.WriteEscapedAttribute(StringTable.Get(-301116042), line);
		// An empty stop collection omits the list element instead of writing an empty one.
		if (gradient.GradientStops.Count > 0)
		{
			writer.WriteStartElement(StringTable.Get(-301159819), null);
			for (int i = 0; i < gradient.GradientStops.Count; i++)
			{
				Aspose.Cells.Drawing.GradientStop gradientStop = gradient.GradientStops[i];
				writer.WriteStartElement(StringTable.Get(-301159833), null);
				// Positions are scaled by 1000 and formatted as decimals, e.g. 25 becomes 25000
				// and 0.5 becomes 500.
				writer.WriteEscapedAttribute(StringTable.Get(-301129266), EnumStringConverter.FormatDecimal(gradientStop.Position * 1000.0));
				WriteColorWithTint(writer, gradientStop.InnerColor, -1, workbook);
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		if (gradient.Shade != null)
		{
			// A non-null Shade is either linear, with its angle and an optional scaled flag, or a
			// path shade, with its path type and a rectangle child built by WriteFillRect.
			if (gradient.IsLinear())
			{
				writer.WriteStartElement(StringTable.Get(-301159844), null);
				writer.WriteEscapedAttribute(StringTable.Get(-301452496), EnumStringConverter.FormatInteger(gradient.GetLinearShade().Angle));
				// The scaled attribute is written only when true, as the same table string the
				// rotate-with-shape attribute uses for true.
				if (gradient.GetLinearShade().Scaled)
				{
					writer.WriteEscapedAttribute(StringTable.Get(-301159864), StringTable.Get(-301362082));
				}
				writer.WriteFullEndElement();
			}
			else
			{
				FillRect fillRect = gradient.GetPathShade();
				writer.WriteStartElement(StringTable.Get(-301106227), null);
				writer.WriteEscapedAttribute(StringTable.Get(-301288942), EnumStringConverter.FormatPathType(fillRect.PathType));
				WriteFillRect(writer, fillRect, StringTable.Get(-301159493));
				writer.WriteFullEndElement();
			}
		}
		if (gradient.GetTileRect() != null)
		{
			WriteFillRect(writer, gradient.GetTileRect(), StringTable.Get(-301159510));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The element name is the table prefix joined to the given name. Sides equal to zero are
	/// omitted, so a rectangle of all zeros yields an element with no attributes.
	/// </summary>
	private static void WriteFillRect(XmlStreamWriter writer, FillRect rect, string elementName)
	{
		writer.WriteStartElement(StringTable.Get(-301131036) + elementName, null);
		if (rect.Left != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301432565), EnumStringConverter.FormatInteger(rect.Left));
		}
		if (rect.Top != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301371552), EnumStringConverter.FormatInteger(rect.Top));
		}
		if (rect.Right != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301432573), EnumStringConverter.FormatInteger(rect.Right));
		}
		if (rect.Bottom != 0)
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301371544), EnumStringConverter.FormatInteger(rect.Bottom));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one color child with alpha -1, so no alpha modifier is added to the color.
	/// </summary>
	internal static void WriteSolidFill(XmlStreamWriter writer, Aspose.Cells.Drawing.SolidFill solid, Aspose.Cells.Workbook workbook)
	{
		writer.WriteStartElement(StringTable.Get(-301083272), null);
		WriteColorWithTint(writer, solid.InnerColor, -1, workbook);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes nothing when the shape has no line. Otherwise it opens the outline element, writes
	/// attributes only for the flags that are set, adds the line's fill, dash, join and both
	/// arrowheads as children, and closes the element.
	/// </summary>
	internal void WriteLineFormat()
	{
		if (Shape.Line == null)
		{
			return;
		}
		Writer.WriteSimpleElement(StringTable.Get(-301131099));
		Aspose.Cells.Drawing.LineFormat lineFormat = Shape.Line;
		// All attributes are written here, before any child, because they belong to the element
		// just opened. A Flags value of zero skips them all.
		if (lineFormat != null && lineFormat.Flags != 0)
		{
			if (lineFormat.IsSet(LineFlag.Weight))
			{
				Writer.WriteEscapedAttribute(StringTable.Get(-301377936), EnumStringConverter.FormatInteger(lineFormat.GetWeightEmu()));
			}
			if (lineFormat.IsSet(LineFlag.CapType))
			{
				Writer.WriteEscapedAttribute(StringTable.Get(-301318955), EnumText.ToXmlText(lineFormat.CapType));
			}
			if (lineFormat.IsSet(LineFlag.CompoundType))
			{
				Writer.WriteEscapedAttribute(StringTable.Get(-301131118), EnumText.ToXmlText(lineFormat.CompoundType));
			}
			if (lineFormat.IsSet(LineFlag.Alignment))
			{
				Writer.WriteEscapedAttribute(StringTable.Get(-301128780), EnumText.ToXmlText(lineFormat.GetAlignment()));
			}
		}
		// The line fill is written only when a current fill exists, and its kind comes from
		// GetLineFillType, not from the shape's own fill type.
		if (Shape.Line.CurrentFill != null)
		{
			WriteFill(Shape.GetLineFillType(), Shape.Line);
		}
		if (lineFormat != null)
		{
			// The child order is dash, join, begin arrowhead, end arrowhead.
			WriteDash(Writer, lineFormat);
			WriteLineJoin(Writer, lineFormat);
			WriteArrowhead(Writer, lineFormat, isBegin: true);
			WriteArrowhead(Writer, lineFormat, isBegin: false);
		}
		Writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes nothing unless the dash style flag is set. A custom style writes its stop pairs, or
	/// nothing at all when there are none; any other style is converted with EnumText into a single
	/// preset element.
	/// </summary>
	private void WriteDash(XmlStreamWriter writer, Aspose.Cells.Drawing.LineFormat line)
	{
		if (!line.IsSet(LineFlag.DashStyle))
		{
			return;
		}
		if (line.DashStyle == Aspose.Cells.Drawing.MsoLineDashStyle.Custom)
		{
			if (line.DashStops != null && line.DashStops.Count > 0)
			{
				writer.WriteSimpleElement(StringTable.Get(-301159525));
				foreach (IndexPair item in line.DashStops)
				{
					writer.WriteSimpleElement(StringTable.Get(-301159542));
					// Each pair gives two integer attributes, taken from StartIndex and EndIndex.
					writer.WriteEscapedAttribute(StringTable.Get(-301457252), EnumStringConverter.FormatInteger(item.StartIndex));
					writer.WriteEscapedAttribute(StringTable.Get(-301159545), EnumStringConverter.FormatInteger(item.EndIndex));
					writer.WriteFullEndElement();
				}
				writer.WriteFullEndElement();
			}
			return;
		}
		string line2 = EnumText.ToXmlText(line.DashStyle);
		writer.WriteSimpleElement(StringTable.Get(-301159426));
		writer.WriteEscapedAttribute(StringTable.Get(-301377566), line2);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the begin or the end arrowhead element only if its style or size flag is set. The
	/// size flag controls length and width together, so either both are written or neither.
	/// </summary>
	private void WriteArrowhead(XmlStreamWriter writer, Aspose.Cells.Drawing.LineFormat line, bool isBegin)
	{
		bool flag = true;
		bool flag2 = true;
		// These read the begin flags before the branch; the end branch reads its own flags again
		// before using them.
		flag = line.IsSet(LineFlag.BeginArrowheadStyle);
		flag2 = line.IsSet(LineFlag.BeginArrowheadSize);
		if (isBegin)
		{
			if (!flag && !flag2)
			{
				return;
			}
			writer.WriteSimpleElement(StringTable.Get(-301159443));
			if (flag)
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301357884), EnumText.ToXmlText(line.BeginArrowheadStyle));
			}
			if (flag2)
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301131053), EnumText.ToXmlText(line.BeginArrowheadLength));
				writer.WriteEscapedAttribute(StringTable.Get(-301377936), EnumText.ToXmlText(line.BeginArrowheadWidth));
			}
			writer.WriteFullEndElement();
		}
		else
		{
			flag = line.IsSet(LineFlag.EndArrowheadStyle);
			flag2 = line.IsSet(LineFlag.EndArrowheadSize);
			if (flag || flag2)
			{
				writer.WriteSimpleElement(StringTable.Get(-301159459));
				if (flag)
				{
					writer.WriteEscapedAttribute(StringTable.Get(-301357884), EnumText.ToXmlText(line.EndArrowheadStyle));
				}
				if (flag2)
				{
					writer.WriteEscapedAttribute(StringTable.Get(-301131053), EnumText.ToXmlText(line.EndArrowheadLength));
					writer.WriteEscapedAttribute(StringTable.Get(-301377936), EnumText.ToXmlText(line.EndArrowheadWidth));
				}
				writer.WriteFullEndElement();
			}
		}
	}

	/// <summary>
	/// Written only when the join flag is set. Miter adds a fixed limit value from the table, round
	/// and bevel are empty elements, and any other join type writes nothing.
	/// </summary>
	private void WriteLineJoin(XmlStreamWriter writer, Aspose.Cells.Drawing.LineFormat line)
	{
		if (!line.IsSet(LineFlag.JoinType))
		{
			return;
		}
		switch (line.JoinType)
		{
		case Aspose.Cells.Drawing.LineJoinType.Miter:
			writer.WriteStartElement(StringTable.Get(-301131205), null);
			writer.WriteEscapedAttribute(StringTable.Get(-301418325), StringTable.Get(-301131211));
			writer.WriteFullEndElement();
			break;
		case Aspose.Cells.Drawing.LineJoinType.Round:
			writer.WriteElement(StringTable.Get(-301131232), null);
			break;
		case Aspose.Cells.Drawing.LineJoinType.Bevel:
			writer.WriteElement(StringTable.Get(-301131063), null);
			break;
		}
	}

	/// <summary>
	/// When preferPresetColor is set and ColorName finds a name for the resolved ARGB, a
	/// named-color element is opened. Otherwise a theme element carrying the theme name, or an RGB
	/// element, is used. Modifiers are then written as children and the element is closed. Unlike
	/// WriteColorWithTint, this method takes no alpha.
	/// </summary>
	internal static void WriteColor(XmlStreamWriter writer, CellColor2 color, Aspose.Cells.Workbook workbook, bool preferPresetColor)
	{
		bool flag = false;
		if (preferPresetColor)
		{
			string text = EnumStringConverter.ColorName(color.GetArgb(workbook));
			if (text != null)
			{
				// The named-color element is opened with the same qualified prefix as the theme
				// and RGB elements.
				writer.WriteStartQualifiedElement(StringTable.Get(-301288514), StringTable.Get(-301159475), null);
				writer.WriteEscapedAttribute(StringTable.Get(-301377566), text);
				flag = true;
			}
		}
		if (!flag)
		{
			if (color.GetColorType() == Aspose.Cells.ColorType.Theme)
			{
				writer.WriteStartQualifiedElement(StringTable.Get(-301288514), StringTable.Get(-301159617), null);
				writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.ThemeColorName(color.GetIndexedValue()));
			}
			else
			{
				writer.WriteStartQualifiedElement(StringTable.Get(-301288514), StringTable.Get(-301131177), null);
				if (color.GetColorType() == Aspose.Cells.ColorType.RGB)
				{
					// For RGB colors the stored value is treated as a packed ARGB integer; any
					// other non-theme color is resolved through the workbook.
					writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.FormatRgb(System.Drawing.Color.FromArgb(color.GetIndexedValue())));
				}
				else
				{
					writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.FormatRgb(color.GetColor(workbook)));
				}
			}
		}
		if (color.GetTintStops() != null)
		{
			foreach (ColorModifier item in color.EnsureTintStops())
			{
				string text2 = GetModifierName(item.Kind);
				if (text2 != null)
				{
					// Gamma and inverse gamma carry no value, so they are written as empty
					// elements; every other modifier becomes an element with its value as an
					// attribute. Kinds without a name are skipped.
					if (item.Kind != SchemeColorKind.Gamma && item.Kind != SchemeColorKind.InverseGamma)
					{
						WritePrefixedValue(writer, StringTable.Get(-301288514), text2, EnumStringConverter.FormatInteger(item.Value));
					}
					else
					{
						writer.WriteElement(StringTable.Get(-301131036) + text2, null);
					}
				}
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Chooses the color element as WriteColor does, but without the named-color path. An alpha
	/// other than -1 is applied to the color itself as an alpha modifier. An existing alpha
	/// modifier is overwritten and keeps the new value, while a new one is added for this write and
	/// removed afterwards.
	/// </summary>
	internal static void WriteColorWithTint(XmlStreamWriter writer, CellColor2 color, int alpha, Aspose.Cells.Workbook workbook)
	{
		if (color.GetColorType() == Aspose.Cells.ColorType.Theme)
		{
			writer.WriteStartQualifiedElement(StringTable.Get(-301288514), StringTable.Get(-301159617), null);
			writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.ThemeColorName(color.GetIndexedValue()));
		}
		else
		{
			writer.WriteStartQualifiedElement(StringTable.Get(-301288514), StringTable.Get(-301131177), null);
			if (color.GetColorType() == Aspose.Cells.ColorType.RGB)
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.FormatRgb(System.Drawing.Color.FromArgb(color.GetIndexedValue())));
			}
			else
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301377566), EnumStringConverter.FormatRgb(color.GetColor(workbook)));
			}
		}
		bool flag = false;
		// SetAlphaModifier runs before the modifier loop so that the alpha it sets or adds is in
		// the list the loop writes.
		if (alpha != -1)
		{
			flag = SetAlphaModifier(color, alpha);
		}
		if (color.GetTintStops() != null)
		{
			foreach (ColorModifier item in color.EnsureTintStops())
			{
				string text = GetModifierName(item.Kind);
				if (text != null)
				{
					if (item.Kind != SchemeColorKind.Gamma && item.Kind != SchemeColorKind.InverseGamma)
					{
						WritePrefixedValue(writer, StringTable.Get(-301288514), text, EnumStringConverter.FormatInteger(item.Value));
					}
					else
					{
						writer.WriteElement(StringTable.Get(-301131036) + text, null);
					}
				}
			}
		}
		// Only an alpha added here is removed. For example, a color with no alpha written with
		// 40000 has no alpha modifier afterwards, but a color whose alpha was 80000 ends up with
		// 40000.
		if (flag)
		{
			color.EnsureTintStops().Remove(SchemeColorKind.Alpha);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Returns true only when it appended a new alpha modifier, telling the caller to remove it
	/// after writing. Updating an existing modifier, or an alpha of -1, returns false.
	/// </summary>
	private static bool SetAlphaModifier(CellColor2 color, int alpha)
	{
		if (alpha != -1)
		{
			ColorModifier modifier = color.EnsureTintStops().Find(SchemeColorKind.Alpha);
			if (modifier != null)
			{
				modifier.Value = alpha;
			}
			else
			{
				color.EnsureTintStops().Add(SchemeColorKind.Alpha, alpha);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Maps each modifier kind to its element name from the table; any other kind returns null and
	/// is skipped by both color writers.
	/// </summary>
	private static string GetModifierName(SchemeColorKind kind)
	{
		switch (kind)
		{
		case SchemeColorKind.Alpha:
			return StringTable.Get(-301159633);
		case SchemeColorKind.AlphaOffset:
			return StringTable.Get(-301159653);
		case SchemeColorKind.AlphaModulation:
			return StringTable.Get(-301159660);
		case SchemeColorKind.Hue:
			return StringTable.Get(-301284082);
		case SchemeColorKind.HueOffset:
			return StringTable.Get(-301159675);
		case SchemeColorKind.HueModulation:
			return StringTable.Get(-301159568);
		case SchemeColorKind.Saturation:
			return StringTable.Get(-301283890);
		case SchemeColorKind.SaturationOffset:
			return StringTable.Get(-301159581);
		case SchemeColorKind.SaturationModulation:
			return StringTable.Get(-301159588);
		case SchemeColorKind.Luminance:
			return StringTable.Get(-301284092);
		case SchemeColorKind.LuminanceOffset:
			return StringTable.Get(-301159603);
		case SchemeColorKind.LuminanceModulation:
			return StringTable.Get(-301160257);
		case SchemeColorKind.Red:
			return StringTable.Get(-301160279);
		case SchemeColorKind.RedOffset:
			return StringTable.Get(-301160281);
		case SchemeColorKind.RedModulation:
			return StringTable.Get(-301160302);
		case SchemeColorKind.Green:
			return StringTable.Get(-301106450);
		case SchemeColorKind.GreenOffset:
			return StringTable.Get(-301160307);
		case SchemeColorKind.GreenModulation:
			return StringTable.Get(-301160200);
		case SchemeColorKind.Blue:
			return StringTable.Get(-301160213);
		case SchemeColorKind.BlueOffset:
			return StringTable.Get(-301160223);
		case SchemeColorKind.BlueModulation:
			return StringTable.Get(-301160228);
		case SchemeColorKind.Shade:
			return StringTable.Get(-301160241);
		case SchemeColorKind.Tint:
			return StringTable.Get(-301160389);
		case SchemeColorKind.Complement:
			return StringTable.Get(-301160400);
		case SchemeColorKind.Gray:
			return StringTable.Get(-301160403);
		case SchemeColorKind.Gamma:
			return StringTable.Get(-301160421);
		case SchemeColorKind.InverseGamma:
			return StringTable.Get(-301160425);
		case SchemeColorKind.Inverse:
			return StringTable.Get(-301252822);
		default:
			return null;
		}
	}

	/// <summary>
	/// Writes the scene element from a TextBody: camera, then a light rig, then an optional
	/// backdrop. Null writes nothing, and raw XML is replayed unchanged.
	/// </summary>
	internal static void WriteTextBody(XmlStreamWriter writer, TextBody body)
	{
		if (body == null)
		{
			return;
		}
		if (body.RawXml != null)
		{
			writer.WriteRawString(body.RawXml);
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301111685), null);
		WriteCamera(writer, body.GetCamera());
		// With a camera but no light rig, a fixed rig element with table-supplied rig and
		// direction values is written in its place. With neither, no rig element appears.
		if (body.GetCamera() != null && body.GetLightRig() == null)
		{
			writer.WriteStartElement(StringTable.Get(-301111513), null);
			writer.WriteEscapedAttribute(StringTable.Get(-301111441), StringTable.Get(-301160448));
			writer.WriteEscapedAttribute(StringTable.Get(-301254704), StringTable.Get(-301371552));
			writer.WriteFullEndElement();
		}
		else
		{
			WriteLightRig(writer, body.GetLightRig());
		}
		if (body.GetBackdrop() != null)
		{
			WriteBackdrop(writer, body.GetBackdrop());
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Uses the same scene layout as WriteTextBody, read from a ThreeDFormat. RawSceneXml takes
	/// precedence, and a format for which HasScene3D is false writes nothing.
	/// </summary>
	internal static void WriteTextThreeD(XmlStreamWriter writer, Aspose.Cells.Drawing.ThreeDFormat format)
	{
		if (format == null)
		{
			return;
		}
		if (format.RawSceneXml != null)
		{
			writer.WriteRawString(format.RawSceneXml);
			return;
		}
		if (!format.HasScene3D())
		{
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301111685), null);
		WriteCamera(writer, format.CameraSettings);
		if (format.CameraSettings != null && format.LightRigSettings == null)
		{
			writer.WriteStartElement(StringTable.Get(-301111513), null);
			writer.WriteEscapedAttribute(StringTable.Get(-301111441), StringTable.Get(-301160448));
			writer.WriteEscapedAttribute(StringTable.Get(-301254704), StringTable.Get(-301371552));
			writer.WriteFullEndElement();
		}
		else
		{
			WriteLightRig(writer, format.LightRigSettings);
		}
		if (format.BackdropSettings != null)
		{
			WriteBackdrop(writer, format.BackdropSettings);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the anchor, normal and up vectors in that order. The anchor's coordinate attributes
	/// have no prefix, while normal and up both prefix theirs with the same table string.
	/// </summary>
	private static void WriteBackdrop(XmlStreamWriter writer, TextInsets backdrop)
	{
		writer.WriteStartElement(StringTable.Get(-301160334), null);
		WriteOffsetVector(writer, backdrop.Anchor, StringTable.Get(-301129197), string.Empty);
		WriteOffsetVector(writer, backdrop.Normal, StringTable.Get(-301404498), StringTable.Get(-301457252));
		WriteOffsetVector(writer, backdrop.Up, StringTable.Get(-301160351), StringTable.Get(-301457252));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// All three coordinates are always written, zeros included; each attribute name is the given
	/// prefix joined to a fixed table suffix.
	/// </summary>
	private static void WriteOffsetVector(XmlStreamWriter writer, OffsetVector vector, string elementName, string attributePrefix)
	{
		writer.WriteStartElement(StringTable.Get(-301131036) + elementName, null);
		writer.WriteEscapedAttribute(attributePrefix + StringTable.Get(-301208323), EnumStringConverter.FormatInteger(vector.X));
		writer.WriteEscapedAttribute(attributePrefix + StringTable.Get(-301255337), EnumStringConverter.FormatInteger(vector.Y));
		writer.WriteEscapedAttribute(attributePrefix + StringTable.Get(-301382564), EnumStringConverter.FormatInteger(vector.Z));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes nothing for a null rig or a rig type of None. Rig type and direction are always
	/// written; the rotation child, with rotation, elevation and distance, appears only when
	/// HasChangeFlag(56) holds.
	/// </summary>
	private static void WriteLightRig(XmlStreamWriter writer, LightingSettings lighting)
	{
		if (lighting == null || lighting.GetRigType() == Aspose.Cells.Drawing.LightRigType.None)
		{
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301111513), null);
		writer.WriteEscapedAttribute(StringTable.Get(-301111441), EnumStringConverter.LightRigTypeToString(lighting.GetRigType()));
		writer.WriteEscapedAttribute(StringTable.Get(-301254704), EnumStringConverter.LightRigDirectionTypeToString(lighting.GetRigDirection()));
		if (lighting.HasChangeFlag(56))
		{
			writer.WriteStartElement(StringTable.Get(-301111351), null);
			writer.WriteEscapedAttribute(StringTable.Get(-301111355), EnumStringConverter.FormatInteger(lighting.GetRotation()));
			writer.WriteEscapedAttribute(StringTable.Get(-301111501), EnumStringConverter.FormatInteger(lighting.GetElevation()));
			writer.WriteEscapedAttribute(StringTable.Get(-301111511), EnumStringConverter.FormatInteger(lighting.GetDistance()));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The preset is always written, field of view under flag 4 and zoom under flag 2. Mask 56 is
	/// the sum of flags 8, 16 and 32 tested inside. When HasFlag(56) holds, the rotation child is
	/// written, and each of its three attributes comes from the matching value or, when that
	/// value's flag is absent, from a fixed table string.
	/// </summary>
	private static void WriteCamera(XmlStreamWriter writer, TextEffects camera)
	{
		if (camera == null)
		{
			return;
		}
		writer.WriteStartElement(StringTable.Get(-301111701), null);
		writer.WriteEscapedAttribute(StringTable.Get(-301127190), EnumStringConverter.FormatCameraPreset(camera.Preset));
		if (camera.HasFlag(4))
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301160360), EnumStringConverter.FormatInteger(camera.FieldOfView));
		}
		if (camera.HasFlag(2))
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301160362), EnumStringConverter.FormatInteger(camera.Zoom));
		}
		if (camera.HasFlag(56))
		{
			writer.WriteStartElement(StringTable.Get(-301111351), null);
			if (camera.HasFlag(8))
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301111355), EnumStringConverter.FormatInteger(camera.Latitude));
			}
			else
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301111355), StringTable.Get(-301355666));
			}
			if (camera.HasFlag(16))
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301111501), EnumStringConverter.FormatInteger(camera.Longitude));
			}
			else
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301111501), StringTable.Get(-301355666));
			}
			if (camera.HasFlag(32))
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301111511), EnumStringConverter.FormatInteger(camera.Revolution));
			}
			else
			{
				writer.WriteEscapedAttribute(StringTable.Get(-301111511), StringTable.Get(-301355666));
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Builds the element name from prefix, a table separator and name, e.g. the color prefix
	/// joined to a modifier name, and writes the value as the element's only attribute.
	/// </summary>
	private static void WritePrefixedValue(XmlStreamWriter writer, string prefix, string name, string value)
	{
		writer.WriteStartElement(prefix + StringTable.Get(-301351153) + name, null);
		writer.WriteEscapedAttribute(StringTable.Get(-301377566), value);
		writer.WriteFullEndElement();
	}
}
