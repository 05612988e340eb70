/*
 * Defines a text-box field that can draw its own appearance, plus a set of classes that bind
 * script-visible member names to host types. AutoSizedTextBoxField's constructor fills
 * collectedItems through the nested ItemCollector and decides needsCustomAppearance.
 * BuildAppearanceOperators then either defers to the base class, or resolves a font resource, lays
 * out the value and writes one positioned, colored text run per collected item. GetVerticalOffset
 * caps the font size at a non-zero maxFontSize before computing the offset. Each binding class
 * ties its bound type to HostObjectBinding.hdkType by registering a fixed list of read-write
 * names, and ScriptFunctionBinding also answers two pairs of method names.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Operators;

///<summary>Represents a text field.</summary>
internal sealed class AutoSizedTextBoxField : TextBoxField
{
	public AutoSizedTextBoxField(pss field, Page page, Rectangle rect)
		: base(page, rect)
	{
		this.collectedItems = new List<wad>();
		pim source = field.dxpb() as pim;
		this.defaultResourceSource = source;
		// A value of 0 means no cap in GetVerticalOffset.
		this.maxFontSize = field.dxph();
		// The collector appends every wad it receives to collectedItems; this runs during
		// construction, so the list is complete before any appearance is built.
		AutoSizedTextBoxField.ItemCollector collector = new AutoSizedTextBoxField.ItemCollector(this.collectedItems);
		if (field.dugp() != null)
		{
			field.dugp().__n29c3e435d437ab91ce207319(collector);
			// The custom appearance is enabled when at least one item was collected, or when both
			// strings from the field are null or empty; if field.dugp() is null, neither happens
			// and the base appearance is used.
			if (this.collectedItems.Count != 0 || (string.IsNullOrEmpty(field.dxoz()) && string.IsNullOrEmpty(field.dxox())))
			{
				this.needsCustomAppearance = true;
			}
		}
	}

	/// <summary>
	/// Ignores pageHeight and sum. For example, rectHeight 100, height 20 and textSize 12 give 92.
	/// </summary>
	protected override double GetYOffset(double pageHeight, double rectHeight, double height, double sum, double textSize)
	{
		return rectHeight - height + textSize;
	}

	/// <summary>
	/// fontSize is a ref parameter, so the caller also sees the capped size. The text block height
	/// is linesCount times fontSize. Alignments other than Center and Bottom give 0, Bottom gives
	/// lineSkip minus the block height plus the full value read from defaultResourceSource, and
	/// Center gives half of both. Two lines at size 10 with lineSkip 50, centered and with no
	/// source, give (50-20)/2 = 15.
	/// </summary>
	protected override float GetVerticalOffset(int linesCount, float lineSkip, ref double fontSize)
	{
		float num = 0f;
		float num2 = 0f;
		if (!this.maxFontSize.Equals(0f))
		{
			if (fontSize > (double)this.maxFontSize)
			{
				fontSize = (double)this.maxFontSize;
			}
		}
		float num3 = (float)((double)linesCount * fontSize);
		if (this.VerticalAlignment != VerticalAlignment.Center)
		{
			if (this.VerticalAlignment == VerticalAlignment.Bottom)
			{
				num = lineSkip - num3;
				if (this.defaultResourceSource != null)
				{
					num2 = (float)this.defaultResourceSource.dvkd().fwha().__n94fba323a3732f01dc277ae9(this.defaultResourceSource.cyqb());
				}
			}
		}
		else
		{
			num = (lineSkip - num3) / 2f;
			if (this.defaultResourceSource != null)
			{
				num2 = (float)this.defaultResourceSource.dvkd().fwha().__n94fba323a3732f01dc277ae9(this.defaultResourceSource.cyqb()) / 2f;
			}
		}
		return num + num2;
	}

	internal override List<Operator> BuildAppearanceOperators(Annotation.xge normalAppearanceState, Annotation annotation)
	{
		// Without needsCustomAppearance, the base class builds all operators.
		if (!this.needsCustomAppearance)
		{
			return base.BuildAppearanceOperators(normalAppearanceState, annotation);
		}
		Rectangle rotatedRect = annotation.RotatedRect;
		DefaultAppearance defaultAppearance = this.DefaultAppearance;
		// An entry on the annotation itself replaces the field's DefaultAppearance.
		if (annotation.frgq().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320251454)))
		{
			defaultAppearance = new DefaultAppearance(annotation.frgq()[StringTable.xlq(-320251454)]);
		}
		// The list is bracketed by BMC/GSave and GRestore/EMC, and the BT/ET text object is
		// emitted even when there is no text.
		List<Operator> list = new List<Operator>();
		list.Add(new BMC(StringTable.xlq(-320257321)));
		list.Add(new GSave());
		list.AddRange(this.__n3f534119af151913cad58bdb(normalAppearanceState, annotation));
		string text = this.Value;
		// A null Value falls back to an entry in this field's own dictionary.
		if (this.Value == null && this.frgq().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320233682)))
		{
			text = this.frgq()[StringTable.xlq(-320233682)].__n3e4720b808afe0dccc5c3320().__n7902e1504cb0f43bf0ea5045();
		}
		list.Add(new BT());
		AppearanceDictionary appearanceDictionary = annotation.States;
		var fonts = appearanceDictionary[StringTable.xlq(-319926226)].Resources.Fonts;
		Host fontResource = null;
		string text2 = defaultAppearance.FontName;
		if (string.IsNullOrEmpty(text2))
		{
			// An empty font name is replaced by a fixed name before any lookup.
			text2 = StringTable.xlq(-320008726);
		}
		string text3 = null;
		// yx is a sub-dictionary of the normal appearance stream; if its font dictionary already
		// holds text2, that entry becomes the font resource.
		PdfDictionary yx = appearanceDictionary[StringTable.xlq(-319926226)].fxnu.__n3528b50e1bc61be996ff9dc5()[StringTable.xlq(-319943944)].__n3528b50e1bc61be996ff9dc5();
		if (yx.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319899142)) && yx[StringTable.xlq(-319899142)].__n3528b50e1bc61be996ff9dc5().__n7a209ea4a09b862a89c98d92(text2))
		{
			fontResource = yx[StringTable.xlq(-319899142)].__n3528b50e1bc61be996ff9dc5()[text2].__n293b4d82bc70e4fe618f481b();
			text3 = text2;
		}
		// A match in this document-level dictionary replaces the local match and is then copied
		// into yx's font dictionary.
		if (DocumentContext.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15() != null && DocumentContext.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320233668)))
		{
			PdfDictionary yx2 = DocumentContext.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()[StringTable.xlq(-320233668)].__n3528b50e1bc61be996ff9dc5();
			if (yx2.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319899142)))
			{
				PdfDictionary yx3 = yx2[StringTable.xlq(-319899142)].__n3528b50e1bc61be996ff9dc5();
				if (yx3.__n7a209ea4a09b862a89c98d92(text2))
				{
					fontResource = yx3[text2].__n293b4d82bc70e4fe618f481b();
					text3 = text2;
					if (fontResource != null)
					{
						if (!yx.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319899142)))
						{
							// The local font sub-dictionary is created when it is missing.
							yx.__neb61de4dcd04124125b0d052(StringTable.xlq(-319899142), new DictionaryValue((FormContext)yx));
						}
						PdfDictionary yx4 = yx[StringTable.xlq(-319899142)].__n3528b50e1bc61be996ff9dc5();
						string text4 = string.Empty;
						int num = 0;
						// If the local entry under text2 is the same object as the one found, the
						// name is reused. Otherwise a fixed separator and 1, 2 and so on are
						// appended until the name is unused: if text2 and text2 plus separator
						// plus 1 are both taken by other objects, the loop stops at 2.
						if (!(yx4.__n7a209ea4a09b862a89c98d92(text2) && yx4[text2].__n293b4d82bc70e4fe618f481b() != null && yx4[text2].__n293b4d82bc70e4fe618f481b().__n1576812a9d0050c9db873f76() == fontResource.__n1576812a9d0050c9db873f76()))
						{
							while (yx4.__n7a209ea4a09b862a89c98d92(text2 + text4))
							{
								num++;
								text4 = StringTable.xlq(-319881362) + num;
							}
						}
						string text5 = text2;
						text2 = text5 + text4;
						text3 = text2;
						// The resource is stored under the chosen name, which is also text3, so
						// SelectFont later refers to an entry the appearance resources contain.
						yx4.__neb61de4dcd04124125b0d052(text2, (IPdfValue)fontResource);
					}
				}
			}
		}
		ContentStream contentStream = CurveFactory.dvye(appearanceDictionary[StringTable.xlq(-319926226)].fxnu.__n3528b50e1bc61be996ff9dc5()[StringTable.xlq(-319943944)].__n3528b50e1bc61be996ff9dc5());
		FontProgram fontProgram = null;
		FontInfo fontInfo = null;
		if (text != null)
		{
			TextEditor editor = new TextEditor();
			editor.ejnf(text);
			string text6 = editor.ejne();
			// Three ways of getting a font are tried in order: the resolved resource, encoders
			// built from the DefaultAppearance font name, and a final call with the plain text.
			// Each later way runs only while fontProgram or text3 is still null.
			if (fontResource != null && text3 != null)
			{
				fontInfo = CurveFactory.dvzs(fontResource);
				TextLayoutEngine.akuo(DataEntryReader.emnb(text6), contentStream, out fontProgram, ref fontInfo, ref text3);
			}
			if (fontProgram == null || text3 == null)
			{
				if (defaultAppearance != null && defaultAppearance.FontName != null)
				{
					TextLayoutEngine.akuk(new FontEncoding[]
					{
						new FontNameEncoder(defaultAppearance.FontName),
						new FontResourceEncoder(defaultAppearance.FontName)
					}, DataEntryReader.emnb(text6), contentStream, EncodingMode.Unicode, true, Annotation.UseFontSubset, out fontProgram, out fontInfo, out text3);
				}
			}
			if (fontProgram == null || text3 == null)
			{
				TextLayoutEngine.akun(text6, contentStream, out fontProgram, out fontInfo, out text3);
			}
			this.GetRectangle(true);
			// Each collected item gets its own saved graphics state, color, font size and
			// position, so settings do not carry over between items.
			foreach (wad current in this.collectedItems)
			{
				list.Add(new GSave());
				list.Add(new SetRGBColor(blx.akpe(current.fful())));
				list.Add(new SelectFont(text3, (double)current.ffuk().cyqb()));
				double offsetX;
				// An X of 0 becomes 0.5, and Y is measured down from the top of the rotated
				// rectangle: height 40 and point (0,12) move the text to (0.5, 28).
				if (current.ffus().X != 0f)
				{
					offsetX = (double)current.ffus().X;
				}
				else
				{
					offsetX = 0.5;
				}
				double rectHeight = (double)rotatedRect.Height;
				System.Drawing.PointF pointF = current.ffus();
				list.Add(new MoveTextPosition(offsetX, rectHeight - (double)pointF.Y));
				FontProgram glyphs;
				// The item's text is encoded through fontInfo into glyphs that ShowText writes.
				fontInfo.__n2171eeb9d487586715b71939(current.__nfb83513e1454e5085dacad81(), out glyphs, null);
				list.Add(new ShowText(-1, new EncodedText(glyphs)));
				list.Add(new GRestore());
			}
		}
		list.Add(new ET());
		list.Add(new GRestore());
		list.Add(new EMC());
		return list;
	}

	/// <summary>
	/// Receives items from field.dugp() and appends each one to the list it was given, which is the
	/// owning field's collectedItems.
	/// </summary>
	private sealed class ItemCollector : FieldContainerBase
	{
		public ItemCollector(List<wad> field)
		{
			this.target = field;
		}
		public override void Collect(wad field)
		{
			this.target.Add(field);
		}

		private List<wad> target;
	}

	private List<wad> collectedItems;
	private pim defaultResourceSource;
	private float maxFontSize;
	private bool needsCustomAppearance;
}

/// <summary>
/// Binds vva, registering its members as read-write; InvokeFunction handles two pairs of method
/// names and sends any other name to the base class.
/// </summary>
internal sealed class ScriptFunctionBinding : RegistrationBase
{
	static ScriptFunctionBinding()
	{
		// The bound type is set once per class by the static constructor and returned by
		// GetBoundType.
		targetType = typeof(vva);
	}
	public override void RegisterMembers()
	{
		this.anfa(StringTable.xlq(-320842598), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320475682), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320145342), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320491144), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320143494), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320147058), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320143910), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320250094), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319906596), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320499998), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320501482), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320501040), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320842266), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490543), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490522), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490517), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320490512), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320599022), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320842709), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488131), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320524343), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320842241), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319919609), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319907130), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319906653), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319906626), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320842709), AccessLevel.ReadWrite);
	}
	public override Type GetBoundType()
	{
		return targetType;
	}
	protected override Type GetHostType()
	{
		return HostObjectBinding.hdkType;
	}
	protected override ScriptValue InvokeFunction(string methodName, ScriptValue obj, ScriptValue[] args)
	{
		vva sets = (vva)obj.__n9eef85fa4a3690657110e47c();
		if (methodName == StringTable.xlq(-320842582) || methodName == StringTable.xlq(-320842692))
		{
			// A non-null value from fevc() is wrapped by dawp; otherwise dawl() is returned.
			if (sets.fevc() != null)
			{
				return dawp(sets.fevc());
			}
			return dawl();
		}
		if (methodName == StringTable.xlq(-320842682) || methodName == StringTable.xlq(-320842295))
		{
			// The first argument is stored as a string, and dawk() is returned.
			sets.fevd(args[0].ToString());
			return dawk();
		}
		return base.InvokeFunction(methodName, obj, args);
	}

	private static readonly Type targetType;
}

/// <summary>
/// Binds gun, registering three read-write names, two of which every binding class here also
/// registers.
/// </summary>
internal sealed class TextBinding : RegistrationBase
{
	static TextBinding()
	{
		targetType = typeof(gun);
	}
	public override void RegisterMembers()
	{
		this.anfa(StringTable.xlq(-319894427), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}
	public override Type GetBoundType()
	{
		return targetType;
	}
	protected override Type GetHostType()
	{
		return HostObjectBinding.hdkType;
	}

	private static readonly Type targetType;
}

/// <summary>
/// Binds iwr, registering three read-write names.
/// </summary>
internal sealed class ImageBinding : RegistrationBase
{
	static ImageBinding()
	{
		targetType = typeof(iwr);
	}
	public override void RegisterMembers()
	{
		this.anfa(StringTable.xlq(-320488131), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}
	public override Type GetBoundType()
	{
		return targetType;
	}
	protected override Type GetHostType()
	{
		return HostObjectBinding.hdkType;
	}

	private static readonly Type targetType;
}

/// <summary>
/// Binds uxf, registering seven read-write names.
/// </summary>
internal sealed class WideBinding : RegistrationBase
{
	static WideBinding()
	{
		targetType = typeof(uxf);
	}
	public override void RegisterMembers()
	{
		this.anfa(StringTable.xlq(-319907792), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320491349), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320148252), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320491332), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-319932854), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}
	public override Type GetBoundType()
	{
		return targetType;
	}
	protected override Type GetHostType()
	{
		return HostObjectBinding.hdkType;
	}

	private static readonly Type targetType;
}

/// <summary>
/// Binds lrd, registering only the two names shared by all binding classes here.
/// </summary>
internal sealed class PropertyBinding : RegistrationBase
{
	static PropertyBinding()
	{
		targetType = typeof(lrd);
	}
	public override void RegisterMembers()
	{
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}
	public override Type GetBoundType()
	{
		return targetType;
	}
	protected override Type GetHostType()
	{
		return HostObjectBinding.hdkType;
	}

	private static readonly Type targetType;
}

/// <summary>
/// Binds kew, registering four read-write names.
/// </summary>
internal sealed class ExtendedBinding : RegistrationBase
{
	static ExtendedBinding()
	{
		targetType = typeof(kew);
	}
	public override void RegisterMembers()
	{
		this.anfa(StringTable.xlq(-320188138), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488131), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}
	public override Type GetBoundType()
	{
		return targetType;
	}
	protected override Type GetHostType()
	{
		return HostObjectBinding.hdkType;
	}

	/// <summary>
	/// Assigned once by the static constructor above.
	/// </summary>
	private static readonly Type targetType;
}
