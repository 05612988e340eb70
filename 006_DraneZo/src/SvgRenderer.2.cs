/*
 * Turns a document node's presentation attributes into the fill brush and stroke pen of a
 * ClipPath. RenderElement collects attribute pairs and passes each one through ApplyStyleProperty.
 * That method writes into a shared RenderStyle or onto the path itself. RenderElement then builds
 * the pen and adjusts fill opacity from the collected values. Paint values become a solid color
 * through ParseColor, or, for url(#...) references, a linear gradient, radial gradient or pattern
 * brush built from a node looked up in elementsById. RasterizeGradient, CreateRadialBrush and
 * CreateColorBlend build GDI+ path-gradient brushes and bake them into image brushes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;

internal sealed class SvgRenderer
{
	/// <summary>
	/// Values compared with a node's crad; when no brush was set, a listed node gets a default
	/// black fill.
	/// </summary>
	private List<string> filledElementNames;
	/// <summary>
	/// Filled once by the static constructor and used to split a clip-path value into tokens at
	/// whitespace and line breaks.
	/// </summary>
	internal static string[] Separators;
	/// <summary>
	/// Target of every url(#...) and xlink:href lookup. Gradient nodes taken from it are changed in
	/// place when template attributes and children are merged into them.
	/// </summary>
	private readonly Dictionary<string, DocumentNode3> elementsById;
	private readonly LengthParser lengthParser;
	private readonly GeometryFactory geometryFactory;
	/// <summary>
	/// exwz turns a reference string into the key used with elementsById, exxd supplies a path's
	/// bounds, and exwm renders pattern children.
	/// </summary>
	private ElementHandlers handlers;
	static SvgRenderer()
	{
		// "\r\n" is listed before "\r" and "\n" so a Windows line break is consumed as one
		// separator.
		SvgRenderer.Separators = new string[]
		{
			"\r\n",
			"\r",
			"\n",
			" "
		};
	}
	public Dictionary<string, DocumentNode3> GetElementsById()
	{
		// Returns the live dictionary, so changes made by callers are seen by later paint lookups.
		return this.elementsById;
	}
	/// <summary>
	/// Compares by reference, so a distinct but equal node counts as absent. Template merging uses
	/// this so a gradient resolved more than once does not collect the same child twice.
	/// </summary>
	private static bool HasChild(DocumentNode3 parent, DocumentNode3 child)
	{
		for (int i = 0; i < parent.craz().Count; i++)
		{
			if (object.ReferenceEquals(parent.craz()[i], child))
			{
				return true;
			}
		}
		return false;
	}
	internal void RenderElement(ClipPath path, DocumentNode3 node, SizeF size, ElementGroup group)
	{
		// Fields no attribute touches keep RenderStyle's initial values, which the checks below
		// compare against 0 and -1.
		RenderStyle style = new RenderStyle();
		// Any exception ends the method silently, so a failure in an early attribute also skips
		// the opacity, pen and default-fill steps after it.
		try
		{
			// A clip-path value is read as an inline list of "name:value" tokens. For example,
			// "opacity:0.5 stroke:red" gives two ApplyStyleProperty calls. A token without ':'
			// makes array3[1] throw, which ends the method.
			if (node.cqzx.ContainsKey("clip-path"))
			{
				string text = node.cqzx["clip-path"];
				string[] array = text.Split(SvgRenderer.Separators, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < array.Length; i++)
				{
					string text2 = array[i];
					char[] separator = new char[]
					{
						':'
					};
					string[] array3 = text2.Split(separator);
					this.ApplyStyleProperty(array3[0].Trim(), array3[1].Trim(), path, node, size, style, group);
				}
			}
			// When the node's __n3eb748127240890b739287f0 result has crad "ruby", that node's
			// attributes are applied instead of this node's own, though this node is still passed
			// along.
			if (node.__n3eb748127240890b739287f0() != null && node.__n3eb748127240890b739287f0().crad == "ruby")
			{
				foreach (KeyValuePair<string, string> current in node.__n3eb748127240890b739287f0().cqzx)
				{
					this.ApplyStyleProperty(current.Key.Trim(), current.Value.Trim(), path, node, size, style, group);
				}
			}
			else
			{
				foreach (KeyValuePair<string, string> current2 in node.cqzx)
				{
					this.ApplyStyleProperty(current2.Key.Trim(), current2.Value.Trim(), path, node, size, style, group);
				}
			}
			// A nonzero dctb scales the existing brush; a zero dctb clears the fill entirely.
			if (style.dctb != 0f)
			{
				if (path.__naad3121556282168096460d4() != null)
				{
					SolidBrush solidBrush = path.__naad3121556282168096460d4() as SolidBrush;
					if (solidBrush != null)
					{
						// Scales only the first color component and keeps the other three. For
						// example, 255 with dctb 0.5 becomes 127.
						solidBrush.brff(new ArgbColor((int)(solidBrush.brfe().bpzp() * style.dctb), solidBrush.brfe().bpzq(), solidBrush.brfe().bpzr(), solidBrush.brfe().bpzs()));
					}
					else
					{
						// Brushes other than SolidBrush receive the opacity through cyqh instead
						// of a rebuilt color.
						path.__naad3121556282168096460d4().cyqh(style.dctb);
					}
				}
			}
			else
			{
				path.__n32db76235a4b915392117eaf(null);
			}
			// A stroke is built only when a stroke color was accepted (dcsu) and the width dcsz is
			// nonzero.
			if (style.dcsu && !style.dcsz.Equals(0f))
			{
				ArgbColor color = style.dcst;
				// The stroke opacity dcta scales only the first component of the stroke color, and
				// only when it is nonzero.
				if (style.dcta != 0f)
				{
					color = new ArgbColor((int)(style.dcst.bpzp() * style.dcta), style.dcst.bpzq(), style.dcst.bpzr(), style.dcst.bpzs());
				}
				// The width is multiplied by the absolute value of dctc, so a negative dctc gives
				// the same width as a positive one.
				LinePen pen = new LinePen(color, style.dcsz * (float)Math.Abs(style.dctc));
				// A dash array is applied only when it has at least two entries; "none" yields an
				// empty array and keeps the line solid.
				if (style.dcsx.Length > 1)
				{
					pen.btev(style.dcsx);
					pen.btex(true);
				}
				// -1 marks an unset dash offset, which leaves the pen's own value unchanged.
				if (style.dcsy != -1f)
				{
					pen.btep(style.dcsy);
				}
				if (style.dcsv != -1)
				{
					// The codes come from ParseCapStyle (0 butt, 1 square, 2 round). Only 2
					// selects a round dash cap; 1 and 0 give Flat, and 3 would give Triangle.
					int capStyle = style.dcsv;
					if (capStyle != 1)
					{
						if (capStyle != 2)
						{
							if (capStyle != 3)
							{
								pen.bter(DashCap.Flat);
							}
							else
							{
								pen.bter(DashCap.Triangle);
							}
						}
						else
						{
							pen.bter(DashCap.Round);
						}
					}
					else
					{
						pen.bter(DashCap.Flat);
					}
					// The same code is cast straight to LineCap. This works because System.Drawing
					// numbers Flat, Square and Round as 0, 1 and 2, matching ParseCapStyle; for
					// example, "round" gives 2, which is LineCap.Round.
					pen.btef((LineCap)style.dcsv);
					pen.bteh((LineCap)style.dcsv);
				}
				if (style.dcsw != -1)
				{
					// Codes from ParseJoinStyle; any other value leaves the pen's join unchanged.
					switch (style.dcsw)
					{
					case 0:
						pen.btej(LineJoin.Miter);
						break;
					case 1:
						pen.btej(LineJoin.Round);
						break;
					case 2:
						pen.btej(LineJoin.Bevel);
						break;
					}
				}
				path.__n46af3469c95d1f22e2071365(pen);
			}
			// A default fill is added only when no brush exists, the node has neither a clip nor
			// an opacity attribute, its crad is listed and opacity is nonzero. For example, dctb 1
			// gives opaque black (alpha 255).
			if (path.__naad3121556282168096460d4() == null)
			{
				if (!node.cqzx.ContainsKey("clip"))
				{
					if (!node.cqzx.ContainsKey("opacity"))
					{
						if (this.filledElementNames.Contains(node.crad) && style.dctb != 0f)
						{
							path.__n32db76235a4b915392117eaf(new SolidBrush(new ArgbColor((int)(255f * style.dctb), 0, 0, 0)));
						}
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// Dispatches one attribute by name. Values either land in the shared RenderStyle, which
	/// RenderElement reads after all attributes are applied, or go straight onto the path.
	/// Exceptions are swallowed, so a malformed value only drops that one attribute.
	/// </summary>
	internal void ApplyStyleProperty(string name, string value, ClipPath path, DocumentNode3 node, SizeF size, RenderStyle style, ElementGroup group)
	{
		string key = name;
		try
		{
			if (key == null)
			{
				return;
			}
			// The name table is static and built lazily on first use, then shared by every
			// renderer instance.
			if (ResourceTables.ResourceTable04 == null)
			{
				ResourceTables.ResourceTable04 = new Dictionary<string, int>(12)
				{
					{
						"clip",
						0
					},
					{
						"opacity",
						1
					},
					{
						"fill-rule",
						2
					},
					{
						"fill-opacity",
						3
					},
					{
						"stroke",
						4
					},
					{
						"stroke-dasharray",
						5
					},
					{
						"stroke-dashoffset",
						6
					},
					{
						"stroke-linecap",
						7
					},
					{
						"stroke-linejoin",
						8
					},
					{
						"stroke-miterlimit",
						12
					},
					{
						"stroke-opacity",
						9
					},
					{
						"stroke-width",
						11
					}
				};
			}
			int num;
			// Names missing from the table are ignored without error.
			if (ResourceTables.ResourceTable04.TryGetValue(key, out num))
			{
				switch (num)
				{
				case 0:
					// A clip value other than "none" is resolved as a paint, the same way a fill
					// value would be.
					if (value != "none")
					{
						this.ApplyPaintServer(path, node, value, size, group);
					}
					break;
				case 1:
					// Both opacity and fill-opacity write dctb, so whichever is applied later
					// wins.
					style.dctb = SvgRenderer.ParseNumber(value);
					break;
				case 2:
					// Only "evenodd" changes the fill mode; any other value keeps the path's
					// current mode.
					if (value == "evenodd")
					{
						path.crum(FillMode.Alternate);
					}
					break;
				case 3:
				{
					float opacity = SvgRenderer.ParseNumber(value);
					style.dctb = opacity;
					break;
				}
				case 4:
					// An empty string or "none" turns the stroke off; anything else is parsed as a
					// color, and unreadable colors come back transparent.
					if (value != "none" && value != string.Empty)
					{
						style.dcsu = true;
						style.dcst = BrushFactory.gpar(this.ParseColor(value));
					}
					else
					{
						style.dcsu = false;
					}
					break;
				case 5:
					style.dcsx = this.ParseDashArray(value, path, size);
					break;
				case 6:
					// The offset is truncated toward zero; for example, 2.7 becomes 2.
					style.dcsy = (float)Math.Truncate((double)this.lengthParser.gimi(value, string.Empty, node));
					break;
				case 7:
					style.dcsv = this.ParseCapStyle(value);
					break;
				case 8:
					style.dcsw = this.ParseJoinStyle(value);
					break;
				case 9:
					style.dcta = SvgRenderer.ParseNumber(value);
					break;
				case 10:
					style.dcsz = this.lengthParser.gimi(value, "vw", node);
					break;
				case 11:
					// The stroke width is stored on the path's __n1b7fb5b2a95449ae9b58c452 object,
					// not in the RenderStyle.
					path.__n1b7fb5b2a95449ae9b58c452().bwdu("stroke-width", Formatter.ewbc(value));
					break;
				}
			}
		}
		catch (Exception)
		{
		}
	}
	/// <summary>
	/// The returned codes line up with System.Drawing.LineCap values, which RenderElement relies on
	/// when casting. Unknown keywords fall back to 0, the same as butt.
	/// </summary>
	internal int ParseCapStyle(string value)
	{
		if (value == "butt")
		{
			return 0;
		}
		if (value == "round")
		{
			return 2;
		}
		if (value == "square")
		{
			return 1;
		}
		return 0;
	}
	/// <summary>
	/// RenderElement maps 0, 1 and 2 to Miter, Round and Bevel; unknown keywords give 0, which is
	/// miter.
	/// </summary>
	internal int ParseJoinStyle(string value)
	{
		if (value == "miter")
		{
			return 0;
		}
		if (value == "round")
		{
			return 1;
		}
		if (value == "bevel")
		{
			return 2;
		}
		return 0;
	}
	/// <summary>
	/// Accepts "none", rgb(...) lists, three-digit, six-digit and eight-digit hex forms, and color
	/// names. Any parse error is caught and leaves the result transparent.
	/// </summary>
	internal Color ParseColor(string value)
	{
		Color result = Color.Transparent;
		if (value.ToLower() == "none")
		{
			return Color.Transparent;
		}
		try
		{
			string text = value.ToLower();
			if (text.StartsWith("rgb("))
			{
				// Strips the "rgb(" prefix and every ")" character. Surrounding spaces can stay,
				// because Convert.ToInt32 tolerates leading and trailing whitespace.
				text = text.Replace("rgb(", string.Empty);
				if (text.EndsWith(")"))
				{
					text = text.Replace(")", string.Empty);
				}
				string[] array = text.Split(new string[]
				{
					","
				}, StringSplitOptions.RemoveEmptyEntries);
				// Turns entries like "50%" into 127. With fewer than three parts, or a part
				// outside 0–255, the call below throws and the color stays transparent.
				SvgRenderer.ConvertPercentages(array);
				result = Color.FromArgb(255, Convert.ToInt32(array[0]), Convert.ToInt32(array[1]), Convert.ToInt32(array[2]));
			}
			else
			{
				if (text.StartsWith("#"))
				{
					// Nine characters are read as #RRGGBBAA, taking alpha from the last pair; for
					// example, "#ff000080" gives alpha 128 with red 255.
					if (text.Length == 9)
					{
						result = Color.FromArgb(int.Parse(text.Substring(7, 2), NumberStyles.AllowHexSpecifier), int.Parse(text.Substring(1, 2), NumberStyles.AllowHexSpecifier), int.Parse(text.Substring(3, 2), NumberStyles.AllowHexSpecifier), int.Parse(text.Substring(5, 2), NumberStyles.AllowHexSpecifier));
					}
					if (text.Length == 7)
					{
						result = Color.FromArgb(255, int.Parse(text.Substring(1, 2), NumberStyles.AllowHexSpecifier), int.Parse(text.Substring(3, 2), NumberStyles.AllowHexSpecifier), int.Parse(text.Substring(5, 2), NumberStyles.AllowHexSpecifier));
					}
					else
					{
						if (text.Length == 4)
						{
							// Each short-form digit is multiplied by 17 to fill a byte; for
							// example, "#f80" gives 255, 136, 0.
							result = Color.FromArgb(255, 17 * int.Parse(text.Substring(1, 1), NumberStyles.AllowHexSpecifier), 17 * int.Parse(text.Substring(2, 1), NumberStyles.AllowHexSpecifier), 17 * int.Parse(text.Substring(3, 1), NumberStyles.AllowHexSpecifier));
						}
					}
				}
				else
				{
					// Color.FromName returns an all-zero color for unknown names, so an
					// unrecognised name comes out as opaque black here.
					Color color = Color.FromName(text);
					result = Color.FromArgb((int)color.R, (int)color.G, (int)color.B);
				}
			}
		}
		catch
		{
		}
		// Rebuilds the color from its four components so the returned value carries no name.
		return Color.FromArgb((int)result.A, (int)result.R, (int)result.G, (int)result.B);
	}
	internal float[] ParseDashArray(string value, ClipPath path, SizeF size)
	{
		// Entries are split on commas and on a second separator from StringTable2, with empty
		// entries dropped. A lone "none" yields an empty array.
		string[] array = value.Split(new string[]
		{
			StringTable2.ezih(936672945),
			","
		}, StringSplitOptions.RemoveEmptyEntries);
		if (array.Length == 1 && array[0] == "none")
		{
			return new float[0];
		}
		float[] array3 = new float[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			// Each entry is resolved as a length without a node context.
			array3[i] = this.lengthParser.gimi(array[i], string.Empty, null);
		}
		return array3;
	}
	internal void ApplyPaintServer(ClipPath path, DocumentNode3 node, string value, SizeF size, ElementGroup group)
	{
		// A url(#...) value selects a paint-server node; any other value becomes a solid color
		// brush. A reference to a missing id leaves the fill unchanged.
		if (value.StartsWith("url(#"))
		{
			string key = this.handlers.exwz(value);
			if (this.elementsById.ContainsKey(key))
			{
				DocumentNode3 gradient = this.elementsById[key];
				if (gradient.crad == "linearGradient")
				{
					// Template merge: children other than path that are not already present are
					// appended, and attributes absent here are copied. The gradient's own
					// attributes therefore win, and the merged node keeps the additions for later
					// calls.
					if (gradient.cqzx.ContainsKey("xlink:href"))
					{
						string key2 = this.handlers.exwz(gradient.cqzx["xlink:href"]);
						if (this.elementsById.ContainsKey(key2))
						{
							DocumentNode3 template = this.elementsById[key2];
							for (int num = 0; num < template.craz().Count; num++)
							{
								if (template.craz()[num].crad != "path" && !SvgRenderer.HasChild(gradient, template.craz()[num]))
								{
									gradient.craz().Add(template.craz()[num]);
								}
							}
							foreach (KeyValuePair<string, string> current in template.cqzx)
							{
								if (!gradient.cqzx.ContainsKey(current.Key))
								{
									gradient.cqzx.Add(current.Key, current.Value);
								}
							}
						}
					}
					// A stop without stop-color takes ArgbColor.bpuf. stop-opacity scales only the
					// first component; for example, "50%" turns 255 into 127. A stop without
					// offset throws, which the caller absorbs and leaves the fill unchanged.
					List<GradientStop2> stops = new List<GradientStop2>();
					for (int i = 0; i < gradient.craz().Count; i++)
					{
						if (gradient.craz()[i].crad == "stop")
						{
							DocumentNode3 stop = gradient.craz()[i];
							string stopColor;
							ArgbColor pixelColor;
							if (stop.cqzx.TryGetValue("stop-color", out stopColor))
							{
								pixelColor = ArgbColor.bpzm(this.ParseColor(stopColor));
							}
							else
							{
								pixelColor = ArgbColor.bpuf;
							}
							if (stop.cqzx.ContainsKey("stop-opacity"))
							{
								pixelColor = new ArgbColor((int)(short)(pixelColor.bpzp() * SvgRenderer.ParseNumber(stop.cqzx["stop-opacity"])), pixelColor.bpzq(), pixelColor.bpzr(), pixelColor.bpzs());
							}
							float offset = SvgRenderer.ParseNumber(stop.cqzx["offset"]);
							stops.Add(new GradientStop2(pixelColor, offset));
						}
					}
					// With no stops, the fill stays as it was.
					if (stops.Count > 0)
					{
						RectangleF bounds = this.handlers.exxd(path);
						string text2 = string.Empty;
						string text3 = string.Empty;
						string text4 = string.Empty;
						string text5 = string.Empty;
						gradient.cqzx.TryGetValue("x1", out text2);
						gradient.cqzx.TryGetValue("x2", out text3);
						gradient.cqzx.TryGetValue("y1", out text4);
						gradient.cqzx.TryGetValue("y2", out text5);
						PointF pointF;
						PointF point;
						RectangleF rect;
						// Absolute coordinates are used only when all four are present and
						// gradientUnits is userSpaceOnUse.
						if (!string.IsNullOrEmpty(text2) && !string.IsNullOrEmpty(text3) && !string.IsNullOrEmpty(text4) && !string.IsNullOrEmpty(text5) && gradient.cqzx.ContainsKey("gradientUnits") && gradient.cqzx["gradientUnits"].Equals("userSpaceOnUse"))
						{
							float x = this.lengthParser.gimi(text2, "x1", gradient);
							float y = this.lengthParser.gimi(text4, "y1", gradient);
							float x2 = this.lengthParser.gimi(text3, "x2", gradient);
							float y2 = this.lengthParser.gimi(text5, "y2", gradient);
							pointF = new PointF(x, y);
							point = new PointF(x2, y2);
							rect = RectangleF.FromLTRB(pointF.X, pointF.Y, point.X, point.Y);
						}
						else if ((!string.IsNullOrEmpty(text2) || !string.IsNullOrEmpty(text3)) && (!string.IsNullOrEmpty(text4) || !string.IsNullOrEmpty(text5)))
						{
							float startX;
							float endX;
							float startY;
							float endY;
							if (!string.IsNullOrEmpty(text2))
							{
								startX = bounds.X + bounds.Width * SvgRenderer.ParseNumber(text2);
							}
							else
							{
								startX = bounds.X;
							}
							if (!string.IsNullOrEmpty(text3))
							{
								endX = bounds.X + bounds.Width * SvgRenderer.ParseNumber(text3);
							}
							else
							{
								endX = bounds.X;
							}
							if (!string.IsNullOrEmpty(text4))
							{
								startY = bounds.Y + bounds.Height * SvgRenderer.ParseNumber(text4);
							}
							else
							{
								startY = bounds.Y;
							}
							if (!string.IsNullOrEmpty(text5))
							{
								endY = bounds.Y + bounds.Height * SvgRenderer.ParseNumber(text5);
							}
							else
							{
								endY = bounds.Y;
							}
							pointF = new PointF(startX, startY);
							point = new PointF(endX, endY);
							rect = RectangleF.FromLTRB(pointF.X, pointF.Y, point.X, point.Y);
						}
						else
						{
							// The fallback is a horizontal ramp across the bounds at y 0, with a
							// zero-height rectangle.
							pointF = new PointF(bounds.Left, 0f);
							point = new PointF(bounds.Right, 0f);
							rect = RectangleF.FromLTRB(pointF.X, pointF.Y, point.X, pointF.Y);
						}
						// The constructor takes the first and last stop colors; the full stop list
						// is set afterwards, and TileFlipX mirrors the ramp past its ends.
						LinearGradientBrush linearBrush = new LinearGradientBrush(pointF, point, stops[0].eowy(), stops[stops.Count - 1].eowy());
						linearBrush.fybw(rect);
						linearBrush.bxrg(stops.ToArray());
						linearBrush.crxs(WrapMode.TileFlipX);
						if (gradient.cqzx.ContainsKey("gradientTransform"))
						{
							linearBrush.crxq(ImageHelper.flrh(this.geometryFactory.cpnm(gradient.cqzx["gradientTransform"], size)));
						}
						path.__n32db76235a4b915392117eaf(linearBrush);
					}
				}
				// The radial gradient is checked separately, not as part of the linear branch.
				// Unlike the linear merge, this template merge also copies path children.
				if (gradient.crad == "radialGradient")
				{
					if (gradient.cqzx.ContainsKey("xlink:href"))
					{
						string key3 = this.handlers.exwz(gradient.cqzx["xlink:href"]);
						if (this.elementsById.ContainsKey(key3))
						{
							DocumentNode3 template2 = this.elementsById[key3];
							for (int j = 0; j < template2.craz().Count; j++)
							{
								if (!SvgRenderer.HasChild(gradient, template2.craz()[j]))
								{
									gradient.craz().Add(template2.craz()[j]);
								}
							}
							foreach (KeyValuePair<string, string> current2 in template2.cqzx)
							{
								if (!gradient.cqzx.ContainsKey(current2.Key))
								{
									gradient.cqzx.Add(current2.Key, current2.Value);
								}
							}
						}
					}
					// With userSpaceOnUse, lengths resolve against an empty box; otherwise they
					// resolve against the path's bounds.
					bool userSpace = gradient.cqzx.ContainsKey("gradientUnits") && gradient.cqzx["gradientUnits"].Equals("userSpaceOnUse");
					RectangleF rectangleF = this.handlers.exxd(path);
					RectangleF rectangleF2 = userSpace ? RectangleF.Empty : rectangleF;
					// Defaults come from gimk with 50 on the reference box; the boolean is true
					// only for cy.
					float cx = this.lengthParser.gimk(rectangleF2, 50f, false);
					float cy = this.lengthParser.gimk(rectangleF2, 50f, true);
					float r = this.lengthParser.gimk(rectangleF2, 50f, false);
					float fx = 0f;
					float fy = 0f;
					float fr = 0f;
					string text6 = string.Empty;
					if (gradient.cqzx.TryGetValue("cx", out text6))
					{
						cx = this.lengthParser.gimi(text6, "x", node, rectangleF2.Size, !userSpace);
					}
					string text7 = string.Empty;
					if (gradient.cqzx.TryGetValue("cy", out text7))
					{
						cy = this.lengthParser.gimi(text7, "y", node, rectangleF2.Size, !userSpace);
					}
					string text8 = string.Empty;
					// The focus falls back to the centre when fx or fy is absent, and fr defaults
					// to 0.
					fx = (gradient.cqzx.TryGetValue("fx", out text8) ? this.lengthParser.gimi(text8, "x", node, rectangleF2.Size, !userSpace) : cx);
					string text9 = string.Empty;
					fy = (gradient.cqzx.TryGetValue("fy", out text9) ? this.lengthParser.gimi(text9, "y", node, rectangleF2.Size, !userSpace) : cy);
					string text10 = string.Empty;
					if (gradient.cqzx.TryGetValue("r", out text10))
					{
						r = this.lengthParser.gimi(text10, "vw", node, rectangleF2.Size, !userSpace);
					}
					string text11 = string.Empty;
					if (gradient.cqzx.TryGetValue("fr", out text11))
					{
						fr = this.lengthParser.gimi(text11, "vw", node, rectangleF2.Size, !userSpace);
					}
					List<GradientStop2> list = new List<GradientStop2>();
					// The brush is always built, but it is assigned to the path only if at least
					// one stop exists.
					RadialGradientBrush radialBrush = new RadialGradientBrush(fx, fy, fr, cx, cy, r);
					radialBrush.egvx(rectangleF);
					radialBrush.egvz(!userSpace);
					for (int k = 0; k < gradient.craz().Count; k++)
					{
						if (gradient.craz()[k].crad == "stop")
						{
							DocumentNode3 stop2 = gradient.craz()[k];
							string stopColor2;
							ArgbColor pixelColor2;
							if (stop2.cqzx.TryGetValue("stop-color", out stopColor2))
							{
								pixelColor2 = ArgbColor.bpzm(this.ParseColor(stopColor2));
							}
							else
							{
								pixelColor2 = ArgbColor.bpuf;
							}
							if (stop2.cqzx.ContainsKey("stop-opacity"))
							{
								pixelColor2 = new ArgbColor((int)(short)(pixelColor2.bpzp() * SvgRenderer.ParseNumber(stop2.cqzx["stop-opacity"])), pixelColor2.bpzq(), pixelColor2.bpzr(), pixelColor2.bpzs());
							}
							float offset2 = SvgRenderer.ParseNumber(stop2.cqzx["offset"]);
							list.Add(new GradientStop2(pixelColor2, offset2));
						}
					}
					if (list.Count > 0)
					{
						radialBrush.bxrg(list.ToArray());
						// An attribute named by a StringTable2 entry is applied first, then
						// gradientTransform, in that order through crxq.
						if (gradient.cqzx.ContainsKey(StringTable2.ezih(936671989)))
						{
							radialBrush.crxq(ImageHelper.flrh(this.geometryFactory.cpnm(gradient.cqzx[StringTable2.ezih(936671989)], size)));
						}
						if (gradient.cqzx.ContainsKey("gradientTransform"))
						{
							radialBrush.crxq(ImageHelper.flrh(this.geometryFactory.cpnm(gradient.cqzx["gradientTransform"], size)));
						}
						// In bounding-box mode, the brush's matrix is combined with a translation
						// to the bounds' top-left corner.
						if (!userSpace)
						{
							radialBrush.crxp().djsx(new AffineMatrix(1f, 0f, 0f, 1f, rectangleF2.X, rectangleF2.Y));
						}
						path.__n32db76235a4b915392117eaf(radialBrush);
					}
				}
				else
				{
					if (gradient.crad == "pattern" && this.elementsById.ContainsKey(key))
					{
						ElementGroup patternGroup = new ElementGroup();
						RectangleF rectangleF3 = this.handlers.exxd(path);
						string text12;
						gradient.cqzx.TryGetValue("patternUnits", out text12);
						// For userSpaceOnUse pattern units, the group is scaled by the bounds
						// divided by 0.75; for example, a width of 30 gives a factor of 40.
						if (text12 == "userSpaceOnUse")
						{
							patternGroup.__nc363e933b88a7a69dd0ba03f(new AffineMatrix(rectangleF3.Width / 0.75f, 0f, 0f, rectangleF3.Height / 0.75f, 0f, 0f));
						}
						// Children other than path are rendered into the pattern's own group, not
						// the caller's group.
						foreach (DocumentNode3 child in gradient.craz())
						{
							if (child.crad != "path")
							{
								this.handlers.exwm().brnx(child, patternGroup, size, false, true);
							}
						}
						PatternPaint pattern = new PatternPaint(patternGroup);
						string text13;
						gradient.cqzx.TryGetValue("x", out text13);
						float offsetX = string.IsNullOrEmpty(text13) ? 0f : this.lengthParser.gimi(text13, "x", gradient);
						string text14;
						gradient.cqzx.TryGetValue("y", out text14);
						float offsetY = string.IsNullOrEmpty(text14) ? 0f : this.lengthParser.gimi(text14, "y", gradient);
						// The pattern x and y become a negative translation, and patternTransform
						// is then combined into it.
						AffineMatrix matrix = new AffineMatrix(1f, 0f, 0f, 1f, -offsetX, -offsetY);
						if (gradient.cqzx.ContainsKey("patternTransform"))
						{
							matrix.djsx(ImageHelper.flrh(this.geometryFactory.cpnm(gradient.cqzx["patternTransform"], size)));
						}
						pattern.cnac(matrix);
						string text15;
						gradient.cqzx.TryGetValue("viewBoxUnits", out text15);
						string text16 = string.Empty;
						string text17 = string.Empty;
						gradient.cqzx.TryGetValue("width", out text16);
						gradient.cqzx.TryGetValue("height", out text17);
						float width = this.lengthParser.gimi(text16, "width", gradient, rectangleF3.Size, false);
						float height = this.lengthParser.gimi(text17, "height", gradient, rectangleF3.Size, false);
						// Raw width and height are used when viewBoxUnits is userSpaceOnUse or
						// both values contain %. Otherwise they are scaled by bounds / 0.75; for
						// example, width 0.5 with a bounds width of 120 gives 80.
						if (text15 == "userSpaceOnUse" || (text16.Contains("%") && text17.Contains("%")))
						{
							pattern.cnaa(new RectangleF(0f, 0f, width, height));
						}
						else
						{
							pattern.cnaa(new RectangleF(0f, 0f, width * rectangleF3.Width / 0.75f, height * rectangleF3.Height / 0.75f));
						}
						// When x or y is missing, the matrix is shifted by the bounds' X or Y.
						if (text15 != "userSpaceOnUse")
						{
							if (string.IsNullOrEmpty(text13))
							{
								pattern.cnab().djsw(rectangleF3.X, 0f);
							}
							if (string.IsNullOrEmpty(text14))
							{
								pattern.cnab().djsw(0f, rectangleF3.Y);
							}
						}
						path.__n32db76235a4b915392117eaf(pattern);
					}
				}
			}
		}
		else
		{
			path.__n32db76235a4b915392117eaf(new SolidBrush(BrushFactory.gpar(this.ParseColor(value))));
		}
	}
	/// <summary>
	/// Bakes a GDI+ path gradient into a bitmap covering the path's bounds and returns an image
	/// brush placed back at those bounds. When transformBrush is true, the passed brush's transform
	/// is changed in place.
	/// </summary>
	internal static ImageBrush RasterizeGradient(bool transformBrush, ClipPath path, PathGradientBrush brush, float opacity)
	{
		PathRecorder recorder = new PathRecorder();
		path.__n86353aa7b23ea6737835c80b(recorder);
		RectangleF bounds = recorder.fmfe().GetBounds();
		ImageBrush result;
		// Each dimension is rounded up; for example, bounds of 99.2 × 50 give a 100 × 50 bitmap.
		// Empty bounds give a zero dimension, which the Bitmap constructor rejects.
		Bitmap bitmap = new Bitmap((int)Math.Ceiling((double)bounds.Width), (int)Math.Ceiling((double)bounds.Height));
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				// Moves the path to the bitmap origin; the image brush's matrix below moves it
				// back by the same amount.
				Matrix matrix = new Matrix(1f, 0f, 0f, 1f, -bounds.X, -bounds.Y);
				recorder.fmfe().Transform(matrix);
				if (transformBrush)
				{
					brush.MultiplyTransform(matrix, MatrixOrder.Append);
				}
				// Pre-fills the bitmap with the first interpolation color so pixels outside the
				// path are not left transparent.
				using (System.Drawing.SolidBrush background = new System.Drawing.SolidBrush(brush.InterpolationColors.Colors[0]))
				{
					graphics.FillRectangle(background, 0f, 0f, (float)bitmap.Width, (float)bitmap.Height);
				}
				graphics.FillPath(brush, recorder.fmfe());
				ImageBrush imageBrush = new ImageBrush(bitmap);
				imageBrush.drez(System.Drawing.Imaging.ImageFormat.Png);
				imageBrush.crxs(WrapMode.Clamp);
				imageBrush.cyqh(opacity);
				imageBrush.crxq(new AffineMatrix(1f, 0f, 0f, 1f, bounds.X, bounds.Y));
				result = imageBrush;
			}
		}
		return result;
	}
	/// <summary>
	/// Returns null for a radius of zero or less. Otherwise it builds an ellipse around (cx, cy),
	/// puts the brush's centre point at the focus (fx, fy), and takes its colors from
	/// CreateColorBlend.
	/// </summary>
	internal PathGradientBrush CreateRadialBrush(float cx, float cy, float r, float fx, float fy, float opacity, HaloStyle[] colors, float[] positions)
	{
		PathGradientBrush result;
		if ((double)r <= 0.0)
		{
			result = null;
		}
		else
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddEllipse(cx - r, cy - r, r * 2f, r * 2f);
			PathGradientBrush pathGradientBrush = new PathGradientBrush(graphicsPath);
			pathGradientBrush.CenterPoint = new PointF(fx, fy);
			pathGradientBrush.InterpolationColors = this.CreateColorBlend(opacity, colors, positions);
			result = pathGradientBrush;
		}
		return result;
	}
	/// <summary>
	/// Converts stops into a ColorBlend, repeating the first or last color at 0 or 1 when the stops
	/// do not reach the ends. At least one color is required, and positions must be at least as
	/// long as colors. For example, positions [0.2, 0.8] give [0, 0.2, 0.8, 1] with colors [c0, c0,
	/// c1, c1].
	/// </summary>
	private ColorBlend CreateColorBlend(float opacity, HaloStyle[] colors, float[] positions)
	{
		ColorBlend colorBlend = new ColorBlend();
		int count = colors.Length;
		bool padStart = false;
		bool padEnd = false;
		if ((double)positions[0] > 0.0)
		{
			count++;
			padStart = true;
		}
		float lastPosition = positions[colors.Length - 1];
		if ((double)lastPosition < 1.0)
		{
			count++;
			padEnd = true;
		}
		colorBlend.Positions = new float[count];
		colorBlend.Colors = new Color[count];
		int source = 0;
		float alpha = 0f;
		float position = 0f;
		Color empty = Color.Empty;
		int index = 0;
		while (index < count)
		{
			// Alpha is opacity × HaloWidth × 255 per stop; for example, 0.5 × 1 gives 127.
			alpha = opacity * colors[source].HaloWidth;
			position = positions[source];
			empty = Color.FromArgb((int)(alpha * 255f), colors[source++].HaloColor);
			if (padStart && index == 0)
			{
				colorBlend.Positions[index] = 0f;
				colorBlend.Colors[index++] = empty;
			}
			colorBlend.Positions[index] = position;
			colorBlend.Colors[index] = empty;
			if (padEnd && index == count - 2)
			{
				colorBlend.Positions[index + 1] = 1f;
				colorBlend.Colors[index + 1] = empty;
				index++;
			}
			index++;
		}
		// The final position is forced to 1 so the blend always ends at the edge.
		if (colorBlend.Positions[colorBlend.Positions.Length - 1] != 1f)
		{
			colorBlend.Positions[colorBlend.Positions.Length - 1] = 1f;
		}
		return colorBlend;
	}
	/// <summary>
	/// Rewrites each percentage entry in place as a byte value; for example, "50%" becomes "127".
	/// int.Parse rejects fractional percentages, and the caller catches that.
	/// </summary>
	private static void ConvertPercentages(string[] values)
	{
		for (int i = 0; i < values.Length; i++)
		{
			if (values[i].EndsWith("%"))
			{
				int converted = (int)Math.Truncate((double)(255f * (float)int.Parse(values[i].TrimEnd(new char[]
				{
					'%'
				})) / 100f));
				values[i] = converted.ToString();
			}
		}
	}
	/// <summary>
	/// Parses with the invariant culture. A value ending in % is divided by 100; for example, "75%"
	/// gives 0.75 and "0.3" gives 0.3.
	/// </summary>
	public static float ParseNumber(string value)
	{
		float result;
		if (value.EndsWith("%"))
		{
			result = Convert.ToSingle(value.TrimEnd(new char[]
			{
				'%'
			}), CultureInfo.InvariantCulture) / 100f;
		}
		else
		{
			result = Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		return result;
	}
}
