/*
 * Binds managed objects to a script runtime and lays out formula text. Each binder class pairs a
 * managed type with a script value type and registers named properties. ScriptMemberInvoker and
 * ValueAccessorBinder also answer member calls by name. FormulaLayoutBuilder places sub- and
 * superscript runs beside the elements before them, and it carries a baseline x between calls on
 * the same instance. DelegateFactory wraps Action delegates as script-callable objects,
 * NamedValueBinding stores a value under a key, LocalizedLayoutItem is a page element read from
 * XML, and PdfPageFragment gathers drawn operators and their extent into one fragment per Commit.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

/// <summary>
/// Exposes jeb objects to scripts. RegisterMembers registers two names through dlsp and nine
/// through dlsq, and only one of the nine is ReadWrite. InvokeMember dispatches calls on the member
/// name.
/// </summary>
internal sealed class ScriptMemberInvoker : ResourceMetadataBase
{
	private static readonly Type managedType;

	static ScriptMemberInvoker()
	{
		managedType = typeof(jeb);
	}

	public override void RegisterMembers()
	{
		dlsp(StringTable.bsud(407833340));
		dlsp(StringTable.bsud(407833354));
		dlsq(StringTable.bsud(408715778), PropertyFlags.Read);
		dlsq(StringTable.bsud(407833369), PropertyFlags.Read);
		dlsq(StringTable.bsud(407833384), PropertyFlags.Read);
		dlsq(StringTable.bsud(408896188), PropertyFlags.Read);
		dlsq(StringTable.bsud(408910730), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(407833401), PropertyFlags.Read);
		dlsq(StringTable.bsud(408918907), PropertyFlags.Read);
		dlsq(StringTable.bsud(407833421), PropertyFlags.Read);
		dlsq(StringTable.bsud(408155703), PropertyFlags.Read);
	}

	[SpecialName]
	public override Type ManagedType()
	{
		return managedType;
	}

	protected override Value InvokeMember(string memberName, Value target, Value[] arguments)
	{
		jeb source = (jeb)target.__nc316b9dca16a16665d58fe67();
		// The name is hashed first and each case then compares the full string. A name that only
		// shares a hash still ends in the ScriptException, and any unknown name throws the same
		// exception.
		switch (NameHasher.auhe(memberName))
		{
		case 130311835u:
			if (!(memberName == StringTable.bsud(407833433)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			return dtax();
		case 350250280u:
			if (!(memberName == StringTable.bsud(407833557)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			return dtbb(source.ckel(), source.ckel().GetType());
		case 3023629211u:
			if (!(memberName == StringTable.bsud(407833570)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			return dtbc(source.ckeh());
		case 825860179u:
			if (!(memberName == StringTable.bsud(407833340)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			{
				// Reads the first argument as text, so callers must pass at least one argument. A
				// null lookup result becomes dtax() instead of being wrapped.
				ftu entry = source.ckeq(arguments[0].ToString());
				if (entry == null)
				{
					return dtax();
				}
				return dtbb(entry, entry.GetType());
			}
		case 2646020704u:
			if (!(memberName == StringTable.bsud(407833354)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			{
				bye item = source.ckes(arguments[0].ToString());
				return dtbb(item, item.GetType());
			}
		case 1966158613u:
			if (!(memberName == StringTable.bsud(407833541)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			return dtbb(source.cken(), source.cken().GetType());
		case 1616902907u:
			if (!(memberName == StringTable.bsud(407833491)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			return dtbc(source.ckej());
		case 1057729516u:
			if (!(memberName == StringTable.bsud(407833478)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			return dtax();
		case 1130692372u:
			if (!(memberName == StringTable.bsud(407833506)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			return dtbe(source.ckeb());
		case 1852877164u:
			if (!(memberName == StringTable.bsud(407833594)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			// Returns the script value the call was made on, not a new wrapper.
			return target;
		case 3947699407u:
			if (!(memberName == StringTable.bsud(407833522)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			// Acts on the object and returns dtax() as the call's result.
			source.ckek(arguments[0].ToString());
			return dtax();
		case 3098427267u:
			if (!(memberName == StringTable.bsud(407833451)))
			{
				throw new ScriptException(StringTable.bsud(407836472));
			}
			return dtax();
		default:
			throw new ScriptException(StringTable.bsud(407836472));
		}
	}

	[SpecialName]
	protected override Type ValueType()
	{
		return ObjectPropertyDescriptor.aerj;
	}
}
/// <summary>
/// Registers five read-write properties for vjm. The last two table entries are the same ones that
/// RangeTypeBinder, ColorTypeBinder and ImageTypeBinder register.
/// </summary>
internal sealed class ValueTypeBinder : BindingBase
{
	private static readonly Type managedType;

	static ValueTypeBinder()
	{
		managedType = typeof(vjm);
	}

	public override void RegisterMembers()
	{
		dlsq(StringTable.bsud(408111408), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408231815), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408113002), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
	}

	[SpecialName]
	public override Type ManagedType()
	{
		return managedType;
	}

	[SpecialName]
	protected override Type ValueType()
	{
		return ObjectType2.bqaa;
	}
}
/// <summary>
/// Same pattern for jnq, with only the two shared read-write properties.
/// </summary>
internal sealed class RangeTypeBinder : BindingBase
{
	private static readonly Type managedType;

	static RangeTypeBinder()
	{
		managedType = typeof(jnq);
	}

	public override void RegisterMembers()
	{
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
	}

	[SpecialName]
	public override Type ManagedType()
	{
		return managedType;
	}

	[SpecialName]
	protected override Type ValueType()
	{
		return ObjectType2.bqaa;
	}
}
/// <summary>
/// Same pattern for bvc, with four read-write properties.
/// </summary>
internal sealed class ColorTypeBinder : BindingBase
{
	private static readonly Type managedType;

	static ColorTypeBinder()
	{
		managedType = typeof(bvc);
	}

	public override void RegisterMembers()
	{
		dlsq(StringTable.bsud(408111991), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408583842), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
	}

	[SpecialName]
	public override Type ManagedType()
	{
		return managedType;
	}

	[SpecialName]
	protected override Type ValueType()
	{
		return ObjectType2.bqaa;
	}
}
internal sealed class FormulaLayoutBuilder : thc
{
	/// <summary>
	/// X position where the next sub- or superscript starts. It is set from location when a script
	/// has no script before it and updated after each segment, so it carries state between calls on
	/// one instance.
	/// </summary>
	private float baseline;

	[SpecialName]
	public override bool SkipsSpacing()
	{
		return false;
	}

	public override bool IsIgnoredToken(string token)
	{
		return false;
	}

	/// <summary>
	/// Lays out one formula segment and appends it to lines. A segment starting with '_' or '^' is
	/// a script: it is built at baseline, measured against the earlier elements, and merged into
	/// the last line. Any other segment is built at location and starts its own line. Afterwards
	/// location's dmpi is restored, position is advanced by what dqe.bgnn consumed and stored in
	/// eved, and the returned list has the earlier elements appended after the new ones.
	/// </summary>
	public List<tlo> AppendFormulaSegment(List<tlo> elements, StringBuilder segment, List<tlo> lines, string text, uka state, nrf.nrg location, int position)
	{
		// lastChar and isScript are read before dqe.bgnn receives the segment builder, and segment
		// must not be empty.
		char lastChar = segment[segment.Length - 1];
		bool isScript = segment[0] == '_' || segment[0] == '^';
		string rest = text.Substring(position + 1);
		float savedY = location.dmpi;
		int consumed = dqe.bgnn(rest, segment, true);
		List<tlo> list = new List<tlo>();
		List<tlo> list2 = null;
		if (isScript)
		{
			// Only a script that does not directly follow another script resets baseline to the
			// current x. Stacked scripts therefore share a starting x.
			if (!IsPrecededByScript(text, position - 1))
			{
				baseline = location.dmph;
			}
			if (elements.Count != 0)
			{
				GetScriptBaseline(elements, lastChar);
			}
			list2 = elements;
			List<tlo> list3 = new List<tlo>(list);
			// The earlier elements are passed to BuildScript as its preceding context, so the
			// script's vertical placement is measured against them.
			to.adrm<tlo>(list3, list2);
			elements = BuildScript(segment.ToString(), new uka(state), new nrf.nrg(baseline, location.dmpi), list3);
			// location only moves right: it becomes the larger of its current x and baseline plus
			// to.adrw of the script.
			location.dmph = Math.Max(location.dmph, baseline + to.adrw(elements));
		}
		else
		{
			elements = BuildScript(segment.ToString(), new uka(state), location, list);
			location.dmph = to.adrx(elements, to.tr.Right);
		}
		List<tlo> lineElements = new List<tlo>(list);
		to.adrm<tlo>(lineElements, elements);
		if (isScript)
		{
			// A script joins the line before it, so lines must hold at least one entry here. That
			// line is replaced by a new nrf.nri holding the script elements followed by the old
			// line's contents, flattened when the old line is an nrf.nri.
			int index = lines.Count - 1;
			tlo lastLine = lines[index];
			lines.RemoveAt(index);
			if (lastLine.GetType() == typeof(nrf.nri))
			{
				nrf.nri textLine = (nrf.nri)lastLine;
				for (int i = 0; i < textLine.cthc(); i++)
				{
					tlo item = textLine[i];
					lineElements.Add(item);
				}
			}
			else
			{
				lineElements.Add(lastLine);
			}
			lines.Add(new nrf.nri(lineElements, false));
		}
		else
		{
			lines.Add(new nrf.nri(lineElements, false));
		}
		// Set so that the next stacked script begins at the same x as these elements.
		baseline = location.dmph - to.adrw(elements);
		// Restores the y saved on entry, so a raised or lowered script does not shift later text.
		location.dmpi = savedY;
		if (list.Count != 0)
		{
			to.adrm<tlo>(elements, list);
		}
		if (list2 != null)
		{
			to.adrm<tlo>(elements, list2);
		}
		position += consumed;
		eved = position;
		return elements;
	}

	public override List<tlo> AppendFormulaSegment(string text, uka state, nrf.nrg location, int position)
	{
		return null;
	}

	/// <summary>
	/// Shrinks a size by 3 but not below imf.chdn(scale). For example, 12 gives 9 when that minimum
	/// is at most 9, and gives the minimum otherwise.
	/// </summary>
	internal static float ComputeOffset(float size, float scale)
	{
		size -= 3f;
		float minimum = imf.chdn(scale);
		if (size <= minimum)
		{
			return minimum;
		}
		return size;
	}

	/// <summary>
	/// Walks left from position to decide whether the token there follows a '_' or '^'. Spaces are
	/// skipped and braces are counted backwards, so a whole {...} group is passed over and the test
	/// is made at its opening brace. At the first place outside a group, it returns true only when
	/// the trimmed text before that place ends in '_' or '^'; reaching index 0 gives false. For
	/// "a_{bc}" scanned from the closing brace, the scan stops at '{' with "a_" before it and
	/// returns true. A start below 0, or only spaces, returns true.
	/// </summary>
	private static bool IsPrecededByScript(string text, int position)
	{
		int depth = 0;
		bool result = true;
		for (int i = position; i >= 0; i--)
		{
			switch (text[i])
			{
			case '{':
				depth--;
				break;
			case '}':
				depth++;
				break;
			case '|':
				break;
			case ' ':
				continue;
			}
			if (depth != 0)
			{
				continue;
			}
			string before = text.Substring(0, i).Trim();
			char c = '?';
			if (before.Length > 0)
			{
				// When i is 1, the single preceding character is treated as '?', so it never
				// counts as a script marker.
				c = ((i > 1) ? before[before.Length - 1] : '?');
			}
			if (i == 0)
			{
				result = false;
				break;
			}
			if (c == '_' || c == '^')
			{
				break;
			}
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// For '_', measures the whole list. For '^', takes the largest value over items that are not
	/// kov, seeded from the first item even if that item is a kov, so the list must not be empty.
	/// Any other character throws.
	/// </summary>
	private static float GetScriptBaseline(List<tlo> elements, char scriptChar)
	{
		switch (scriptChar)
		{
		case '_':
			return to.adrx(elements, to.tr.DownWithOutDescent);
		case '^':
		{
			float max = to.adrx(elements[0], to.tr.DownWithOutDescent);
			foreach (tlo item in elements)
			{
				if (!(item is kov))
				{
					float value = to.adrx(item, to.tr.DownWithOutDescent);
					if (value > max)
					{
						max = value;
					}
				}
			}
			return max;
		}
		default:
			throw new ArgumentException(StringTable.bsud(407775864) + scriptChar + StringTable.bsud(407767706));
		}
	}

	/// <summary>
	/// Builds the first script found in text. Characters before the first '^' or '_' are laid out
	/// as plain text and appended to elements, moving x past them; if there are none, an anchor
	/// from to.adts stands in for them. The script after the operator is read by dqe.bgnn, laid out
	/// at the size from ComputeOffset, shifted vertically, and returned at once. Text with no
	/// operator returns null. This method changes state's size, and callers pass in a newly
	/// constructed uka.
	/// </summary>
	private List<tlo> BuildScript(string text, uka state, nrf.nrg location, List<tlo> elements)
	{
		StringBuilder stringBuilder = new StringBuilder();
		List<tlo> list = null;
		hdq anchor = null;
		float x = location.dmph;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '^' || c == '_')
			{
				if (stringBuilder.Length != 0)
				{
					nrf.nrg location2 = new nrf.nrg(x, location.dmpi);
					List<tlo> textElements = evec.dmoe(stringBuilder.ToString(), state, location2, true);
					if (c == '^' && char.IsLetter(stringBuilder.ToString()[stringBuilder.ToString().Length - 1]))
					{
						// After text ending in a letter, a superscript is pushed right by a tenth
						// of the font size, for example 1.2 at size 12.
						location2.dmph += 3f * state.__n4105ad93b6c1a48b88b323ad() / 30f;
					}
					x = location2.dmph;
					stringBuilder.Remove(0, stringBuilder.Length);
					to.adrm<tlo>(elements, textElements);
				}
				else
				{
					anchor = to.adts(x, location.dmpi, state);
				}
				switch (c)
				{
				case '^':
				{
					float fontSize = ComputeOffset(state.__n4105ad93b6c1a48b88b323ad(), evec.dmob());
					state.__n8b005692e351c2136a51cb95(fontSize);
					state.__n81a56001b07e1ab5433d52bd();
					StringBuilder script = new StringBuilder();
					dqe.bgnn(text.Substring(i + 1), script, false);
					list = evec.dmoe(script.ToString(), state, new nrf.nrg(x, location.dmpi), false);
					float top = ((elements.Count > 0) ? to.adrx(elements, to.tr.UpLogical) : ((anchor == null) ? location.dmpi : to.adrx(anchor, to.tr.UpLogical)));
					float shift = to.adrx(list, to.tr.DownWithOutDescent) - top;
					// Moves the list so its measured bottom ends at top plus offset. For size 9,
					// offset = 4.5 - min(4, 3)/2 = 3.
					float offset = fontSize / 2f - (float)(Math.Min(4.0, 1.5 * Math.Abs(fontSize - 7f)) / 2.0);
					shift -= offset;
					to.adsi(list, 0f - shift);
					return list;
				}
				case '_':
				{
					float fontSize = ComputeOffset(state.__n4105ad93b6c1a48b88b323ad(), evec.dmob());
					state.__n8b005692e351c2136a51cb95(fontSize);
					state.__n81a56001b07e1ab5433d52bd();
					StringBuilder script = new StringBuilder();
					dqe.bgnn(text.Substring(i + 1), script, false);
					list = evec.dmoe(script.ToString(), state, new nrf.nrg(x, location.dmpi), false);
					float top = to.adrx(list, to.tr.UpLogical);
					float bottom = ((elements.Count > 0) ? to.adrx(elements, to.tr.DownWithOutDescent) : ((anchor == null) ? location.dmpi : to.adrx(anchor, to.tr.DownWithOutDescent)));
					// Moves the list so its top lands at bottom minus half the size plus a term
					// capped at 3. For size 9, that term is 0.5 + min(5, 4)/2 = 2.5, so the shift
					// is bottom - top - 2.
					float delta = bottom - top - fontSize / 2f + (0.5f + Math.Min(5f, fontSize - 5f) / 2f);
					to.adsi(list, delta);
					return list;
				}
				default:
					throw new ArgumentException(StringTable.bsud(407775903) + c);
				}
			}
			stringBuilder.Append(c);
		}
		return list;
	}
}
internal sealed partial class DelegateWrapperFactory : jkl
{
	private sealed class DelegateFactory : lql
	{
		private readonly DelegateWrapperFactory factory;

		public DelegateFactory(DelegateWrapperFactory owner)
		{
			factory = owner;
		}

		/// <summary>
		/// Both wrappers are bound to the owning factory's cctp. The two-parameter overload below
		/// returns a TwoArgActionWrapper.
		/// </summary>
		public override object CreateOneArgAction<T>(Action<T> action)
		{
			Action<T> originalDelegate = action;
			return new OneArgActionWrapper<T>(originalDelegate, factory.cctp);
		}

		public override object CreateOneArgAction<T1, T2>(Action<T1, T2> action)
		{
			Action<T1, T2> originalDelegate = action;
			return new TwoArgActionWrapper<T1, T2>(originalDelegate, factory.cctp);
		}

		/// <summary>
		/// Looks the path up in the member set from factory.cctp.dykm() and calls the found member
		/// on sourceObject. The cast to kyf throws if the entry is of another kind.
		/// </summary>
		public override object InvokeScriptMember(object sourceObject, string propertyPath)
		{
			sro members = factory.cctp.dykm();
			kyf member = (kyf)members.__n75516dd95135678a003e4304(propertyPath);
			return member.__nd764fcf329fe40e139f359b8(sourceObject);
		}

		public qee CreateWrapper(cib source)
		{
			return new hnk(source);
		}

		/// <summary>
		/// Casts its argument to cib, so any other type throws InvalidCastException.
		/// </summary>
		public override qee CreateWrapper(object o)
		{
			return CreateWrapper((cib)o);
		}

		internal sealed class TwoArgActionWrapper<T0, T1> : vmx
		{
			private readonly Action<T0, T1> action;

			public TwoArgActionWrapper(Action<T0, T1> action, pvf context)
				: base(context, StringTable.bsud(408641095), (string[])null, (oml)null, false)
			{
				this.action = action;
				cxfc(context.dykq().bpuk());
			}

			/// <summary>
			/// Unwraps at most two parameters. Missing or null parameters become default(T0) or
			/// default(T1), and extra parameters are ignored. A value of a different type throws on
			/// the cast. The call always returns hje.cbzp.
			/// </summary>
			public override hje Invoke(hje target, hje[] parameters)
			{
				int num = Math.Min(2, parameters.Length);
				object[] array = new object[2];
				for (int i = 0; i < num; i++)
				{
					array[i] = parameters[i].__nbdc886d5da8eb1f94ddc4ad6();
				}
				action.Invoke((array[0] == null) ? default(T0) : (T0)array[0], (array[1] == null) ? default(T1) : (T1)array[1]);
				return hje.cbzp;
			}
		}

		internal sealed class OneArgActionWrapper<T0> : vmx
		{
			private readonly Action<T0> action;

			public OneArgActionWrapper(Action<T0> action, pvf context)
				: base(context, StringTable.bsud(408641095), (string[])null, (oml)null, false)
			{
				this.action = action;
				cxfc(context.dykq().bpuk());
			}

			/// <summary>
			/// Same as the two-argument wrapper, with one parameter: a missing or null value passes
			/// default(T0).
			/// </summary>
			public override hje Invoke(hje target, hje[] parameters)
			{
				int num = Math.Min(1, parameters.Length);
				object[] array = new object[1];
				for (int i = 0; i < num; i++)
				{
					array[i] = parameters[i].__nbdc886d5da8eb1f94ddc4ad6();
				}
				action.Invoke((array[0] == null) ? default(T0) : (T0)array[0]);
				return hje.cbzp;
			}
		}
	}
}
/// <summary>
/// Same pattern for itx, with the two shared read-write properties.
/// </summary>
internal sealed class ImageTypeBinder : BindingBase
{
	private static readonly Type managedType;

	static ImageTypeBinder()
	{
		managedType = typeof(itx);
	}

	public override void RegisterMembers()
	{
		dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
		dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
	}

	[SpecialName]
	public override Type ManagedType()
	{
		return managedType;
	}

	[SpecialName]
	protected override Type ValueType()
	{
		return ObjectType2.bqaa;
	}
}
/// <summary>
/// Registers one value in dtaw() under propertyName and can optionally pass it on to the object
/// named by maskPropertyName.
/// </summary>
internal class NamedValueBinding : owr
{
	private object staticValue;

	private string propertyName;

	private string maskPropertyName;

	public NamedValueBinding(string property)
	{
		propertyName = property;
	}

	public NamedValueBinding(string property, string maskProperty)
		: this(property)
	{
		maskPropertyName = maskProperty;
	}

	public NamedValueBinding(string property, object staticValue)
		: this(property)
	{
		this.staticValue = staticValue;
	}

	public NamedValueBinding(string property, object staticValue, string maskProperty)
		: this(property, staticValue)
	{
		maskPropertyName = maskProperty;
	}

	protected void StoreValue(Value value)
	{
		dtaw()[BindingKey()] = value;
	}

	/// <summary>
	/// With a static value, converts it through the binder found for its runtime type; otherwise it
	/// takes ewjf() from dtaw(). The value is stored before the mask step. Any exception in the
	/// mask step, including a failed cast to vqr, is swallowed, so the stored value stays and no
	/// error reaches the caller. A null or empty mask name skips that step.
	/// </summary>
	public override void RegisterMembers()
	{
		Value value;
		if (staticValue != null)
		{
			ResourceMetadataBase binder = dtaw().__n3b5caf79d711cfa78d68a237(staticValue.GetType());
			value = binder.dlss(staticValue);
		}
		else
		{
			value = dtaw().__nf7743c51e44d822e042a5814().ewjf();
		}
		StoreValue(value);
		if (string.IsNullOrEmpty(maskPropertyName))
		{
			return;
		}
		try
		{
			buz mask = foq.bssl(maskPropertyName, false);
			if (mask != null)
			{
				mask.__nc10220cf06dca48dad3c49cf(new gun((vqr)(object)value, dtaw()));
			}
		}
		catch (Exception)
		{
		}
	}

	[SpecialName]
	public override string BindingKey()
	{
		return propertyName;
	}
}
internal sealed class ValueAccessorBinder : ResourceMetadataBase
{
	private static readonly Type managedType;

	static ValueAccessorBinder()
	{
		managedType = typeof(efc);
	}

	[SpecialName]
	public override Type ManagedType()
	{
		return managedType;
	}

	public override void RegisterMembers()
	{
		dlsq(StringTable.bsud(408911627), PropertyFlags.ReadWrite);
	}

	/// <summary>
	/// Unlike ScriptMemberInvoker, names other than the two checked here do not throw; they return
	/// dtax(), as the setter branch does. The second branch reads arguments[0], so it needs one
	/// argument.
	/// </summary>
	protected override Value InvokeMember(string memberName, Value target, Value[] arguments)
	{
		efc accessor = (efc)target.__nc316b9dca16a16665d58fe67();
		if (memberName == StringTable.bsud(408384451))
		{
			return dtbc(accessor.blpb());
		}
		if (memberName == StringTable.bsud(408384467))
		{
			accessor.blpc(arguments[0].ToString());
		}
		return dtax();
	}
}
internal sealed class LocalizedLayoutItem : ElementItem
{
	private AssemblyNode owner;

	private float width;

	private float height;

	private string culture;

	/// <summary>
	/// This default language is used only by this constructor; LoadFromXml falls back to a
	/// string-table entry instead.
	/// </summary>
	internal LocalizedLayoutItem(AssemblyNode owner, ParameterBox parent, float height, float width, string language = "en-US")
		: this(owner, parent)
	{
		this.width = width;
		this.height = height;
		culture = language;
	}

	/// <summary>
	/// Copies width, height and culture from pageInfo, then hands pageInfo to eyvq.
	/// </summary>
	internal LocalizedLayoutItem(AssemblyNode owner, ParameterBox parent, LocalizedLayoutItem pageInfo)
		: this(owner, parent)
	{
		CopyFrom(pageInfo);
		eyvq(pageInfo, true);
	}

	internal LocalizedLayoutItem(AssemblyNode owner, ParameterBox parent)
		: base(parent)
	{
		// Every constructor passes through here, so each instance is marked as thj.Page.
		eyvc = thj.Page;
		this.owner = owner;
	}

	/// <summary>
	/// Reads page settings from XML. The named attribute must be present, because .Value is read
	/// straight from the indexer result. An empty value registers the namespace prefix with a
	/// fallback string from the table.
	/// </summary>
	internal override void LoadFromXml(XmlElement element)
	{
		KeyValuePair<int, AssemblyNode> entry = default(KeyValuePair<int, AssemblyNode>);
		string value = element.Attributes[StringTable.bsud(408894383)].Value;
		owner.bzgy().dvhf().AddNamespace(StringTable.bsud(408456519), string.IsNullOrEmpty(value) ? StringTable.bsud(408549177) : value);
		DateTime now;
		// When evof.cuwk() is true, a message with the current time and the key from evof.cuxs()
		// goes to FillRuleParser.fjbq. This happens both before and after the load.
		if (evof.cuwk())
		{
			now = DateTime.Now;
			entry = evof.cuxs();
			FillRuleParser.fjbq(now.ToString() + StringTable.bsud(408456523) + entry.Key.ToString() + StringTable.bsud(408456558));
		}
		// cuwl and cuwm bracket the whole read, including the base load and eywl.
		evof.cuwl();
		evof.cuwy(this, element);
		// A missing width or height reads as 0, and an empty culture falls back to a table entry.
		width = FillRuleParser.fjci(element, StringTable.bsud(408884954), 0f, true);
		height = FillRuleParser.fjci(element, StringTable.bsud(408885242), 0f, true);
		culture = FillRuleParser.fjck(element, StringTable.bsud(408937118), true);
		culture = ((!string.IsNullOrEmpty(culture)) ? culture : StringTable.bsud(408910645));
		base.LoadFromXml(element);
		eywl(new jvt(), element);
		evof.cuwm();
		if (evof.cuwk())
		{
			now = DateTime.Now;
			entry = evof.cuxs();
			FillRuleParser.fjbq(now.ToString() + StringTable.bsud(408456565) + entry.Key.ToString() + StringTable.bsud(408456558));
		}
	}

	internal override void Accept(IGeometryVisitor visitor)
	{
		// Children are visited, and the closing visitor call is made, only when the first call
		// returns true.
		if (visitor.__n683c82be2c9c4862abed31c5(this))
		{
			base.eywl(visitor);
			visitor.__n0765c2a3d48e423827bf8cec(this);
		}
	}

	internal AssemblyNode GetParentContainer()
	{
		return owner;
	}

	public float GetWidth()
	{
		return width;
	}

	public void SetWidth(float value)
	{
		width = value;
	}

	public float GetHeight()
	{
		return height;
	}

	public void SetHeight(float value)
	{
		height = value;
	}

	public string GetCulture()
	{
		return culture;
	}

	public void SetCulture(string value)
	{
		culture = value;
	}

	/// <summary>
	/// Attach calls go to the owner rather than to this item.
	/// </summary>
	internal override void AttachTo(ElementItem item, bool userContents = true)
	{
		owner.bzgw(item, userContents);
	}

	internal override void __n77777c584ccdef9e55ead56c(ElementItem item, CallType callType, bool userContents = true)
	{
		owner.bzgx(item, callType, userContents);
	}

	public LocalizedLayoutItem CloneItem()
	{
		// Clones under evof as the new parent.
		return (LocalizedLayoutItem)CloneItem(true, evof, null, -1);
	}

	internal override ElementItem CloneItem(bool copyInfo, ParameterBox newParent, ElementItem source, int options)
	{
		// The copy keeps the same owner, receives width, height and culture through CopyFrom, and
		// is then passed this item through eyvq.
		evom();
		LocalizedLayoutItem item = new LocalizedLayoutItem(owner, newParent);
		item.CopyFrom(this);
		item.eyvq(this, true);
		return item;
	}

	internal override void CopyFrom(ICopyable other)
	{
		// Throws InvalidCastException for any other ICopyable.
		LocalizedLayoutItem item = (LocalizedLayoutItem)other;
		width = item.width;
		height = item.height;
		culture = item.culture;
	}
}
/// <summary>
/// Records drawing on a scratch page. On each Commit, it packs the operators, the annotations and
/// the furthest right and bottom extent into a qqf added to the caller's list.
/// </summary>
internal sealed class PdfPageFragment : hja<nwc>
{
	private IList<qqf> fragments;

	private Page page;

	private Matrix matrix;

	private SizeF size;

	/// <summary>
	/// Furthest right and bottom reached by tracked bounds and text positions; SetSize resets both
	/// to 0.
	/// </summary>
	private float maxRight;

	private float maxBottom;

	private lwn operators;

	public PdfPageFragment(Document parent, nwc documentService)
		: base(parent, documentService, true)
	{
		SetOperators(new lwn());
	}

	public PdfPageFragment(Page parent, nwc documentService, IList<qqf> destinationCollection, Matrix matrix)
		: this(parent.gfvw, documentService)
	{
		// fragments is set only here, so Commit needs an instance built with this constructor.
		fragments = destinationCollection;
		// A page is added and then deleted by its number, leaving cbxi holding a page removed from
		// the document's pages. That page is then given the parent page's number.
		cbxi = parent.gfvw.Pages.Add();
		parent.gfvw.Pages.Delete(cbxi.Number);
		cbxi.gfwg(parent.Number);
		page = parent;
		this.matrix = matrix;
	}

	public float GetMaxRight()
	{
		return maxRight;
	}

	private void SetMaxRight(float value)
	{
		maxRight = value;
	}

	public float GetMaxBottom()
	{
		return maxBottom;
	}

	private void SetMaxBottom(float value)
	{
		maxBottom = value;
	}

	public lwn GetOperators()
	{
		return operators;
	}

	public void SetOperators(lwn value)
	{
		operators = value;
	}

	protected override void __nf2fdae930b57e9eceba71e77(SizeF renderSize)
	{
		FormattedFragment.gefr(page, cbxi);
	}

	protected override lwn CreateOperators()
	{
		return new lwn();
	}

	protected override void StoreSize(SizeF value)
	{
		size = value;
	}

	public override void SetSize(SizeF value)
	{
		base.SetSize(value);
		SetMaxBottom(0f);
		SetMaxRight(0f);
	}

	/// <summary>
	/// Does nothing unless the page resources are an xrd. Otherwise the page contents are cleared,
	/// refilled from cbxm and processed through cbxo. The resulting content operators are then
	/// appended to GetOperators() for the next Commit.
	/// </summary>
	protected override void ApplyContents()
	{
		xrd resources = cbxi.gfvx.__n557c1c0c8665bc6569a7c20b() as xrd;
		if (resources == null)
		{
			return;
		}
		cbxn.ghgw().edxh().bczb();
		cbxi.Contents.gfml().Clear();
		cbxi.Contents.Add((ICollection<Operator>)cbxm);
		cbxo.dnmq(resources);
		cbxo.dnmt(cbxi.gfvx);
		cbxo.dnms();
		cbxi.gfxn();
		resources.__nf7e96ff5881ad3ea054e3496(-1);
		for (int i = 0; i < cbxi.Contents.gfml().Count; i++)
		{
			GetOperators().Add(cbxi.Contents.gfml()[i]);
		}
		cbxi.gfyl();
	}

	protected override DraneZo.Rectangle TransformRect(DraneZo.Rectangle rect)
	{
		return matrix.Transform(rect);
	}

	public override bool TrackBounds(gue element, RectangleF bounds)
	{
		bool result;
		try
		{
			result = base.TrackBounds(element, bounds);
		}
		finally
		{
			// Runs in finally, so the extent is updated even if the base call throws. Bounds are
			// mapped through cbyi first, and elements with the two listed tag names are not
			// counted.
			bounds = cbyi(bounds);
			if (element.TagName != StringTable.bsud(408661672) && element.TagName != StringTable.bsud(408715885))
			{
				SetMaxRight(Math.Max(GetMaxRight(), bounds.Right));
				SetMaxBottom(Math.Max(GetMaxBottom(), bounds.Bottom));
			}
		}
		return result;
	}

	public override void ShowText(string text, PointF position)
	{
		UpdateExtent(position);
		base.ShowText(text, position);
	}

	public override void ShowTextNextLine(string text, PointF position)
	{
		UpdateExtent(position);
		base.ShowTextNextLine(text, position);
	}

	/// <summary>
	/// The right edge is the x position plus aoxk() + aoxl() of each item in the current list; the
	/// bottom edge is the y position.
	/// </summary>
	private void UpdateExtent(PointF pos)
	{
		float x = pos.X;
		foreach (bew item in crxp().__ne3dd0a213acc7c016ee7bb1f().dvma())
		{
			x += item.aoxk() + item.aoxl();
		}
		SetMaxRight(Math.Max(GetMaxRight(), x));
		float y = pos.Y;
		SetMaxBottom(Math.Max(GetMaxBottom(), y));
	}

	public override void Commit()
	{
		base.Commit();
		qqf fragment = new qqf();
		// The operators are moved into the fragment and the list is replaced, so the next Commit
		// starts empty. The extent is not reset here.
		foreach (Operator current in GetOperators())
		{
			fragment.ecyw().Add(current);
		}
		SetOperators(new lwn());
		fragment.eczb(cbxi);
		fragment.ecyz(cbxi.Annotations);
		fragment.eczd(new PointF(GetMaxRight(), GetMaxBottom()));
		fragments.Add(fragment);
	}

	protected override void OnReset()
	{
	}
}
internal sealed partial class DefaultNamedBinding : NamedValueBinding
{
	private static readonly oyk defaultValue;

	static DefaultNamedBinding()
	{
		// One oyk instance shared by the class, created once by the static constructor.
		defaultValue = new oyk();
	}
}
