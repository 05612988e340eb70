/*
 * Evaluates shape geometry built from guide formulas whose operands are packed into one long: a
 * plain constant, a computed-slot reference below -27273042329600, or an adjust-guide reference
 * above 27273042316900. ParseReference turns text into such longs and adds formulas as it goes.
 * ComputeGuides fills a value array whose first 11 slots measure the box and whose later slots
 * hold formula results, and GetPaths hands those values to each path definition. With a preset
 * kind set, formulas and paths come from the preset while guides come from this instance.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;

namespace Aspose.Cells
{
	internal sealed class ShapeGeometry3
	{
		private ShapeGeometry3 preset;

		internal Dimension[] guides;

		private ShapePath3[] paths;

		internal GradientPoint[] handles;

		private ColorStop[] formulas;

		private PathDefinition[] pathDefinitions;

		internal BoundPair[] lowerBounds;

		internal BoundPair[] upperBounds;

		private CustomKind kind = CustomKind.NotDefined;

		public ShapeGeometry3()
		{
		}

		public ShapeGeometry3(Dimension[] guides, ColorStop[] formulas, ShapePath3[] paths, GradientPoint[] handles, PathDefinition[] pathDefinitions, BoundPair lowerBound, BoundPair upperBound)
		{
			this.guides = guides;
			this.paths = paths;
			this.handles = handles;
			this.formulas = formulas;
			this.pathDefinitions = pathDefinitions;
			kind = CustomKind.Custom;
			if (lowerBound != null)
			{
				lowerBounds = new BoundPair[1];
				lowerBounds[0] = lowerBound;
				upperBounds = new BoundPair[1];
				upperBounds[0] = upperBound;
			}
		}

		internal static readonly GradientPoint[] emptyHandles = new GradientPoint[0];

		/// <summary>
		/// Names of the 11 built-in slots, in the order ComputeGuides fills them; GetNameOf indexes
		/// this array for references to those slots.
		/// </summary>
		internal static readonly string[] builtInNames = new string[]
		{
			StringTable.xjd(-301284523),
			StringTable.xjd(-301377936),
			StringTable.xjd(-301377944),
			StringTable.xjd(-301416435),
			StringTable.xjd(-300964159),
			StringTable.xjd(-300964296),
			StringTable.xjd(-300964297),
			StringTable.xjd(-301432565),
			StringTable.xjd(-301371552),
			StringTable.xjd(-301432573),
			StringTable.xjd(-301371544)
		};

		internal static long ParseReference(string text, IDictionary lookup, ArrayList formulaList)
		{
			// Empty text maps to long.MaxValue, which GetNameOf turns back into an empty string.
			if (text == string.Empty)
			{
				return long.MaxValue;
			}
			int pos = 0;
			int end = text.Length;
			while (pos < end && text[pos] == ' ')
			{
				pos++;
			}
			int sign = 1;
			if (text[pos] == '-')
			{
				pos++;
				sign = -1;
				while (pos < end && text[pos] == ' ')
				{
					pos++;
				}
			}
			else if (text[pos] == '+')
			{
				pos++;
				while (pos < end && text[pos] == ' ')
				{
					pos++;
				}
			}
			long value = 0L;
			while (pos < end)
			{
				char ch = text[pos];
				if (ch < '0' || ch > '9')
				{
					// A non-digit makes the whole text a formula reference. The lookup is keyed by
					// the full text, so repeating a text reuses its slot.
					object entry = lookup[text];
					if (entry == null)
					{
						// The new entry is a MultiplyDivide formula over the middle text, the
						// signed leading number (1 if there is none) and the trailing digits as
						// the divisor (1 if there are none).
						if (value == 0L)
						{
							value = 1L;
						}
						end--;
						long factor = 1L;
						long divisor = 0L;
						while (pos < end && text[end] >= '0' && text[end] <= '9')
						{
							divisor += (long)(text[end--] - '0') * factor;
							factor *= 10L;
						}
						if (divisor == 0L)
						{
							end++;
							divisor = 1L;
						}
						string empty = text.Substring(pos, Math.Min(end + 1, text.Length) - pos);
						formulaList.Add(null);
						// The first formula gets -12, which encodes to -27273042329612 and
						// resolves in ComputeGuides to slot 11, the first slot after the
						// built-ins. The lookup entry is stored before the recursive parse, so a
						// text that refers back to itself finds that entry instead of recursing
						// again.
						int index = -formulaList.Count - 11;
						entry = index;
						lookup[text] = index;
						formulaList[formulaList.Count - 1] = new ColorStop(text, BorderStyle.MultiplyDivide, ShapeGeometry3.ParseReference(empty, lookup, formulaList), (long)sign * value, divisor, true);
					}
					int reference = (int)entry;
					if (reference < 0)
					{
						return -27273042329600L + (long)reference;
					}
					// Positive lookup entries refer to adjust guides: entry n encodes to
					// 27273042316900 + n and reads guides[n - 1].
					return 27273042316900L + (long)reference;
				}
				value = value * 10L + (long)(ch - '0');
				pos++;
			}
			return (long)sign * value;
		}

		internal CustomKind GetKind()
		{
			return kind;
		}

		internal void SetKind(CustomKind c)
		{
			// Setting the same kind or NotDefined does nothing; leaving NotDefined first drops all
			// custom geometry.
			if (kind == c || c == CustomKind.NotDefined)
			{
				return;
			}
			if (kind == CustomKind.NotDefined)
			{
				guides = null;
				paths = null;
				handles = ShapeGeometry3.emptyHandles;
				formulas = null;
				pathDefinitions = null;
				lowerBounds = null;
				upperBounds = null;
			}
			kind = c;
			preset = ResultTableRegistry.Lookup(kind);
			if (preset == null)
			{
				return;
			}
			// Guides are copied into fresh Dimension objects, because GetValue and ResolveValue
			// read this instance's guides even when the formulas and paths come from the preset.
			guides = ShapeGeometry3.CloneGuides(preset.guides);
		}

		internal GraphicsPath[] GetPaths(float x, float y, float width, float height)
		{
			ShapeGeometry3 source = this;
			if (kind != CustomKind.NotDefined && preset != null)
			{
				source = preset;
			}
			PathDefinition[] definitions = source.pathDefinitions;
			if (definitions.Length == 0)
			{
				return null;
			}
			GraphicsPath[] result = new GraphicsPath[definitions.Length];
			GuideFlags[] flags;
			double[] values;
			this.ComputeGuides(width, height, out flags, out values);
			for (int j = 0; j < definitions.Length; j++)
			{
				bool built;
				result[j] = definitions[j].BuildPath(this, values, flags, x, y, width, height, out built);
			}
			return result;
		}

		internal float GetValue(double[] c, GuideFlags[] e, long g)
		{
			GuideFlags flags = GuideFlags.None;
			return this.GetValue(c, e, g, out flags);
		}

		internal float GetValue(double[] c, GuideFlags[] e, long g, out GuideFlags i)
		{
			i = GuideFlags.None;
			// Unlike ResolveValue, this returns a slot's stored value and flags whether or not the
			// slot has been computed.
			if (g < -27273042329600L)
			{
				i = e[(int)(-27273042329600L - g - 1L)];
				return (float)c[(int)(-27273042329600L - g - 1L)];
			}
			if (g <= 27273042316900L)
			{
				return (float)g;
			}
			return guides[(int)(g - 27273042316900L - 1L)].rxa();
		}

		internal void ComputeGuides(float width, float height, out GuideFlags[] flags, out double[] values)
		{
			ShapeGeometry3 source = this;
			if (kind != CustomKind.NotDefined && preset != null)
			{
				source = preset;
			}
			ColorStop[] sourceFormulas = source.formulas;
			values = new double[sourceFormulas.Length + 11];
			flags = new GuideFlags[sourceFormulas.Length + 11];
			// Only the four edge slots carry position flags. Results inherit the union of their
			// operands' flags, so a guide derived from the right edge is flagged Right.
			flags[7] = GuideFlags.Left;
			flags[8] = GuideFlags.Top;
			flags[9] = GuideFlags.Right;
			flags[10] = GuideFlags.Bottom;
			int firstPending = 0;
			for (int j = 0; j < 11; j++)
			{
				flags[j] |= GuideFlags.Computed;
			}
			// Multiplying by 2.9088820866572157E-07 turns angle units into radians, so 21600000 is
			// one full turn.
			values[0] = 21600000.0;
			values[1] = (double)width;
			values[2] = (double)height;
			values[3] = (double)((width > height) ? height : width);
			values[4] = (double)((width > height) ? width : height);
			values[5] = (double)(width / 2f);
			values[6] = (double)(height / 2f);
			values[7] = 0.0;
			values[8] = 0.0;
			values[9] = (double)width;
			values[10] = (double)height;
			// computedCount starts nonzero only so the loop is entered. Each pass computes every
			// formula whose operands are ready and starts the next pass at the first formula that
			// was not ready. The loop stops when a pass computes nothing, leaving formulas in a
			// reference cycle unset at 0.
			int computedCount = 10;
			while (computedCount > 0 && firstPending < values.Length)
			{
				int start = firstPending;
				firstPending = values.Length;
				computedCount = 0;
				for (int k = Math.Max(start, 11); k < values.Length; k++)
				{
					if ((flags[k] & GuideFlags.Computed) != GuideFlags.Computed)
					{
						ColorStop formula = sourceFormulas[k - 11];
						GuideFlags flags1;
						double a = this.ResolveValue(values, flags, formula.ahqn, out flags1);
						GuideFlags flags2;
						double b = this.ResolveValue(values, flags, formula.ahqo, out flags2);
						GuideFlags flags3;
						double d = this.ResolveValue(values, flags, formula.ahqp, out flags3);
						// ResolveValue gives NaN for a reference to a slot that is not yet
						// computed, so a forward reference waits for a later pass.
						if (double.IsNaN(a) || double.IsNaN(b) || double.IsNaN(d))
						{
							if (k < firstPending)
							{
								firstPending = k;
							}
						}
						else
						{
							switch (formula.ahqm)
							{
							case BorderStyle.MultiplyDivide:
								values[k] = a * b / d;
								break;
							case BorderStyle.AddSubtract:
								values[k] = a + b - d;
								break;
							case BorderStyle.AddDivide:
								values[k] = (a + b) / d;
								break;
							case BorderStyle.IfElse:
								values[k] = ((a > 0.0) ? b : d);
								break;
							case BorderStyle.Abs:
								values[k] = Math.Abs(a);
								break;
							case BorderStyle.ArcTan2:
								values[k] = Math.Atan2(b, a) / 2.9088820866572157E-07;
								break;
							case BorderStyle.CosArcTan2:
								values[k] = a * Math.Cos(Math.Atan2(d, b));
								break;
							case BorderStyle.Cos:
								values[k] = a * Math.Cos(b * 2.9088820866572157E-07);
								break;
							case BorderStyle.Max:
								values[k] = Math.Max(a, b);
								break;
							case BorderStyle.Min:
								values[k] = Math.Min(a, b);
								break;
							case BorderStyle.Mod:
								values[k] = Math.Sqrt(a * a + b * b + d * d);
								break;
							case BorderStyle.Pin:
								values[k] = ((a > b) ? a : ((b > d) ? d : b));
								break;
							case BorderStyle.SinArcTan2:
								values[k] = a * Math.Sin(Math.Atan2(d, b));
								break;
							case BorderStyle.Sin:
								values[k] = a * Math.Sin(b * 2.9088820866572157E-07);
								break;
							case BorderStyle.Sqrt:
								values[k] = Math.Sqrt(a);
								break;
							case BorderStyle.Tan:
								values[k] = a * Math.Tan(b * 2.9088820866572157E-07);
								break;
							case BorderStyle.Value:
								values[k] = a;
								break;
							}
							flags[k] = (flags1 | flags2 | flags3 | GuideFlags.Computed);
							computedCount++;
						}
					}
				}
			}
		}

		internal static string GetNameOf(long c, ColorStop[] e, Dimension[] g)
		{
			if (c < -27273042329600L)
			{
				if (c <= -27273042329612L)
				{
					// Formula references start at -27273042329612, which names the first formula;
					// the eleven values just above it map onto the built-in names in slot order.
					return e[(int)(-27273042329612L - c)].ahqv();
				}
				return ShapeGeometry3.builtInNames[(int)(-27273042329601L - c)];
			}
			if (c <= 27273042316900L)
			{
				return HtmlEntityCodec.CodePointToString((int)c);
			}
			if (c == long.MaxValue)
			{
				return string.Empty;
			}
			return g[(int)(c - 27273042316900L - 1L)].rwx;
		}

		internal static Dimension[] CloneGuides(Dimension[] c)
		{
			Dimension[] copy = new Dimension[c.Length];
			for (int i = 0; i < c.Length; i++)
			{
				copy[i] = new Dimension(c[i]);
			}
			return copy;
		}

		internal float GetScaledValue(double[] c, GuideFlags[] e, long g)
		{
			GuideFlags flags;
			return (float)this.GetValue(c, e, g, out flags) / 60000f;
		}

		private double ResolveValue(double[] c, GuideFlags[] e, long g, out GuideFlags i)
		{
			i = GuideFlags.None;
			if (g > 27273042316900L)
			{
				return (double)guides[(int)(g - 27273042316900L - 1L)].rxa();
			}
			if (g < -27273042329600L)
			{
				int index = (int)(-27273042329600L - g - 1L);
				if ((e[index] & GuideFlags.Computed) == GuideFlags.Computed)
				{
					i = e[index];
					return c[index];
				}
				return double.NaN;
			}
			return (double)g;
		}
	}
}
