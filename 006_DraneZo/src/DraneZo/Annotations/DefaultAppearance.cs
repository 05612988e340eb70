using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Annotations;

/// <summary>
/// Default appearance for the annotations.
/// </summary>
public sealed class DefaultAppearance
{
	private double fontSize;

	private string fontResourceName;

	private string fontName;

	private Font font;

	private INamedValueMap sourceDictionary;

	/// <summary>
	/// The settings are per thread, so a thread's first parsing constructor finds this null and
	/// creates its own instance; both parsing constructors must make that check before parsing.
	/// </summary>
	[ThreadStatic]
	private static DefaultRenderSettings renderSettings;

	private System.Drawing.Color textColor = System.Drawing.Color.Black;

	private System.Drawing.Color strokeColor = System.Drawing.Color.Black;

	/// <summary>
	/// Default appearance.
	/// </summary>
	public DefaultAppearance()
	{
	}

	/// <summary>
	/// Colours default to black. The font fields stay unset unless the dictionary holds the
	/// appearance entry, which is then parsed.
	/// </summary>
	internal DefaultAppearance(INamedValueMap dictionary)
	{
		textColor = System.Drawing.Color.Black;
		strokeColor = System.Drawing.Color.Black;
		sourceDictionary = dictionary;
		if (renderSettings == null)
		{
			renderSettings = new DefaultRenderSettings();
		}
		if (dictionary.ContainsKey(StringDecoder2.GetString(1581218336)))
		{
			ParseAppearance(dictionary[StringDecoder2.GetString(1581218336)]);
		}
	}

	internal DefaultAppearance(IStreamObject da)
	{
		sourceDictionary = da.GetPdfValue().GetDictionary();
		if (renderSettings == null)
		{
			renderSettings = new DefaultRenderSettings();
		}
		ParseAppearance(da);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="T:DraneZo.Annotations.DefaultAppearance" /> class.
	/// </summary>
	/// <param name="fontName">Font name.</param>
	/// <param name="fontSize">Font size </param>
	/// <param name="textColor">Text color.</param>
	public DefaultAppearance(string fontName, double fontSize, System.Drawing.Color textColor)
	{
		// Removes every occurrence of a fixed substring from the given name. A null name stays
		// null. Objects built by the public constructors have no source dictionary, so later
		// setters change only the fields.
		fontResourceName = fontName?.Replace(StringDecoder2.GetString(1580706615), string.Empty);
		this.fontSize = fontSize;
		this.textColor = textColor;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="T:DraneZo.Annotations.DefaultAppearance" /> class.
	/// </summary>
	/// <param name="font">Font object.</param>
	/// <param name="fontSize">Font size.</param>
	/// <param name="textColor">Text color.</param>
	public DefaultAppearance(Font font, double fontSize, System.Drawing.Color textColor)
	{
		this.font = font;
		this.fontSize = fontSize;
		this.textColor = textColor;
	}

	/// <summary>
	/// Font size <see cref="T:System.Double" />.
	/// </summary>
	/// <value>Value contains the default font size.</value>
	public double FontSize
	{
		get
		{
			return fontSize;
		}
		set
		{
			fontSize = value;
			UpdateAppearance();
		}
	}

	/// <summary>
	/// Text color of the default appearance.
	/// </summary>
	/// <value>Defines text color.</value>
	public System.Drawing.Color TextColor
	{
		get
		{
			return textColor;
		}
		set
		{
			textColor = value;
			UpdateAppearance();
		}
	}

	internal System.Drawing.Color GetStrokeColor()
	{
		return strokeColor;
	}

	internal void SetStrokeColor(System.Drawing.Color color)
	{
		strokeColor = color;
		UpdateAppearance();
	}

	/// <summary>
	/// Every setter calls this so the stored appearance string follows the fields. The source
	/// dictionary must also be a DocumentContext, because the explicit cast throws otherwise.
	/// </summary>
	private void UpdateAppearance()
	{
		if (sourceDictionary != null)
		{
			sourceDictionary.AddChild(StringDecoder2.GetString(1581218336), new EncodedText2((DocumentContext)sourceDictionary, Text));
		}
	}

	/// <summary>
	/// Default appearance font name <see cref="T:System.String" />.
	/// </summary>
	/// <value>The resource name of the font for the field. If present, it shall be context font resource dictionary under the DR entry of the interactive form.</value>
	public string FontName
	{
		get
		{
			// Without an explicit name, for example after parsing, the getter falls back to the
			// resource name.
			if (fontName == null)
			{
				return fontResourceName;
			}
			return fontName;
		}
		set
		{
			fontName = value;
			if (fontName != null)
			{
				fontName = value;
			}
			fontResourceName = value;
			UpdateAppearance();
		}
	}

	/// <summary>
	/// Default appearance resource name <see cref="T:System.String" />.
	/// </summary>
	/// <value>The resource name of the font for the field. If present, it shall be context font resource dictionary under the DR entry of the interactive form.</value>
	public string FontResourceName
	{
		get
		{
			return fontResourceName;
		}
		set
		{
			fontResourceName = value;
			UpdateAppearance();
		}
	}

	/// <summary>
	/// Font of the annotation.
	/// </summary>
	public Font Font => font;

	/// <summary>
	/// Operators are applied in order, so a later font or colour operator overrides an earlier one.
	/// All other operator kinds are ignored. Each operator gets a 1-based index from num.
	/// </summary>
	private void ParseAppearance(IStreamObject da)
	{
		int num = 1;
		IContentWriter2 context = null;
		List<IContentWriter2> list = renderSettings.ParseOperators(da, da as DocumentContext);
		List<IContentWriter2>.Enumerator enumerator = list.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				IContentWriter2 current = enumerator.Current;
				context = current;
				Operator @operator = Operator.CreateOperator(num++, context);
				if (@operator is SelectFont selectFont)
				{
					fontSize = selectFont.Size;
					fontResourceName = selectFont.Name;
				}
				else if (@operator is SetRGBColor)
				{
					textColor = ((SetColorOperator)@operator).getColor();
				}
				else if (@operator is SetRGBColorStroke)
				{
					strokeColor = ((SetColorOperator)@operator).getColor();
				}
			}
		}
		finally
		{
			((IDisposable)enumerator).Dispose();
		}
	}

	/// <summary>
	/// Output order is fill colour, then stroke colour, then font. A colour with alpha 0 is left
	/// out entirely. A font operator is always written, and a fixed default name is used when no
	/// resource name is set.
	/// </summary>
	private List<Operator> GetOperators()
	{
		List<Operator> list = new List<Operator>();
		if (TextColor.A > 0)
		{
			list.Add(new SetRGBColor(TextColor));
		}
		if (GetStrokeColor().A > 0)
		{
			list.Add(new SetRGBColorStroke(GetStrokeColor()));
		}
		if (FontResourceName != null)
		{
			list.Add(new SelectFont(FontResourceName, FontSize));
		}
		else
		{
			list.Add(new SelectFont(StringDecoder2.GetString(1580498330), FontSize));
		}
		return list;
	}

	/// <summary>
	/// Every operator is preceded by a space, so two operators give " op1 op2" with a leading
	/// space. Text is rebuilt on every read.
	/// </summary>
	private string BuildText()
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (Operator item in GetOperators())
		{
			stringBuilder.Append(' ');
			stringBuilder.Append(item.ToString());
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Gets the string representing the default appearance.
	/// </summary>
	public string Text => BuildText();

	internal IStreamObject ToPdfObject(DocumentContext context)
	{
		return new EncodedText2(context, BuildText());
	}
}
