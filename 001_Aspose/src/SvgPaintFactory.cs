/*
 * Turns a node's style attributes into GDI+ brushes and pens on a FilledShape. ApplyStyle sends
 * each name/value pair, first from the semicolon-separated "frs" attribute and then from every
 * plain attribute, to ApplyStyleProperty. That method either sets the fill directly on the shape
 * through ApplyFill or collects stroke and opacity values in a LineFormatSettings. ApplyStyle then
 * uses those settings to set the brush alpha and build a StrokePen. ApplyFill resolves reference
 * values against the shared definitions table into a linear or path gradient brush or a marker
 * group, and parses anything else as a color with ParseColor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
internal sealed class SvgPaintFactory
{
   /// <summary>
   /// Turns length, percentage and plain number strings into floats for stroke widths, opacities,
   /// dash lengths and gradient geometry.
   /// </summary>
   [FieldFlag]
   private readonly UnitConverter unitConverter;
   [FieldFlag]
   private readonly TransformParser transformParser;
   [FieldFlag]
   private SvgPathRenderer renderer;
   /// <summary>
   /// Maps reference ids to definition StyledNodes. GetDefinitions hands this same table to
   /// callers, which fill it; ApplyFill only reads entries, although it appends inherited stops to
   /// the stored nodes.
   /// </summary>
   private readonly Hashtable definitions;
   /// <summary>
   /// Maps lowercase color names to replacement text that ResolveColorName substitutes before the
   /// lookup with Color.FromName.
   /// </summary>
   private readonly Hashtable colorNames;
   /// <summary>
   /// The definitions table starts empty, and the color-name table is filled here before any color
   /// is parsed.
   /// </summary>
   internal SvgPaintFactory(SvgPathRenderer renderer, UnitConverter unitConverter, TransformParser transformParser)
   {
      this.definitions = new Hashtable();
      this.colorNames = new Hashtable();
      this.unitConverter = unitConverter;
      this.transformParser = transformParser;
      this.renderer = renderer;
      this.InitializeColorNames();
   }
   /// <summary>
   /// Returns the live table rather than a copy, so entries a caller adds are visible to later
   /// ApplyFill calls.
   /// </summary>
   public Hashtable GetDefinitions()
   {
      return this.definitions;
   }
   /// <summary>
   /// Builds the shape's fill and stroke from the node. Properties are gathered first, and the
   /// brush and pen are decided only after all of them are read, because opacity and stroke width
   /// can appear after the color they affect.
   /// </summary>
   internal void ApplyStyle(FilledShape shape, StyledNode node, DrawingElement parent, ObjectBase context)
   {
      LineFormatSettings settings = new LineFormatSettings();
      // Line breaks and tabs become spaces, and each declaration is split at ':'. Only the text
      // between the first and second colon is used as the value.
      if (node.GetAttributes().ContainsKey("frs"))
      {
         foreach (string declaration in GeometryHelper.SplitText(node.GetAttributes()["frs"].ToString().Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' '), ";"))
         {
            this.ApplyStyleProperty(declaration.Split(':')[0].Trim(), declaration.Split(':')[1].Trim(), shape, node, settings, parent, context);
         }
      }
      // Plain attributes run after the "frs" declarations, so an attribute sets the same property
      // again and overrides the declaration.
      foreach (object key in node.GetAttributes().Keys)
      {
         this.ApplyStyleProperty(key.ToString().Trim(), node.GetAttributes()[key].ToString().Trim(), shape, node, settings, parent, context);
      }
      // The brush alpha is scaled only when both fill-opacity and opacity are nonzero; otherwise
      // the brush is cleared. Example: alpha 255, fill-opacity 0.5, opacity 0.8 gives (int)(255 *
      // 0.5 * 0.8) = 102.
      if (settings.GradientScaleY != 0f && settings.GradientOffsetX != 0f)
      {
         SolidBrush solidBrush = shape.qkm() as SolidBrush;
         if (shape.qkm() != null && solidBrush != null)
         {
            Color color = solidBrush.Color;
            int alpha = (int)((float)color.A * settings.GradientScaleY * settings.GradientOffsetX);
            solidBrush.Color = Color.FromArgb(alpha, (int)color.R, (int)color.G, (int)color.B);
         }
      }
      else
      {
         // A brush cleared here can still be replaced by the default black fill further down.
         shape.qkl((Brush)null);
      }
      // A pen is built only for a visible stroke whose width is neither 0 nor -1.
      if (settings.IsVisible && settings.adyg != 0f && settings.adyg != -1f)
      {
         Color strokeColor = Color.Transparent;
         // With a stroke opacity between 0 and 1 the line color's alpha is scaled. At 1 or above
         // the color is used as is, and at 0 or below the stroke stays transparent.
         if (settings.GradientScaleX > 0f)
         {
            if (settings.GradientScaleX < 1f)
            {
               strokeColor = Color.FromArgb((int)((float)settings.LineColor.A * settings.GradientScaleX), (int)settings.LineColor.R, (int)settings.LineColor.G, (int)settings.LineColor.B);
            }
            else
            {
               strokeColor = settings.LineColor;
            }
         }
         // The width is multiplied by the absolute value of GradientOffsetY. Example: width 2 with
         // -1.5 gives 3.
         StrokePen pen = new StrokePen(strokeColor, settings.adyg * Math.Abs(settings.GradientOffsetY));
         // GDI+ dash lengths are multiples of the pen width, so each length is divided by the
         // width. This changes the settings' own array in place. Example: width 2 and dashes [4,
         // 2] become [2, 1]. A single-entry array is ignored.
         if (settings.adye.Length > 1)
         {
            float[] dashPattern = settings.adye;
            for (int i = 0; i < dashPattern.Length; i++)
            {
               dashPattern[i] /= settings.adyg;
            }
            pen.bgdt(dashPattern);
         }
         // -1 means no limit was set, so the pen keeps its default.
         if (settings.MiterLimit != -1f)
         {
            pen.bgdz(settings.MiterLimit);
         }
         // The switch picks a DashCap. After it, the same number is also cast straight to LineCap
         // by value and passed to bgds and bgdt.
         if (settings.adyc != -1)
         {
            switch (settings.adyc)
            {
            case 2:
               pen.bgds(DashCap.Round);
               break;
            case 3:
               pen.bgds(DashCap.Triangle);
               break;
            default:
               pen.bgds(DashCap.Flat);
               break;
            }
            pen.bgds((LineCap)settings.adyc);
            pen.bgdt((LineCap)settings.adyc);
         }
         // 0, 1 and 2 select Miter, Round and Bevel; any other value leaves the pen's join
         // unchanged.
         if (settings.adyd != -1)
         {
            switch (settings.adyd)
            {
            case 0:
               pen.bgds(LineJoin.Miter);
               break;
            case 1:
               pen.bgds(LineJoin.Round);
               break;
            case 2:
               pen.bgds(LineJoin.Bevel);
               break;
            }
         }
         shape.qkl(pen);
      }
      // Path, text, textpath, image and imagedata nodes with no fill attribute and no brush fall
      // back to solid black.
      if (!node.GetAttributes().ContainsKey("fill") && shape.qkm() == null && (node.GetText() == "path" || node.GetText() == "text" || node.GetText() == "textpath" || node.GetText() == "image" || node.GetText() == "imagedata"))
      {
         shape.qkl(new SolidBrush(Color.Black));
      }
      ElementDecorator.qqy(shape, node);
   }
   /// <summary>
   /// Applies one style property, either to the shape directly (fill, fill-rule) or to the settings
   /// for ApplyStyle to use. Unrecognized names do nothing.
   /// </summary>
   internal void ApplyStyleProperty(string name, string value, FilledShape shape, StyledNode node, LineFormatSettings settings, DrawingElement parent, ObjectBase context)
   {
      // Empty or "undefined" values are skipped before anything changes, including the fill mode
      // reset below.
      if (string.IsNullOrEmpty(value) || value == "undefined")
      {
         return;
      }
      // Each applied property first resets the fill mode to Winding, before the name is matched.
      shape.qkl(FillMode.Winding);
      if (name != null)
      {
         // The length of the name is a quick first check, and an exact string comparison then
         // confirms the property.
         switch (name.Length)
         {
         case 4:
            if (name == "fill")
            {
               // "inherit" takes the node's "fill-color" attribute, or "white" when that attribute
               // is missing.
               if (value.ToLower() == "inherit")
               {
                  string inherited = (string)node.GetAttributes()["fill-color"];
                  if (inherited == null)
                  {
                     inherited = "white";
                  }
                  value = inherited.Trim();
               }
               this.ApplyFill(shape, node, value, parent, context);
            }
            return;
         case 6:
            if (name == "stroke")
            {
               // Any value other than "none" makes the stroke visible with the parsed color;
               // "none" hides it.
               if (value != "none" && value != string.Empty)
               {
                  settings.IsVisible = true;
                  settings.LineColor = this.ParseColor(value);
                  return;
               }
               settings.IsVisible = false;
            }
            return;
         case 7:
            if (name == "opacity")
            {
               // Parsed with the invariant culture, so "0.5" reads the same on every machine
               // locale.
               settings.GradientOffsetX = Convert.ToSingle(value, CultureInfo.InvariantCulture);
            }
            return;
         case 9:
            // The comparisons are case-sensitive: "evenodd" selects Alternate, and only the exact
            // spelling "noneZero" selects Winding.
            if (name == "fill-rule")
            {
               if (value == "evenodd")
               {
                  shape.qkl(FillMode.Alternate);
                  return;
               }
               if (value == "noneZero")
               {
                  shape.qkl(FillMode.Winding);
               }
            }
            return;
         case 12:
            // Both 12-character names start with a different letter, so the first character is
            // enough to choose between them.
            switch (name[0])
            {
            case 'f':
               if (name == "fill-opacity")
               {
                  settings.GradientScaleY = Convert.ToSingle(value, CultureInfo.InvariantCulture);
               }
               return;
            case 's':
               if (name == "stroke-width")
               {
                  settings.adyg = this.unitConverter.ConvertToPoints(value, "pt", node);
               }
               return;
            default:
               return;
            }
         case 14:
            // Index 7 is the first letter after "stroke-", which tells "stroke-linecap" ('l')
            // apart from "stroke-opacity" ('o').
            switch (name[7])
            {
            case 'l':
               if (name == "stroke-linecap")
               {
                  settings.adyc = this.ParseDashCap(value);
               }
               return;
            case 'o':
               if (name == "stroke-opacity")
               {
                  if (!string.IsNullOrEmpty(value) && value != "undefined")
                  {
                     // Converted with an empty unit, so a plain number such as "0.4" is read as
                     // the opacity factor that ApplyStyle applies to the line color.
                     settings.GradientScaleX = this.unitConverter.ConvertToPoints(value, string.Empty, node);
                  }
               }
               return;
            default:
               return;
            }
         case 15:
            if (name == "stroke-linejoin")
            {
               settings.adyd = this.ParseLineJoin(value);
            }
            return;
         case 16:
            if (name == "stroke-dasharray")
            {
               settings.adye = this.ParseDashArray(value, shape);
            }
            return;
         case 17:
            if (name == "filter-radius-pst")
            {
               // The converted number is truncated toward zero, so 4.9 becomes 4.
               settings.MiterLimit = (float)Math.Truncate((double)this.unitConverter.ConvertToPoints(value, string.Empty, node));
            }
            return;
         default:
            return;
         }
      }
   }
   /// <summary>
   /// Case-sensitive: "round" gives 0, "square" gives 1, "none" gives 2, and anything else also
   /// gives 0.
   /// </summary>
   internal int ParseDashCap(string value)
   {
      if (value == "round")
      {
         return 0;
      }
      if (value == "square")
      {
         return 1;
      }
      if (value == "none")
      {
         return 2;
      }
      return 0;
   }
   /// <summary>
   /// Case-sensitive: "miter" gives 0, "square" gives 1, "round" gives 2, and anything else also
   /// gives 0.
   /// </summary>
   internal int ParseLineJoin(string value)
   {
      if (value == "miter")
      {
         return 0;
      }
      if (value == "square")
      {
         return 1;
      }
      if (value == "round")
      {
         return 2;
      }
      return 0;
   }
   /// <summary>
   /// Parses "none", rgb(), rgba(), #rrggbb, #rgb or a color name into a Color. Prefixes are
   /// checked without regard to case.
   /// </summary>
   internal Color ParseColor(string value)
   {
      Color result = Color.Transparent;
      if (value.ToLower() == "none")
      {
         return Color.Transparent;
      }
      // rgb components are taken as whole numbers with full alpha. "rgb(" never matches an "rgba("
      // value, so the rgba branch below still gets those. Every ")" is removed, not only the last
      // one.
      if (value.ToLower().StartsWith("rgb("))
      {
         value = value.Replace("rgb(", string.Empty);
         if (value.ToLower().EndsWith(")"))
         {
            value = value.Replace(")", string.Empty);
         }
         string[] components = GeometryHelper.SplitTextByDelimiters(value, new string[]
         {
            ","
         });
         result = Color.FromArgb(255, Convert.ToInt32(components[0]), Convert.ToInt32(components[1]), Convert.ToInt32(components[2]));
      }
      else if (value.ToLower().StartsWith("rgba("))
      {
         // The fourth component is a 0 to 1 fraction, scaled to 0 to 255 and truncated. Example:
         // "rgba(255,0,0,0.5)" gives alpha 127.
         value = value.Replace("rgba(", string.Empty);
         if (value.ToLower().EndsWith(")"))
         {
            value = value.Replace(")", string.Empty);
         }
         string[] components = GeometryHelper.SplitTextByDelimiters(value, new string[]
         {
            ","
         });
         result = Color.FromArgb((int)(Convert.ToSingle(components[3], CultureInfo.InvariantCulture) * 255f), Convert.ToInt32(components[0]), Convert.ToInt32(components[1]), Convert.ToInt32(components[2]));
      }
      else if (value.ToLower().StartsWith("#") && value.Length == 7)
      {
         // Each pair of hex digits is one channel. Example: "#1A2B3C" gives 26, 43, 60.
         value = value.Replace("#", string.Empty);
         string[] hexParts = new string[]
         {
            value.Substring(0, 2),
            value.Substring(2, 2),
            value.Substring(4, 2)
         };
         result = Color.FromArgb(255, int.Parse(hexParts[0], NumberStyles.AllowHexSpecifier), int.Parse(hexParts[1], NumberStyles.AllowHexSpecifier), int.Parse(hexParts[2], NumberStyles.AllowHexSpecifier));
      }
      else if (value.ToLower().StartsWith("#") && value.Length == 4)
      {
         value = value.Replace("#", string.Empty);
         string[] hexParts = new string[]
         {
            value.Substring(0, 1),
            value.Substring(1, 1),
            value.Substring(2, 1)
         };
         // Each single hex digit is multiplied by 17 to expand it, because 0xF * 17 = 255.
         // Example: "#F80" gives 255, 136, 0.
         result = Color.FromArgb(255, 17 * int.Parse(hexParts[0], NumberStyles.AllowHexSpecifier), 17 * int.Parse(hexParts[1], NumberStyles.AllowHexSpecifier), 17 * int.Parse(hexParts[2], NumberStyles.AllowHexSpecifier));
      }
      else
      {
         // Anything else is lowercased, passed through the name substitution table, and looked up
         // with Color.FromName.
         result = Color.FromName(this.ResolveColorName(value));
      }
      // Rebuilding from the four components gives a plain ARGB color without the name that
      // Color.FromName attaches.
      return Color.FromArgb((int)result.A, (int)result.R, (int)result.G, (int)result.B);
   }
   /// <summary>
   /// Splits on ',' and ';' and converts each part to points.
   /// </summary>
   internal float[] ParseDashArray(string value, FilledShape shape)
   {
      string[] parts = GeometryHelper.SplitTextByDelimiters(value, new string[]
      {
         ",",
         ";"
      });
      // A lone "undefined" or "none" gives an empty array, which ApplyStyle treats as a solid
      // line.
      if ((parts.Length == 1 && parts[0] == "undefined") || (parts.Length == 1 && parts[0] == "none"))
      {
         return new float[0];
      }
      float[] dashes = new float[parts.Length];
      for (int i = 0; i < parts.Length; i++)
      {
         // Parts are converted with no unit and no node, so units are not resolved against any
         // element.
         dashes[i] = this.unitConverter.ConvertToPoints(parts[i], string.Empty, null);
      }
      return dashes;
   }
   /// <summary>
   /// A fill the renderer recognizes as a reference is resolved against the definitions table; any
   /// other value becomes a solid brush. An unknown id sets nothing, and the shape keeps its
   /// current brush.
   /// </summary>
   internal void ApplyFill(FilledShape shape, StyledNode node, string fill, DrawingElement parent, ObjectBase context)
   {
      if (this.renderer.IsUrlReference(fill))
      {
         string id = this.renderer.ExtractReferenceId(fill);
         if (this.definitions.ContainsKey(id))
         {
            StyledNode gradient = (StyledNode)this.definitions[id];
            // "section" definitions are built as linear gradients.
            if (gradient.GetText() == "section")
            {
               // "extend" names a base definition. Its children are added under keys 0 to n-1,
               // which changes the stored definition node itself.
               if (gradient.GetAttributes().ContainsKey("extend"))
               {
                  string baseId = this.renderer.ExtractReferenceId(gradient.GetAttributes()["extend"].ToString());
                  if (this.definitions.ContainsKey(baseId))
                  {
                     StyledNode baseGradient = (StyledNode)this.definitions[baseId];
                     for (int i = 0; i < baseGradient.GetChildren().Count; i++)
                     {
                        gradient.GetChildren().Add((object)i, (StyledNode)baseGradient.GetChildren()[(object)i]);
                     }
                  }
               }
               ArrayList colors = new ArrayList();
               ArrayList positions = new ArrayList();
               // Children are read by integer keys 0 to Count-1, and only those whose text is
               // "stop" add a color and a position.
               for (int j = 0; j < gradient.GetChildren().Count; j++)
               {
                  if (((StyledNode)gradient.GetChildren()[(object)j]).GetText() == "stop")
                  {
                     StyledNode stop = (StyledNode)gradient.GetChildren()[(object)j];
                     Color stopColor = this.ParseColor(stop.GetAttributes()["color"].ToString());
                     if (stop.GetAttributes().ContainsKey("opacity"))
                     {
                        // The stop's opacity scales the alpha of its parsed color. Example: alpha
                        // 255 with opacity 0.5 gives 127.
                        stopColor = Color.FromArgb((int)((short)((float)stopColor.A * Convert.ToSingle(stop.GetAttributes()["opacity"].ToString(), CultureInfo.InvariantCulture))), (int)stopColor.R, (int)stopColor.G, (int)stopColor.B);
                     }
                     // A percent offset is divided by 100, so "50%" gives 0.5; otherwise the
                     // number is used as a 0 to 1 fraction.
                     float position = stop.GetAttributes()["offset"].ToString().Contains("%") ? (Convert.ToSingle(stop.GetAttributes()["offset"].ToString().Replace("%", string.Empty)) / 100f) : Convert.ToSingle(stop.GetAttributes()["offset"].ToString(), CultureInfo.InvariantCulture);
                     colors.Add(stopColor);
                     positions.Add(position);
                  }
               }
               // With no stops nothing is set and the shape keeps its brush.
               if (positions.Count > 0)
               {
                  // GDI+ requires a blend to start at 0 and end at 1, so the first and last
                  // positions are forced to those values. Example: [0.2, 0.5, 0.9] becomes [0,
                  // 0.5, 1].
                  if ((float)positions[0] != 0f)
                  {
                     positions[0] = 0f;
                  }
                  int count = positions.Count;
                  if (count > 1 && (float)positions[count - 1] != 1f)
                  {
                     positions[count - 1] = 1f;
                  }
                  bool useDefaults = true;
                  float x1 = 0f;
                  float y1 = 0f;
                  float x2 = 0f;
                  float y2 = 0f;
                  // Explicit end points are used only when all four attributes are present. x1
                  // comes from "a", y1 from "fy", x2 from "fx" and y2 from "v".
                  if (gradient.GetAttributes().ContainsKey("a") && gradient.GetAttributes().ContainsKey("fx") && gradient.GetAttributes().ContainsKey("fy") && gradient.GetAttributes().ContainsKey("v"))
                  {
                     x1 = this.unitConverter.ConvertToPoints(gradient.GetAttributes()["a"].ToString(), "a", gradient);
                     y1 = this.unitConverter.ConvertToPoints(gradient.GetAttributes()["fy"].ToString(), "fy", gradient);
                     x2 = this.unitConverter.ConvertToPoints(gradient.GetAttributes()["fx"].ToString(), "fx", gradient);
                     y2 = this.unitConverter.ConvertToPoints(gradient.GetAttributes()["v"].ToString(), "v", gradient);
                     useDefaults = false;
                  }
                  bool outOfRange = false;
                  // The shape's measured bounds place the default and fraction-based end points.
                  RectangleF bounds = this.renderer.MeasureBounds(shape, true);
                  if (gradient.GetAttributes().ContainsKey("gradientUnits") && gradient.GetAttributes()["gradientUnits"].ToString().Trim() == "userSpaceOnUse")
                  {
                     // In user space, missing end points run from the left edge to the right edge
                     // of the bounds at y = 0.
                     if (useDefaults)
                     {
                        x1 = bounds.Left;
                        x2 = bounds.Right;
                     }
                  }
                  else
                  {
                     // Otherwise coordinates are fractions of the bounds. The default runs from
                     // (0,0) to (1,1), diagonally across the box.
                     if (useDefaults)
                     {
                        x2 = 1f;
                        y2 = 1f;
                     }
                     outOfRange = (x1 < 0f || x1 > 1f || y1 < 0f || y1 > 1f || x2 < 0f || x2 > 1f || y2 < 0f || y2 > 1f);
                     if (!outOfRange)
                     {
                        // Example: bounds with Left 10 and Width 100 and x1 = 0.25 give 10 + 100 *
                        // 0.25 = 35.
                        x1 = bounds.Left + bounds.Width * x1;
                        y1 = bounds.Top + bounds.Height * y1;
                        x2 = bounds.Left + bounds.Width * x2;
                        y2 = bounds.Top + bounds.Height * y2;
                     }
                  }
                  // A fraction outside 0 to 1 gives a solid fill instead of a gradient: the first
                  // stop color when there are several stops, otherwise white.
                  if (outOfRange)
                  {
                     Color fallbackColor = Color.White;
                     if (colors.Count > 1)
                     {
                        fallbackColor = (Color)colors[0];
                     }
                     shape.qkl(new SolidBrush(fallbackColor));
                     return;
                  }
                  // The two end colors are required by the constructor, but InterpolationColors
                  // replaces them with the full stop list. TileFlipX mirrors the gradient beyond
                  // the end points.
                  LinearGradientBrush linearBrush = new LinearGradientBrush(new PointF(x1, y1), new PointF(x2, y2), (Color)colors[0], (Color)colors[colors.Count - 1])
                  {
                     InterpolationColors = new ColorBlend
                     {
                        Colors = (Color[])colors.ToArray(typeof(Color)),
                        Positions = (float[])positions.ToArray(typeof(float))
                     },
                     WrapMode = WrapMode.TileFlipX
                  };
                  // The transform attribute replaces the brush's transform with the matrix
                  // returned by transformParser.adjc.
                  if (gradient.GetAttributes().ContainsKey("transform"))
                  {
                     linearBrush.Transform = this.transformParser.adjc(gradient.GetAttributes()["transform"].ToString());
                  }
                  shape.qkl(linearBrush);
                  return;
               }
            }
            else if (gradient.GetText() == "radialGradient")
            {
               if (gradient.GetAttributes().ContainsKey("extend"))
               {
                  string baseId = this.renderer.ExtractReferenceId(gradient.GetAttributes()["extend"].ToString());
                  if (this.definitions.ContainsKey(baseId))
                  {
                     StyledNode baseGradient = (StyledNode)this.definitions[baseId];
                     for (int k = 0; k < baseGradient.GetChildren().Count; k++)
                     {
                        gradient.GetChildren().Add((object)k, (StyledNode)baseGradient.GetChildren()[(object)k]);
                     }
                  }
               }
               RectangleF bounds = this.renderer.MeasureBounds(shape, true);
               // The center defaults to the middle of the bounds. The radius defaults to the same
               // 50% measure used for the horizontal offset.
               float centerX = bounds.X + this.unitConverter.PercentToPoints(bounds, 50f, false);
               float centerY = bounds.Y + this.unitConverter.PercentToPoints(bounds, 50f, true);
               float radius = this.unitConverter.PercentToPoints(bounds, 50f, false);
               float focusX = 0f;
               float focusY = 0f;
               // "fx" and "fy" move the gradient center; the focus comes only from "pull-x" and
               // "pull-y" below.
               if (gradient.GetAttributes().ContainsKey("fx"))
               {
                  centerX = this.unitConverter.ConvertToPointsWithSize(gradient.GetAttributes()["fx"].ToString(), "cx", node, bounds.Size);
               }
               if (gradient.GetAttributes().ContainsKey("fy"))
               {
                  centerY = this.unitConverter.ConvertToPointsWithSize(gradient.GetAttributes()["fy"].ToString(), "cy", node, bounds.Size);
               }
               if (gradient.GetAttributes().ContainsKey("pull-x"))
               {
                  focusX = this.unitConverter.ConvertToPointsWithSize(gradient.GetAttributes()["pull-x"].ToString(), "cx", node, bounds.Size);
               }
               if (gradient.GetAttributes().ContainsKey("pull-y"))
               {
                  focusY = this.unitConverter.ConvertToPointsWithSize(gradient.GetAttributes()["pull-y"].ToString(), "cy", node, bounds.Size);
               }
               // "r" is converted with the "pt" unit against the bounds size.
               if (gradient.GetAttributes().ContainsKey("r"))
               {
                  radius = this.unitConverter.ConvertToPointsWithSize(gradient.GetAttributes()["r"].ToString(), "pt", node, bounds.Size);
               }
               ArrayList stops = new ArrayList();
               ArrayList positions = new ArrayList();
               for (int l = 0; l < gradient.GetChildren().Count; l++)
               {
                  if (((StyledNode)gradient.GetChildren()[(object)l]).GetText() == "stop")
                  {
                     OverlayStyle stopStyle = new OverlayStyle();
                     StyledNode stop = (StyledNode)gradient.GetChildren()[(object)l];
                     // A position is added only when a stop has an offset, while every stop adds a
                     // style, so the two lists can differ in length.
                     if (stop.GetAttributes().ContainsKey("offset"))
                     {
                        if (stop.GetAttributes()["offset"].ToString().Contains("%"))
                        {
                           positions.Add(Convert.ToSingle(stop.GetAttributes()["offset"].ToString().Replace("%", string.Empty)) / 100f);
                        }
                        else
                        {
                           positions.Add(Convert.ToSingle(stop.GetAttributes()["offset"].ToString(), CultureInfo.InvariantCulture));
                        }
                     }
                     if (stop.GetAttributes().ContainsKey("color"))
                     {
                        stopStyle.BackColor = this.ParseColor(stop.GetAttributes()["color"].ToString());
                     }
                     if (stop.GetAttributes().ContainsKey("opacity"))
                     {
                        stopStyle.Opacity = Convert.ToSingle(stop.GetAttributes()["opacity"].ToString(), CultureInfo.InvariantCulture);
                     }
                     stops.Add(stopStyle);
                  }
               }
               // Only the colors are reversed; positions keep their order. A path gradient blend
               // runs from the boundary at 0 to the center at 1. Example: stops red 0, green 0.3,
               // blue 1 become blue at the boundary, green at 0.3 and red at the center.
               stops.Reverse();
               FilledShape gradientShape = null;
               // The node can point to a definition whose first path child gives the gradient's
               // outline.
               if (node.GetAttributes().ContainsKey("fill-gradient-ref"))
               {
                  string shapeId = this.renderer.ExtractReferenceId(node.GetAttributes()["fill-gradient-ref"].ToString());
                  if (this.definitions.ContainsKey(shapeId))
                  {
                     StyledNode shapeNode = (StyledNode)this.definitions[shapeId];
                     gradientShape = this.FindPathShape(shapeNode);
                  }
               }
               Matrix gradientTransform = null;
               if (gradient.GetAttributes().ContainsKey("transform"))
               {
                  Matrix parsed = this.transformParser.adjc(gradient.GetAttributes()["transform"].ToString());
                  // The brush gets its own Matrix built from the six parsed elements.
                  gradientTransform = new Matrix(parsed.Elements[0], parsed.Elements[1], parsed.Elements[2], parsed.Elements[3], parsed.Elements[4], parsed.Elements[5]);
               }
               // With no referenced path outline, a full 0 to 360 degree ellipse of size 2r by 2r
               // around the center is used. Example: center (50, 40) and r 20 give an origin of
               // (30, 20) and a size of 40 by 40.
               if (gradientShape == null)
               {
                  ShapePath2 circlePath = new ShapePath2();
                  ArcData arc = new ArcData();
                  arc.bxem(new PointF(centerX - radius, centerY - radius));
                  arc.bxem(new SizeF(radius * 2f, radius * 2f));
                  arc.bxep(0f);
                  arc.bxet(360f);
                  circlePath.AddSegments(arc);
                  circlePath.Closed(true);
                  gradientShape = new FilledShape();
                  gradientShape.ahqk(circlePath);
               }
               // The focus values become the brush's FocusScales.
               shape.qkl(this.CreatePathGradientBrush(centerX, centerY, focusX, focusY, (OverlayStyle[])stops.ToArray(typeof(OverlayStyle)), (float[])positions.ToArray(typeof(float)), gradientShape, gradientTransform));
               return;
            }
            else if (gradient.GetText() == "marker")
            {
               // A marker is not a fill. Each of its children is rendered into a new group, with
               // the bounds gathered by reference, the group is added to the parent, and the
               // shape's brush is left unchanged.
               DrawingElement markerGroup = new DrawingElement();
               RectangleF markerBounds = default(RectangleF);
               foreach (object key in gradient.GetChildren().Keys)
               {
                  this.renderer.GetDocument().bkrb((StyledNode)gradient.GetChildren()[key], markerGroup, ref markerBounds, false, true, context);
               }
               parent.ahqk(markerGroup);
            }
         }
      }
      else
      {
         // A plain color value, so "none" gives a transparent solid brush.
         shape.qkl(new SolidBrush(this.ParseColor(fill)));
      }
   }
   /// <summary>
   /// Renders the shape to a GDI+ path and builds a clamped path gradient from it. stops and
   /// positions are read index by index.
   /// </summary>
   internal Brush CreatePathGradientBrush(float centerX, float centerY, float focusX, float focusY, OverlayStyle[] stops, float[] positions, FilledShape shape, Matrix transform)
   {
      PointF center = new PointF(centerX, centerY);
      // A separate DocumentRenderer walks the shape to produce the GraphicsPath that way()
      // returns; this path is the gradient's boundary.
      DocumentRenderer pathRenderer = new DocumentRenderer(new DefaultRenderHandler());
      shape.Accept(pathRenderer);
      PathGradientBrush pathBrush = new PathGradientBrush(pathRenderer.way())
      {
         CenterPoint = center,
         FocusScales = new PointF(focusX, focusY),
         WrapMode = WrapMode.Clamp
      };
      // Without a transform the brush keeps its default identity matrix.
      if (transform != null)
      {
         pathBrush.Transform = transform;
      }
      ColorBlend blend = new ColorBlend(stops.Length);
      for (int i = 0; i < stops.Length; i++)
      {
         OverlayStyle stop = stops[i];
         // Only the stop's Opacity sets the alpha, and any alpha in BackColor is dropped. Example:
         // opacity 0.4 gives Math.Round(102.0) = 102.
         blend.Colors[i] = Color.FromArgb((int)Math.Round((double)(stop.Opacity * 255f)), (int)stop.BackColor.R, (int)stop.BackColor.G, (int)stop.BackColor.B);
         blend.Positions[i] = positions[i];
      }
      pathBrush.InterpolationColors = blend;
      return pathBrush;
   }
   /// <summary>
   /// Returns the path group for the first child whose text is "path", in the order the collection
   /// enumerates its keys, or null when there is none.
   /// </summary>
   private FilledShape FindPathShape(StyledNode gradientNode)
   {
      foreach (object key in gradientNode.GetChildren().Keys)
      {
         StyledNode child = (StyledNode)gradientNode.GetChildren()[key];
         if (child != null && child.GetText() == "path")
         {
            return this.renderer.BuildPathGroup(child);
         }
      }
      return null;
   }
   /// <summary>
   /// The table has a single entry.
   /// </summary>
   private void InitializeColorNames()
   {
      this.colorNames.Add("maroon", "#B03060");
   }
   /// <summary>
   /// Lowercases the value, then replaces each table key wherever it appears as a substring.
   /// </summary>
   private string ResolveColorName(string value)
   {
      value = value.ToLower();
      foreach (object key in this.colorNames.Keys)
      {
         value = value.Replace(key.ToString(), (string)this.colorNames[key]);
      }
      return value;
   }
}
