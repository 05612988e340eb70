/*
 * Defines several small internal types that share no state with one another. ShapeElement is a
 * keyed object whose getters read entries through Get and cache three derived values in fields
 * after first use. DashOperatorSource keeps its operands in one list, which the constructor or
 * SetItems fills; ApplyTo flattens it into a float array, and ProcessEach and AppendTo emit it in
 * stored order. ModuleRegistrar and ChildCollector check one attribute each and report failures
 * through bpcn. StackedLevels is a depth-indexed stack, and PointPairPath holds a flat coordinate
 * array.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Once GetNodeValue, GetStyleSheets or GetSelector has cached a value, that getter keeps returning
/// it, so later changes to the underlying entry are not seen.
/// </summary>
internal sealed class ShapeElement : iby, IElementNode, ISizedCollection, PdfObject
	{
		private IRectangleNode nodeValue;

		private IDictionaryMap styleSheets;

		/// <summary>
		/// Used by GetStyleSheets only when this object has no entry of its own under that key.
		/// </summary>
		private IDictionaryMap parentStyleSheets;

		private ITimeSource selector;

		public ShapeElement(Appearance owner, IDictionaryMap parent)
			: base(owner)
		{
			parentStyleSheets = parent;
			// The check method is called twice, and GetName runs only when the first call returned
			// non-null; a null result or a different name throws ArgumentException.
			if (__n57fceb721bad36cdb2c01b3f() == null || __n57fceb721bad36cdb2c01b3f().GetName() != StringTable5.Lookup(-844233589))
			{
				throw new ArgumentException(StringTable5.Lookup(-844164451));
			}
		}

		public ShapeElement(INodeContainer owner, int w, int h)
			: base(owner)
		{
			// The first entry is built from the same looked-up string the other constructor
			// compares names against, and the second is the entry GetNodeValue reads back, built
			// from 0, 0, w and h.
			Add(StringTable5.Lookup(-845039016), PdfObjectFactory.fpxp(StringTable5.Lookup(-844233589)));
			Add(StringTable5.Lookup(-845037437), PdfObjectFactory.fpyf(this, 0.0, 0.0, w, h));
			Add(StringTable5.Lookup(-845047438), PdfObjectFactory.fpym(this));
		}

		[SpecialName]
		public INumericValue GetAttributes()
		{
			// When the entry is absent, the default built from 1 is passed to Get, so this getter
			// is not null-checked like the optional ones below.
			return Get(StringTable5.Lookup(-845028303), PdfObjectFactory.fpxx(1), false).__n7cd3014c58b48086f2484ecf();
		}

		[SpecialName]
		public IRectangleNode GetNodeValue()
		{
			// Built once from the item list, with true as Get's third argument, unlike the
			// optional getters, which pass false and null-check the result.
			if (nodeValue == null)
			{
				IItemList3 items = Get(StringTable5.Lookup(-845037437), null, true).__n11a3872c28fcfe6b207b95d2();
				nodeValue = PdfObjectFactory.fpyf(items);
			}
			return nodeValue;
		}

		[SpecialName]
		public IItemList3 GetVariables()
		{
			// The default values 1 0 0 1 0 0 form an identity affine matrix in a b c d e f order.
			return Get(StringTable5.Lookup(-844916127), PdfObjectFactory.fpya(this, new double[6] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 }), false).__n11a3872c28fcfe6b207b95d2();
		}

		[SpecialName]
		public IDictionaryMap GetStyleSheets()
		{
			// Own entry first, then the parent map; if neither exists the field stays null and the
			// lookup runs again on the next call.
			if (styleSheets == null)
			{
				if (Contains(StringTable5.Lookup(-845047438)))
				{
					INamedNodeCollection styles = Get(StringTable5.Lookup(-845047438)).__n60ce7a6f460d0f6727ed136b();
					styleSheets = PdfObjectFactory.fpym(styles);
				}
				else if (parentStyleSheets != null)
				{
					styleSheets = parentStyleSheets;
				}
			}
			return styleSheets;
		}

		[SpecialName]
		public INamedNodeCollection __n9cf0a53a2a3ccc0eced8ee04()
		{
			// The null-conditional makes this and the similar getters return null for an absent
			// key instead of converting it.
			return Get(StringTable5.Lookup(-844180493), null, false)?.__n60ce7a6f460d0f6727ed136b();
		}

		[SpecialName]
		public INamedNodeCollection GetPrefix()
		{
			return Get(StringTable5.Lookup(-844164420), null, false)?.__n60ce7a6f460d0f6727ed136b();
		}

		[SpecialName]
		public INamedNodeCollection GetNamespaceUri()
		{
			return Get(StringTable5.Lookup(-845035733), null, false)?.__n60ce7a6f460d0f6727ed136b();
		}

		[SpecialName]
		public ITimeSource GetSelector()
		{
			// Get's third argument is true only when the GetNamespaceUri entry exists.
			PdfObject obj = Get(StringTable5.Lookup(-845035717), null, GetNamespaceUri() != null);
			// The selector is built once from the first non-null entry; if the entry is missing,
			// the cached value, possibly null, is returned.
			if (obj != null && selector == null)
			{
				selector = PdfObjectFactory.fpye(obj.__n2bc0fb4f47299868cbbc5282());
			}
			return selector;
		}

		[SpecialName]
		public INumericValue GetChildren()
		{
			return Get(StringTable5.Lookup(-844188207), null, false)?.__n7cd3014c58b48086f2484ecf();
		}

		[SpecialName]
		public INumericValue GetSiblings()
		{
			return Get(StringTable5.Lookup(-845035576), null, false)?.__n7cd3014c58b48086f2484ecf();
		}

		[SpecialName]
		public INamedNodeCollection GetTagName()
		{
			return Get(StringTable5.Lookup(-844164286), null, false)?.__n60ce7a6f460d0f6727ed136b();
		}

		[SpecialName]
		public INamedNodeCollection GetLocalName()
		{
			return Get(StringTable5.Lookup(-844180741), null, false)?.__n60ce7a6f460d0f6727ed136b();
		}

		[SpecialName]
		public INamedValue GetDescription()
		{
			return Get(StringTable5.Lookup(-844739806), null, false)?.__n487f7410cdcd3a7db89440b4();
		}
	}
internal sealed partial class DashOperatorSource : OperatorBase
	{
		private List<OperandValue> values;

		public DashOperatorSource(double[] intervals, double phase)
			: this()
		{
			// The intervals become one array operand and the phase a second one, so a newly built
			// instance holds exactly two values.
			OperandValue[] array = new OperandValue[intervals.Length];
			for (int i = 0; i < intervals.Length; i++)
			{
				array[i] = new OperandValue(intervals[i]);
			}
			SetValues(new List<OperandValue>());
			Values().Add(new OperandValue(array));
			Values().Add(new OperandValue(phase));
		}

		public List<OperandValue> Values()
		{
			return values;
		}

		private void SetValues(List<OperandValue> value)
		{
			values = value;
		}

		protected override void ApplyTo(GraphicsState4 writer)
		{
			OperandValue val = default(OperandValue);
			float[] array;
			// With more than two values, each one is converted to float in order and used as the
			// array directly.
			if (Values().Count > 2)
			{
				array = new float[Values().Count];
				int num = 0;
				while (num < Values().Count)
				{
					val = Values()[num];
					array[num] = val.eful();
					num++;
				}
			}
			else
			{
				// Two-value form: the first value holds the interval array and the second the
				// phase. For example, intervals [3] with phase 1 become [3, 3, 1], because a
				// single interval is duplicated.
				val = Values()[0];
				OperandValue[] arr = val.efue();
				val = Values()[1];
				float num2 = val.eful();
				List<float> list = new List<float>();
				foreach (OperandValue val2 in arr)
				{
					list.Add(val2.eful());
				}
				if (list.Count == 1)
				{
					list.Add(list[0]);
				}
				// The length is the interval count plus one, with the phase last; intervals [2, 4]
				// and phase 0 give [2, 4, 0].
				array = new float[list.Count + 1];
				int i;
				for (i = 0; i < list.Count; i++)
				{
					array[i] = list[i];
				}
				array[array.Length - 1] = num2;
			}
			writer.ebve().__nbacb9efea5ff1278733866ee()
				.__n5bc50b61a6795b0db1770181(array);
		}

		public override DraneZo.Operator CreateOperator(int index)
		{
			return new DraneZo.Operators.SetDash(index, this);
		}

		public override void SetItems(IList<OperandValue> values)
		{
			// The first call stores a copy of the input. Later calls clear and refill the same
			// list, so a list obtained earlier from Values sees the new contents.
			if (Values() == null)
			{
				SetValues(new List<OperandValue>(values));
				return;
			}
			Values().Clear();
			Values().AddRange(values);
		}

		protected override void ProcessEach(IBinaryStream stream)
		{
			for (int i = 0; i < Values().Count; i++)
			{
				gvhn(stream, Values()[i]);
			}
		}

		public override void AppendTo(StringBuilder b)
		{
			for (int i = 0; i < Values().Count; i++)
			{
				// Each formatted operand is followed by a space, and the text from the final call
				// is appended after all of them.
				b.Append(OperatorBase.gvhz(OperandFormatter.alvj(Values()[i], __n38e2ebd09bfd81e5a2ae4880()))).Append(' ');
			}
			b.Append(__n66c50a9713a01a8922d97bdf());
		}
	}
internal sealed class ModuleRegistrar : ElementBase4
	{
		/// <summary>
		/// Static, so only the first instance constructed calls the registration method; later
		/// instances skip it.
		/// </summary>
		private static bool registered;

		public ModuleRegistrar(Context context)
			: base(context)
		{
			if (!registered)
			{
				bpck().__n2bfd68f08fcae278d1d2d44d(this, bpcv(), bpcv(), bpce());
				registered = true;
			}
		}

		static ModuleRegistrar()
		{
		}

		public override void __n19edaee0f04be08430b5e527(ChainedScope visitor)
		{
		}

		internal override void ValidateAttribute(IRange node, string name, string value)
		{
			// Only the attribute with the looked-up name is checked; when bnsb rejects its value,
			// node, name and value go to bpcn.
			if (StringTable5.Lookup(-844714396).Equals(name) && !bnsb(name, value))
			{
				bpcn(node, name, value);
			}
		}

		public override string TypeName()
		{
			return StringTable5.Lookup(-844678865);
		}

		public override int Code()
		{
			return 49;
		}
	}
internal sealed class ScaleTransform : ColorFilterBase
	{
		public override ColorValue6 Scale(ColorValue6 size)
		{
			// Only the second component changes: it is multiplied by the factor and rounded with
			// Math.Round's default to-even rule, so 5 × 0.5 = 2.5 becomes 2. The other three are
			// copied.
			return new ColorValue6(size.gpej(), (int)Math.Round(size.gpek() * ftzl().fhmc()), size.gpel(), size.gpem());
		}

		protected override ColorFilterBase CreateInstance()
		{
			return new ScaleTransform();
		}
	}
internal sealed class DefaultEntry : ResourceBase
	{
		/// <summary>
		/// Sets the inherited fields directly; Flush and Bind do nothing for this type.
		/// </summary>
		public DefaultEntry(string name, ActionBase3 model)
		{
			ancq = name;
			anco = model;
			ancp = StringTable5.Lookup(-844660163);
			anct = true;
			ancv = true;
		}

		public override void Flush()
		{
		}

		public override void Bind(ActionBase3 value)
		{
		}
	}
internal sealed class EvaluatorBase : BrushValue
	{
		public override void Apply(IStyleBuilder parent)
		{
		}

		public override BrushValue Clone()
		{
			return new EvaluatorBase();
		}

		public override ColorValue6 Evaluate(BoundsSource rect)
		{
			// Ignores the bounds and returns the same static color value on every call.
			return ColorValue6.gped;
		}
	}
internal sealed class ChildCollector : ElementBase4
	{
		private List<ContainerNode5> children = new List<ContainerNode5>();

		public ChildCollector(Context context)
			: base(context)
		{
		}

		internal override void Collect(Context child)
		{
			// Children of any other type are ignored; ContainerNode5 children are kept in arrival
			// order, and Items returns that list itself.
			if (child is ContainerNode5)
			{
				children.Add(child as ContainerNode5);
			}
		}

		internal override void Finish()
		{
			if (children == null)
			{
				bpco(StringTable5.Lookup(-843831529));
			}
			((TagToken)(object)bpca).bmok(this);
		}

		internal override void ValidateAttribute(IRange node, string name, string value)
		{
			// The value must equal the fixed looked-up string exactly (ordinal, case-sensitive);
			// anything else goes to bpcn.
			if (StringTable5.Lookup(-844714396).Equals(name) && !value.Equals(StringTable5.Lookup(-844700655)))
			{
				bpcn(node, name, value);
			}
		}

		public List<ContainerNode5> Items()
		{
			return children;
		}

		public override string TypeName()
		{
			return StringTable5.Lookup(-844700611);
		}

		public override int Code()
		{
			return 5;
		}
	}
/// <summary>
/// Mutable value type whose operators work component by component, so * multiplies matching
/// components rather than forming a dot or cross product.
/// </summary>
internal struct Vector3
	{
		public float X;

		public float Y;

		public float Z;

		public Vector3(float value0, float value1, float value2)
		{
			X = value0;
			Y = value1;
			Z = value2;
		}

		public Vector3(float value)
		{
			X = value;
			Y = value;
			Z = value;
		}

		internal static Vector3 Zero()
		{
			return new Vector3(0f);
		}

		internal static Vector3 One()
		{
			return new Vector3(1f);
		}

		public static Vector3 operator *(Vector3 value1, Vector3 value2)
		{
			return new Vector3(value1.X * value2.X, value1.Y * value2.Y, value1.Z * value2.Z);
		}

		public static Vector3 operator *(Vector3 value1, float value2)
		{
			return new Vector3(value1.X * value2, value1.Y * value2, value1.Z * value2);
		}

		/// <summary>
		/// Division by a zero component follows float rules instead of throwing: 1/0 gives +∞ and
		/// 0/0 gives NaN.
		/// </summary>
		public static Vector3 operator /(Vector3 value1, Vector3 value2)
		{
			return new Vector3(value1.X / value2.X, value1.Y / value2.Y, value1.Z / value2.Z);
		}

		public static Vector3 operator /(Vector3 value1, float value2)
		{
			return new Vector3(value1.X / value2, value1.Y / value2, value1.Z / value2);
		}

		public static Vector3 operator +(Vector3 value1, Vector3 value2)
		{
			return new Vector3(value1.X + value2.X, value1.Y + value2.Y, value1.Z + value2.Z);
		}

		public static Vector3 operator -(Vector3 value1, Vector3 value2)
		{
			return new Vector3(value1.X - value2.X, value1.Y - value2.Y, value1.Z - value2.Z);
		}

		/// <summary>
		/// Picks each component separately, so Min((1,5,2),(3,0,2)) = (1,0,2) and Max gives
		/// (3,5,2).
		/// </summary>
		public static Vector3 Min(Vector3 value1, Vector3 value2)
		{
			return new Vector3(Math.Min(value1.X, value2.X), Math.Min(value1.Y, value2.Y), Math.Min(value1.Z, value2.Z));
		}

		public static Vector3 Max(Vector3 value1, Vector3 value2)
		{
			return new Vector3(Math.Max(value1.X, value2.X), Math.Max(value1.Y, value2.Y), Math.Max(value1.Z, value2.Z));
		}
	}
internal sealed class AboveMinimumRule : aagh
	{
		public override bool IsSatisfied(IDocumentOptions element)
		{
			// Satisfied when the chff value is greater than or equal to the element's value after
			// ckui with Unit.fjbe; equality counts.
			return chff().fnuo() >= element.__n1db457181a72b0b248176eb8().gewz().ckui(Unit.fjbe);
		}
	}
internal sealed class RangeSplitter : ArgumentListBase
	{
		[SpecialName]
		public override string Name()
		{
			return StringTable5.Lookup(-844676508);
		}

		[SpecialName]
		public override ValueKind3 Kind()
		{
			return ValueKind3.gnsr;
		}

		[SpecialName]
		public override bool IsEnabled()
		{
			return false;
		}

		public override CssValue Owner()
		{
			return Registry6.Defaults.emxn;
		}

		public override List<string> Names()
		{
			return new List<string>
			{
				StringTable5.Lookup(-844676602),
				StringTable5.Lookup(-844676504)
			};
		}

		/// <summary>
		/// Accepts one or two tokens: a single token is used for both keys, two tokens are assigned
		/// in order, and a third token makes the error thrown from that token. "a" maps both keys
		/// to [a], while "a b" maps the first key to [a] and the second to [b].
		/// </summary>
		protected override Dictionary<string, IList<Token4>> BuildMap(ParseContext input, Token4 value)
		{
			IList<Token4> list = ExpressionParser3.expr(value);
			if (list.Count > 2)
			{
				throw ErrorFactory.dwyk(list[2]);
			}
			if (list.Count == 1)
			{
				list.Add(list[0]);
			}
			return new Dictionary<string, IList<Token4>>
			{
				{
					StringTable5.Lookup(-844676602),
					new List<Token4> { list[0] }
				},
				{
					StringTable5.Lookup(-844676504),
					new List<Token4> { list[1] }
				}
			};
		}
	}
internal class ExactMatchRule : jet
	{
		public override bool IsSatisfied(IDocumentOptions element)
		{
			// Satisfied only on exact ==, so values that differ in any way fail.
			return chff().fnuo() == element.__nb63fac7867d5d21dbb0bcd32().gewx().ckui(Unit.fjbe);
		}
	}
internal sealed class StackedLevels
	{
		private readonly ColorSpaceKind3 source;

		/// <summary>
		/// Keys always run from 0 to Count − 1, so the dictionary works as a stack indexed by
		/// depth, and Push adds at key Count.
		/// </summary>
		private readonly Dictionary<int, List<int>> levels = new Dictionary<int, List<int>>();

		/// <summary>
		/// Read only by IsNonTerminal, which returns its inverse; Pop does not consult it.
		/// </summary>
		private readonly bool canPop = true;

		internal StackedLevels(ColorSpaceKind3 operandSource, bool pop)
		{
			source = operandSource;
			canPop = pop;
		}

		internal ColorSpaceKind3 Source()
		{
			return source;
		}

		internal bool IsNonTerminal()
		{
			return !canPop;
		}

		internal void SetCurrent(List<int> operand)
		{
			// Replaces the top level, so at least one level must exist.
			levels[levels.Count - 1] = operand;
		}

		internal void Push(List<int> operand)
		{
			levels.Add(levels.Count, operand);
		}

		internal List<int> Pop()
		{
			// The bottom level is never removed: with one level, Pop returns null and keeps it;
			// otherwise it drops the top and returns the new top.
			if (levels.Count == 1)
			{
				return null;
			}
			levels.Remove(levels.Count - 1);
			return Peek();
		}

		internal List<int> Peek()
		{
			return levels[levels.Count - 1];
		}
	}
internal sealed partial class PointPairPath : ColorPalette3
	{
		/// <summary>
		/// Flat pairs: element 2k is the x and element 2k + 1 is the y of point k.
		/// </summary>
		private float[] coordinates;

		public PointPairPath(float[] points)
		{
			coordinates = points;
		}

		public bool IsClosed()
		{
			// Closed means the last pair equals the first exactly; [0,0, 5,0, 0,0] is closed.
			if (coordinates[0] == coordinates[coordinates.Length - 2] && coordinates[1] == coordinates[coordinates.Length - 1])
			{
				return true;
			}
			return false;
		}

		[SpecialName]
		public override float[] StartPoints()
		{
			return new float[2] { coordinates[0], coordinates[1] };
		}

		[SpecialName]
		public override float[] EndPoints()
		{
			return new float[2]
			{
				coordinates[coordinates.Length - 2],
				coordinates[coordinates.Length - 1]
			};
		}

		/// <summary>
		/// Returns the stored array itself, so caller edits change this path; SetPoints stores its
		/// argument the same way.
		/// </summary>
		public float[] Points()
		{
			return coordinates;
		}

		public void SetPoints(float[] value)
		{
			coordinates = value;
		}

		public override object GetPayload()
		{
			// Unlike Points, this copies the coordinates, so edits to the copy's array do not
			// reach this path; the model comes from calling cehk on this path's model.
			PointPairPath copy = new PointPairPath
			{
				coordinates = new float[coordinates.Length]
			};
			coordinates.CopyTo(copy.coordinates, 0);
			copy.SetModel((DataModel)GetModel().cehk());
			return copy;
		}
	}
