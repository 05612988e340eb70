/*
 * Keeps a text appearance made of font size, font resource name, fill color and stroke color. It
 * can read these values from a content string and write them back as one. An instance tied to a
 * dictionary parses that dictionary's entry when constructed. After that, every setter call goes
 * through UpdateDictionary, which rewrites the entry from the current values; an instance with no
 * dictionary only changes its fields. The output text is rebuilt on every read by GetOperators and
 * BuildText.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Annotations
{
	using Color = System.Drawing.Color;
	using Font = DraneZo.Text.Font;

	public sealed class DefaultAppearance
	{
		private double fontSize;

		private string fontResourceName;

		private string fontName;

		private Font font;

		private IPdfDictionary dictionary;

		private Color textColor = Color.Black;

		private Color strokeColor = Color.Black;

		/// <summary>
		/// Shared by every instance on the same thread and created on first use, so each parse on a
		/// thread reuses one parser.
		/// </summary>
		[System.ThreadStatic]
		private static ContentParser parser;

		public double FontSize
		{
			get
			{
				return fontSize;
			}
			set
			{
				fontSize = value;
				UpdateDictionary();
			}
		}

		public Color TextColor
		{
			get
			{
				return textColor;
			}
			set
			{
				textColor = value;
				UpdateDictionary();
			}
		}

		public string FontName
		{
			get
			{
				if (fontName != null)
				{
					return fontName;
				}
				return fontResourceName;
			}
			// Writes the same value to both fontName and fontResourceName, so FontResourceName
			// reports it afterwards and the emitted font operator uses it.
			set
			{
				fontName = value;
				if (fontName != null)
				{
					fontName = value;
				}
				fontResourceName = value;
				UpdateDictionary();
			}
		}

		public string FontResourceName
		{
			get
			{
				return fontResourceName;
			}
			set
			{
				fontResourceName = value;
				UpdateDictionary();
			}
		}

		public Font Font => font;

		public string Text => BuildText();

		public DefaultAppearance()
		{
		}

		/// <summary>
		/// When the owner has no entry to parse, the defaults stay: black colors, size 0 and no
		/// resource name.
		/// </summary>
		internal DefaultAppearance(IPdfDictionary owner)
		{
			dictionary = owner;
			if (owner.ContainsKey(ResourceStrings.GetString(644357155)))
			{
				ParseOperators(owner[ResourceStrings.GetString(644357155)]);
			}
		}

		/// <summary>
		/// The node's parent dictionary becomes the target that later setter calls rewrite.
		/// </summary>
		internal DefaultAppearance(IDocumentNode3 appearance)
		{
			dictionary = appearance.GetParent().AsDictionary();
			parser = ((parser == null) ? new ContentParser() : parser);
			ParseOperators(appearance);
		}

		public DefaultAppearance(string fontName, double fontSize, Color textColor)
		{
			fontResourceName = fontName;
			this.fontSize = fontSize;
			this.textColor = textColor;
		}

		/// <summary>
		/// No resource name is set here, so the font operator emitted by GetOperators falls back to
		/// the default resource name.
		/// </summary>
		public DefaultAppearance(Font font, double fontSize, Color textColor)
		{
			this.font = font;
			this.fontSize = fontSize;
			this.textColor = textColor;
		}

		internal Color GetStrokeColor()
		{
			return strokeColor;
		}

		internal void SetStrokeColor(Color color)
		{
			strokeColor = color;
			UpdateDictionary();
		}

		private void UpdateDictionary()
		{
			if (dictionary != null)
			{
				dictionary.Add(ResourceStrings.GetString(644357155), new NativeDateWrapper(dictionary, Text));
			}
		}

		/// <summary>
		/// Operators are numbered from 1 in parse order and applied in turn, so a later font or
		/// color operator overrides an earlier one; operators of other kinds are ignored.
		/// </summary>
		private void ParseOperators(IDocumentNode3 content)
		{
			int num = 1;
			IContentOperator contentOperator = default(IContentOperator);
			if (parser == null)
			{
				parser = new ContentParser();
			}
			List<IContentOperator> list = parser.Parse(content, content as IChildCollection);
			using (List<IContentOperator>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					contentOperator = enumerator.Current;
					Operator operator2 = Operator.Create(num++, contentOperator);
					if (operator2 is SelectFont)
					{
						fontSize = (operator2 as SelectFont).Size;
						fontResourceName = (operator2 as SelectFont).Name;
						continue;
					}
					if (operator2 is SetRGBColor)
					{
						textColor = (operator2 as SetColorOperator).getColor();
					}
					else if (operator2 is SetRGBColorStroke)
					{
						strokeColor = (operator2 as SetColorOperator).getColor();
					}
				}
			}
		}

		/// <summary>
		/// Emits fill color, then stroke color, then font. A color with alpha 0 is left out, so the
		/// default black (alpha 255) is written but a fully transparent color is not; the font
		/// operator is always emitted.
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
				list.Add(new SelectFont(ResourceStrings.GetString(644051687), FontSize));
			}
			return list;
		}

		internal IDocumentNode3 ToPdfObject(IChildCollection owner)
		{
			return new NativeDateWrapper(owner, BuildText());
		}

		/// <summary>
		/// Each operator is preceded by a space, so fill, stroke and font give " fill stroke font"
		/// with a leading space; the list is never empty because it always holds a font operator.
		/// </summary>
		private string BuildText()
		{
			List<Operator> list = GetOperators();
			StringBuilder stringBuilder = new StringBuilder();
			using List<Operator>.Enumerator enumerator = list.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Operator current = enumerator.Current;
				stringBuilder.Append(' ');
				stringBuilder.Append(current.ToString());
			}
			return stringBuilder.ToString();
		}
	}
}
