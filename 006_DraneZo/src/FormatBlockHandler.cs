/*
 * Sets the rendering context's fill brush from the operand on top of an EvalStack. A color operand
 * first goes through TryDispatch on the current style name. If that fails, three style names read
 * the color from the symbol set, a name holding a table substring goes to TryApplyColor, and
 * anything else reports an error. A ConfigSection operand supplies its brush directly. When the
 * symbol set has a source, the handler queues a deferred copy of itself with its operands on the
 * attribute container instead of painting.
 */
using System;

[Serializable]
internal sealed class FormatBlockHandler : ActionRegistry3
{
	public FormatBlockHandler()
	{
		// typesInitialized is false on every new instance, so this branch runs for each
		// parameterless construction.
		bool flag = !this.typesInitialized;
		if (flag)
		{
			this.InitSupportedTypes();
			this.typesInitialized = true;
		}
	}

	public FormatBlockHandler(bool isDeferred)
	{
		this.isDeferred = isDeferred;
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-844232807);
	}

	private void InitSupportedTypes()
	{
		this.SupportedTypes = new Type[]
		{
			typeof(DocumentItem)
		};
	}

	/// <summary>
	/// Returns false only when the work has been queued on the attribute container; reported errors
	/// still return true.
	/// </summary>
	public override bool Execute(EvalStack child)
	{
		bool flag = child.MatchesTypes(typeof(ActionTypeBase));
		if (flag)
		{
			string text = child.GetRenderingContext().GetStyleName();
			bool flag2 = !this.TryDispatch(text, child);
			if (flag2)
			{
				bool flag3 = text.Equals(StringTable5.Lookup(-845087210)) || text.Equals(StringTable5.Lookup(-845035431)) || text.Equals(StringTable5.Lookup(-845035433));
				if (flag3)
				{
					// The deferred instance does no reading from the stack and only dispatches on
					// the color space's name.
					bool flag4 = this.isDeferred;
					if (flag4)
					{
						string name = child.GetRenderingContext().GetSymbols().GetColorSpace().ToString();
						this.TryDispatch(name, child);
					}
					else
					{
						ActionTypeBase value = child.PeekAsStringValue();
						bool flag5 = child.GetRenderingContext().GetSymbols().HasSource();
						if (flag5)
						{
							// The push order is the deferred handler, then the source, then the
							// first operand, so all of them are on the container before any
							// further operands are added.
							child.GetAttributeContainer().DelayAttribute();
							((ObjectList)child.GetAttributeContainer()).Push(new FormatBlockHandler(true));
							((ObjectList)child.GetAttributeContainer()).Push(child.GetRenderingContext().GetSymbols().GetSource());
							((ObjectList)child.GetAttributeContainer()).Push(value);
							bool flag6 = (object)child.GetRenderingContext().GetSymbols() is NamedColorList;
							if (flag6)
							{
								ColorSpace2 colorSpace = child.GetRenderingContext().GetSymbols().GetColorSpace();
								int count = ColorConvert.ClassifyToken(colorSpace.ToString());
								// Starts at 1 because one operand is already pushed; when
								// ClassifyToken returns 3, two more are read and pushed, three in
								// all.
								for (int i = 1; i < count; i++)
								{
									value = child.PeekAsStringValue();
									((ObjectList)child.GetAttributeContainer()).Push(value);
								}
							}
							return false;
						}
						// Without a source, the operand's integer value is used as an index into
						// the symbol set taken as a palette.
						child.GetRenderingContext().SetFillBrush(((ColorPalette5)(object)child.GetRenderingContext().GetSymbols()).GetColor(value.GetIntValue()));
					}
				}
				else
				{
					bool flag7 = text.Contains(StringTable5.Lookup(-845023365));
					if (flag7)
					{
						this.TryApplyColor(text, child);
					}
					else
					{
						DocumentItem.ReportError(child, new EmptyResultMarker());
					}
				}
			}
		}
		else
		{
			bool flag8 = child.MatchesTypes(typeof(ConfigSection));
			if (flag8)
			{
				ConfigSection configSection = child.PeekAsBinding();
				BrushWrapper brushWrapper = (BrushWrapper)(object)configSection.GetEntryByName(StringTable5.Lookup(-845025483));
				int num = configSection.GetInt(StringTable5.Lookup(-845037492));
				int num2 = configSection.GetInt(StringTable5.Lookup(-844877388));
				// The empty DocumentItem array is passed only when the first setting is exactly 1
				// and the second exactly 2.
				bool flag9 = num == 1 && num2 == 2;
				if (flag9)
				{
					child.GetRenderingContext().SetFillBrush(brushWrapper.GetBrush(), new DocumentItem[0]);
				}
				else
				{
					child.GetRenderingContext().SetFillBrush(brushWrapper.GetBrush());
				}
			}
			else
			{
				DocumentItem.ReportError(child, new UnsupportedError());
			}
		}
		return true;
	}

	private bool typesInitialized;

	private bool isDeferred;
}
