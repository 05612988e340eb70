/*
 * Groups several small internal types: a four-slot holder of PointCoord values, a scriptable
 * select element, a colour-blending formula, a forwarding action, three commands that work on an
 * EvalStack, an exception with an integer code, and a factory. The select element keeps its own
 * selectedIndex alongside the Selected flags of its option children, and only the Value setter
 * updates both together. Each command checks the stack with MatchesTypes, reads its operands with
 * the PeekAs helpers starting from the last type listed, and reports bad input through
 * DocumentItem.ReportError instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal sealed class SlotHolder
{
	/// <summary>
	/// The only constructor overwrites all four fields, so these initial PointCoord instances are
	/// always replaced by the caller's references.
	/// </summary>
	private PointCoord firstSlot = new PointCoord();

	private PointCoord secondSlot = new PointCoord();

	private PointCoord thirdSlot = new PointCoord();

	private PointCoord fourthSlot = new PointCoord();

	public SlotHolder(PointCoord first, PointCoord second, PointCoord third, PointCoord fourth)
	{
		firstSlot = first;
		secondSlot = second;
		thirdSlot = third;
		fourthSlot = fourth;
	}

	public void SetSecondSlot(PointCoord value)
	{
		secondSlot = value;
	}

	public PointCoord GetSecondSlot()
	{
		return secondSlot;
	}

	public void SetThirdSlot(PointCoord value)
	{
		thirdSlot = value;
	}

	public PointCoord GetThirdSlot()
	{
		return thirdSlot;
	}

	public void SetFourthSlot(PointCoord value)
	{
		fourthSlot = value;
	}

	public PointCoord GetFourthSlot()
	{
		return fourthSlot;
	}

	public PointCoord GetFirstSlot()
	{
		return firstSlot;
	}

	public void SetFirstSlot(PointCoord value)
	{
		firstSlot = value;
	}
}
[ComVisible(true)]
[Scriptable]
[DomName("HTMLSelectElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class HtmlSelect : HtmlElement
{
	private ElementRef2 elementRef;

	/// <summary>
	/// A value of -1 means no option is selected; the SelectedIndex setter changes only this field
	/// and leaves the options' Selected flags as they are.
	/// </summary>
	private int selectedIndex = -1;

	[DomName("type")]
	public string Type
	{
		get
		{
			if (!Multiple)
			{
				return StringTable5.Lookup(-844901654);
			}
			return StringTable5.Lookup(-844901639);
		}
	}

	[DomName("selectedIndex")]
	public int SelectedIndex
	{
		get
		{
			return selectedIndex;
		}
		set
		{
			// Out-of-range values clear the selection instead of throwing. With 3 options, 2 is
			// kept and 3 becomes -1; with no options, Length - 1 is -1, so every value becomes -1.
			if (value < 0 || value > Length - 1)
			{
				selectedIndex = -1;
			}
			else
			{
				selectedIndex = value;
			}
		}
	}

	[DomName("value")]
	public string Value
	{
		get
		{
			// Returns the text of the first option marked Selected, or an empty string when none
			// is.
			using (IEnumerator<Element6> enumerator = Options.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (((OptionElement2)enumerator.Current).Selected)
					{
						return ((OptionElement2)enumerator.Current).TextContent;
					}
				}
			}
			return string.Empty;
		}
		set
		{
			// The first pass clears every Selected flag. Reset then reuses the same enumerator for
			// a second pass, which marks only the first option whose text equals the value. If
			// nothing matches, no option stays selected and selectedIndex becomes -1.
			using (IEnumerator<Element6> enumerator = Options.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					((OptionElement2)enumerator.Current).Selected = false;
				}
				enumerator.Reset();
				int index = 0;
				int found = -1;
				while (enumerator.MoveNext())
				{
					if (enumerator.Current.TextContent.Equals(value))
					{
						found = index;
						((OptionElement2)enumerator.Current).Selected = true;
						break;
					}
					index++;
				}
				selectedIndex = found;
			}
		}
	}

	[DomName("length")]
	public int Length
	{
		get
		{
			return Options.Length;
		}
		set
		{
			// Setting the current length does nothing, and a negative length is treated as 0,
			// which removes every option.
			if (value == Options.Length)
			{
				return;
			}
			if (value < 0)
			{
				value = 0;
			}
			int num;
			if (value < Options.Length)
			{
				// Shrinking skips the first value options while counting value down, then collects
				// the rest. For example, 5 options with value 2 keep the first two and collect
				// three. They are gathered into a list first, so removal through gnkm happens
				// after enumeration ends.
				IEnumerator<Element6> enumerator = Options.GetEnumerator();
				List<Element6> list = new List<Element6>();
				while (enumerator.MoveNext())
				{
					if (value == 0)
					{
						list.Add(enumerator.Current);
						continue;
					}
					value--;
				}
				foreach (Node3 current in list)
				{
					gnkm(current);
				}
				return;
			}
			// Growing appends value minus the current option count new elements made by
			// OwnerDocument.gwvy. The difference is computed once, so going from 2 to 5 appends
			// exactly 3.
			for (num = value - Options.Length; num > 0; num--)
			{
				gnkn(OwnerDocument.gwvy(StringTable5.Lookup(-844939482)));
			}
		}
	}

	[DomName("options")]
	public IOptionList Options
	{
		get
		{
			// Each access builds a new NodeList6 over this element, so every read reflects the
			// current children.
			return new NodeList6(this, AttributeNames.AttributeNameTable.djai);
		}
	}

	[DomName("disabled")]
	public bool Disabled
	{
		get
		{
			// Disabled and Multiple are boolean attributes read and written through
			// AttributeAccessor.
			return AttributeAccessor.cuef(this, AttributeNames.nmp.dity);
		}
		set
		{
			AttributeAccessor.cueg(this, AttributeNames.nmp.dity, value);
		}
	}

	[DomName("multiple")]
	public bool Multiple
	{
		get
		{
			return AttributeAccessor.cuef(this, AttributeNames.nmp.divp);
		}
		set
		{
			AttributeAccessor.cueg(this, AttributeNames.nmp.divp, value);
		}
	}

	[DomName("name")]
	public string Name
	{
		get
		{
			// Returns an empty string when the attribute is absent.
			return GetStyleValue(AttributeNames.nmp.disr, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.nmp.disr, value);
		}
	}

	[DomName("size")]
	public int Size
	{
		set
		{
			SetStyleValue(AttributeNames.nmp.ditk, value);
		}
	}

	[DomName("tabIndex")]
	public int TabIndex
	{
		set
		{
			SetStyleValue(AttributeNames.nmp.disu, value);
		}
	}

	internal HtmlSelect(ElementContext2 context, DocumentContext document)
		: base(context, document)
	{
	}

	[DomName("add")]
	internal void Add(HtmlElement element, HtmlElement before)
	{
	}

	[DomName("remove")]
	internal void Remove(int index)
	{
	}

	[DomName("blur")]
	internal void Blur()
	{
	}

	[DomName("focus")]
	internal void Focus()
	{
	}
}
internal sealed class ColorCompositor : MatrixTransformBase
{
	public override void __n7102807eefa71fabad004834(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha)
	{
		// Each channel is Cs*Cb + Cs*(1-ab) + Cb*(1-as), the multiply blend in premultiplied form.
		// For example, a source of 0.5 and a backdrop of 0.4, both with alpha 1, give 0.2. Alpha
		// is the union as + ab - as*ab, so two alphas of 0.5 give 0.75.
		resultRed = sourceRed * backdropRed + (1f - backdropAlpha) * sourceRed + (1f - sourceAlpha) * backdropRed;
		resultGreen = sourceGreen * backdropGreen + (1f - backdropAlpha) * sourceGreen + (1f - sourceAlpha) * backdropGreen;
		resultBlue = sourceBlue * backdropBlue + (1f - backdropAlpha) * sourceBlue + (1f - sourceAlpha) * backdropBlue;
		resultAlpha = 1f - (1f - sourceAlpha) * (1f - backdropAlpha);
	}

	public override Vector4 __n7102807eefa71fabad004834(Vector4 source, Vector4 backdrop)
	{
		float sourceAlpha = source.W;
		float backdropAlpha = backdrop.W;
		// Does the same calculation on vectors. W holds alpha, and gzol, Y and gzon are taken as
		// the three colour components.
		Vector3 sourceColor = new Vector3(source.gzol, source.Y, source.gzon);
		Vector3 backdropColor = new Vector3(backdrop.gzol, backdrop.Y, backdrop.gzon);
		return new Vector4(sourceColor * backdropColor + sourceColor * (1f - backdropAlpha) + backdropColor * (1f - sourceAlpha), 1f - (1f - sourceAlpha) * (1f - backdropAlpha));
	}
}
internal abstract class ForwardingHandler : SlideShowAction
{
	protected HandlerTarget target;

	internal abstract void RegisterTargets(IDictionary<string, HandlerTarget> targets);

	/// <summary>
	/// Nothing happens without a target. Otherwise the context is first given a looked-up string
	/// through ekuz, and only then is the call passed to the target.
	/// </summary>
	public override void Run(EventContext context)
	{
		if (target != null)
		{
			context.ekuz(StringTable5.Lookup(-845089589));
			target.bxdu(context);
		}
	}
}
[Serializable]
internal sealed class RotationCommand : CommandBase4
{
	private bool initialized;

	public RotationCommand()
	{
		if (!initialized)
		{
			// initialized is always false in a new instance, so every construction fills coxn with
			// one expected operand type, DocumentItem.
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string __n172f7ab4e214864383e712b5()
	{
		return StringTable5.Lookup(-844994412);
	}

	private void InitializeOperandTypes()
	{
		coxn = new Type[1] { typeof(DocumentItem) };
	}

	public override bool __n56812aa709e5b4c034f15e89(EvalStack stack)
	{
		// With a single numeric operand, the number is converted to float and passed to an object
		// obtained from the stack.
		if (stack.MatchesTypes(typeof(ActionTypeBase)))
		{
			float value = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
			stack.__n9ceaa4ac80af10b144b7e2f3().__nfd21f636cfd610ae9c0e621c(value);
		}
		else if (stack.MatchesTypes(typeof(ActionTypeBase), typeof(ArrayNode)))
		{
			ArrayNode matrix = stack.PeekAsDelegateValue();
			if (matrix.__nf68959278447db25c59373d6() >= 6)
			{
				// Degrees are converted to radians, and the first six array entries are set to
				// [cos, sin, -sin, cos, 0, 0], a pure rotation with no translation. For example,
				// 90 degrees gives roughly [0, 1, -1, 0, 0, 0]. The same array is then pushed
				// back.
				double angle = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af() * (Math.PI / 180.0);
				double sin = Math.Sin(angle);
				double cos = Math.Cos(angle);
				matrix.__na725fe58f6618fd7de7b262f(0, cos);
				matrix.__na725fe58f6618fd7de7b262f(1, sin);
				matrix.__na725fe58f6618fd7de7b262f(2, 0.0 - sin);
				matrix.__na725fe58f6618fd7de7b262f(3, cos);
				matrix.__na725fe58f6618fd7de7b262f(4, 0.0);
				matrix.__na725fe58f6618fd7de7b262f(5, 0.0);
				stack.Push(matrix);
			}
			else
			{
				// An array shorter than six entries is reported as an error and is not pushed
				// back.
				DocumentItem.ReportError(stack, new DisplayNameProvider());
			}
		}
		else
		{
			DocumentItem.ReportError(stack, new UnsupportedError());
		}
		return true;
	}
}
[Serializable]
internal sealed class MatrixRestoreCommand : ThrowingNode
{
	private bool restore;

	private System.Drawing.Drawing2D.Matrix savedMatrix;

	private MatrixRestoreCommand(bool restore, System.Drawing.Drawing2D.Matrix savedMatrix)
	{
		this.restore = restore;
		this.savedMatrix = savedMatrix;
	}

	public override string __n172f7ab4e214864383e712b5()
	{
		return StringTable5.Lookup(-844232662);
	}

	public override bool Execute(EvalStack stack)
	{
		// The restore path runs after the copied list pushed below has executed. It restores the
		// saved matrix only if one was built and returns true once its node is popped.
		if (restore)
		{
			stack.GetSessionState().__n6759cbaf1b2fc70a34d41d40();
			if (savedMatrix != null)
			{
				stack.__n9ceaa4ac80af10b144b7e2f3().__n892fece9082bb4022bf7ac5d(savedMatrix);
			}
			stack.__n9ceaa4ac80af10b144b7e2f3().__nd22796b214188bb967bcbd8d();
			stack.PopNode();
			return true;
		}
		if (!stack.MatchesTypes(typeof(ValueList3)))
		{
			DocumentItem.ReportError(stack, new UnsupportedError());
			return true;
		}
		ValueList3 list = stack.PeekAsOperation();
		System.Drawing.Drawing2D.Matrix transform = null;
		// A six-element list on top is first treated as a matrix, and a second list beneath it is
		// then required as the body. If its entries cannot be cast, InvalidCastException is
		// swallowed, transform stays null, and that six-element list itself becomes the body.
		if (list.Size() == 6)
		{
			try
			{
				float[] values = list.ToFloatArray();
				transform = new System.Drawing.Drawing2D.Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
				if (!stack.MatchesTypes(typeof(ValueList3)))
				{
					DocumentItem.ReportError(stack, new UnsupportedError());
					return true;
				}
				list = stack.PeekAsOperation();
			}
			catch (InvalidCastException)
			{
			}
		}
		stack.PushDefaultTimestamp();
		stack.__n9ceaa4ac80af10b144b7e2f3().__n9814e8fc3077d80de2329aa7();
		stack.GetSessionState().__nb466f2d196945f29c5666fde(stack.GetSessionState().__naac6a482ec35b7d82c32a6ce());
		// The body is deep-cloned and the clone disabled, so running it leaves the operand list
		// untouched.
		ValueList3 copy = (ValueList3)list.DeepClone();
		copy.Disable();
		stack.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
		((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(new MatrixRestoreCommand(true, transform));
		((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(copy);
		return false;
	}
}
[Serializable]
internal sealed class ArraySetCommand : ArrayCommandBase
{
	public override string __n172f7ab4e214864383e712b5()
	{
		return StringTable5.Lookup(-844875820);
	}

	public override bool __n56812aa709e5b4c034f15e89(EvalStack stack)
	{
		// Array and list forms need an index from 0 to count minus 1. For a 3-element array, index
		// 3 is reported as an error and nothing is stored.
		if (stack.MatchesTypes(typeof(ArrayNode), typeof(IntegerValue), typeof(DocumentItem)))
		{
			DocumentItem value = stack.__na363f19c2920322cc5935102();
			IntegerValue index = stack.PeekAsIntValue();
			ArrayNode array = stack.PeekAsDelegateValue();
			if (index.GetInt() < 0 || index.GetInt() >= array.__nf68959278447db25c59373d6())
			{
				DocumentItem.ReportError(stack, new DisplayNameProvider());
			}
			else
			{
				array.__na725fe58f6618fd7de7b262f(index.GetInt(), value);
			}
		}
		else if (stack.MatchesTypes(typeof(ValueList3), typeof(IntegerValue), typeof(DocumentItem)))
		{
			DocumentItem value2 = stack.__na363f19c2920322cc5935102();
			IntegerValue index2 = stack.PeekAsIntValue();
			ValueList3 list = stack.PeekAsOperation();
			if (index2.GetInt() < 0 || index2.GetInt() >= list.Size())
			{
				DocumentItem.ReportError(stack, new DisplayNameProvider());
			}
			else
			{
				list.Set(index2.GetInt(), value2);
			}
		}
		else if (stack.MatchesTypes(typeof(ConfigSection), typeof(DocumentItem), typeof(DocumentItem)))
		{
			DocumentItem value3 = stack.__na363f19c2920322cc5935102();
			DocumentItem key = stack.__na363f19c2920322cc5935102();
			// The keyed form stores the value under the key and then labels the value with the
			// key's kind.
			stack.PeekAsBinding().SetEntry(key, value3);
			value3.SetLabel(key.GetKind());
		}
		else if (stack.MatchesTypes(typeof(TextSegment6), typeof(IntegerValue), typeof(IntegerValue)))
		{
			IntegerValue charValue = stack.PeekAsIntValue();
			IntegerValue index3 = stack.PeekAsIntValue();
			TextSegment6 text = stack.PeekAsArrayRef();
			if (index3.GetInt() < 0 || index3.GetInt() >= text.GetCount())
			{
				DocumentItem.ReportError(stack, new DisplayNameProvider());
			}
			else
			{
				// The text form writes the integer as a character at the index, checked against
				// GetCount.
				text.SetCharAt(index3.GetInt(), charValue.GetInt());
			}
		}
		else
		{
			DocumentItem.ReportError(stack, new UnsupportedError());
		}
		// Every form, errors included, returns true.
		return true;
	}
}
internal sealed class ScriptErrorException : Exception
{
	/// <summary>
	/// Set only by the constructor and exposed through GetErrorCode.
	/// </summary>
	private int errorCode;

	public ScriptErrorException(int errorCode, string message)
		: base(message)
	{
		this.errorCode = errorCode;
	}

	public int GetErrorCode()
	{
		return errorCode;
	}
}
internal sealed class WrapperFactory : FactoryBase, IElementFactory2, IFontProvider, IDisposableNode
{
	public IDOMImplementation GetFont(CreationContext context)
	{
		// Returns a new ElementWrapper built from the context on every call; nothing is cached.
		return new ElementWrapper(context);
	}
}
