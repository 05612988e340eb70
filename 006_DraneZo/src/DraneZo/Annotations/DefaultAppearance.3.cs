/*
 * Holds the font, font size, text color and stroke color of a form element's default appearance,
 * and turns them into an operator string. The internal constructors read an existing string from a
 * dictionary or document object by tokenizing it and keeping only font-select and RGB color
 * operators. Every property setter then rebuilds the whole string through GetOperators and
 * GetAppearanceText and writes it back through UpdateValue. Instances made with the public
 * constructors have no dictionary, so their setters only change fields.
 */
namespace DraneZo.Annotations
{
  using DraneZo.Operators;
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Text;
  using Font = DraneZo.Text.Font;

  public sealed class DefaultAppearance
  {
    private double m_fontSize;
    private string m_fontResourceName;
    private string m_fontName;
    private Font m_font;
    private INamedObjectCollection m_dict;
    /// <summary>
    /// Each thread starts with null here, so the constructors that parse create the tokenizer
    /// lazily before calling ParseDefaultAppearance; the value-taking constructors never parse and
    /// never touch it.
    /// </summary>
    [ThreadStatic]
    private static ContentParser s_tokenizer;
    /// <summary>
    /// Both colors start opaque black, so GetOperators emits a stroke color operator unless
    /// SetStrokeColor is given a color whose alpha is zero.
    /// </summary>
    private Color m_textColor = Color.Black;
    private Color m_borderColor = Color.Black;

    public DefaultAppearance()
    {
    }

    /// <summary>
    /// When the dictionary lacks the looked-up key, the colors stay black, the size stays zero and
    /// no font name is set.
    /// </summary>
    internal DefaultAppearance(INamedObjectCollection dict)
    {
      m_textColor = Color.Black;
      m_borderColor = Color.Black;
      m_dict = dict;
      if (dict.ContainsKey(ResourceStrings.GetString(937216365)))
      {
        if (DefaultAppearance.s_tokenizer == null)
          DefaultAppearance.s_tokenizer = new ContentParser();
        this.ParseDefaultAppearance(dict[ResourceStrings.GetString(937216365)]);
      }
    }

    internal DefaultAppearance(IDocumentObject obj)
    {
      m_dict = obj.GetOwner().GetDictionary();
      if (DefaultAppearance.s_tokenizer == null)
        DefaultAppearance.s_tokenizer = new ContentParser();
      this.ParseDefaultAppearance(obj);
    }

    public DefaultAppearance(string fontName, double fontSize, Color textColor)
    {
      // Every '/' is removed, so "/Helv" is stored as "Helv"; a null name stays null.
      this.m_fontResourceName = fontName?.Replace("/", string.Empty);
      this.m_fontSize = fontSize;
      this.m_textColor = textColor;
    }

    public DefaultAppearance(Font font, double fontSize, Color textColor)
    {
      this.m_font = font;
      this.m_fontSize = fontSize;
      this.m_textColor = textColor;
    }

    public double FontSize
    {
      get => this.m_fontSize;
      set
      {
        this.m_fontSize = value;
        this.UpdateValue();
      }
    }

    public Color TextColor
    {
      get => this.m_textColor;
      set
      {
        this.m_textColor = value;
        this.UpdateValue();
      }
    }

    internal Color GetStrokeColor() => this.m_borderColor;

    internal void SetStrokeColor(Color col)
    {
      this.m_borderColor = col;
      this.UpdateValue();
    }

    /// <summary>
    /// The stored string is regenerated from the current fields, so operators other than font and
    /// RGB colors that the parsed string held are not written back.
    /// </summary>
    private void UpdateValue()
    {
      if (this.m_dict == null)
        return;
      this.m_dict.Set(ResourceStrings.GetString(937216365), (IDocumentObject) new PdfString((INodeBase) this.m_dict, this.Text));
    }

    public string FontName
    {
      // The resource name is the fallback, so a name parsed from the stored string is reported
      // here until FontName is set.
      get => this.m_fontName != null ? this.m_fontName : this.m_fontResourceName;
      set
      {
        this.m_fontName = value;
        if (this.m_fontName != null)
          this.m_fontName = value;
        this.m_fontResourceName = value;
        this.UpdateValue();
      }
    }

    public string FontResourceName
    {
      get => this.m_fontResourceName;
      set
      {
        this.m_fontResourceName = value;
        this.UpdateValue();
      }
    }

    public Font Font => this.m_font;

    /// <summary>
    /// Operators are numbered from 1 in stream order; when an operator kind repeats, the last one
    /// wins.
    /// </summary>
    private void ParseDefaultAppearance(IDocumentObject obj)
    {
      int index = 1;
      foreach (IContentStream token in DefaultAppearance.s_tokenizer.Parse(obj, obj as INodeBase))
      {
        Operator op = Operator.GetOperator(index++, token);
        if (op is SelectFont)
        {
          this.m_fontSize = (op as SelectFont).Size;
          this.m_fontResourceName = (op as SelectFont).Name;
        }
        else if (op is SetRGBColor)
          this.m_textColor = (op as SetColorOperator).getColor();
        else if (op is SetRGBColorStroke)
          this.m_borderColor = (op as SetColorOperator).getColor();
      }
    }

    private List<Operator> GetOperators()
    {
      List<Operator> operators = new List<Operator>();
      // A color with zero alpha is left out of the string entirely rather than written as a color
      // operator.
      if (this.TextColor.A > (byte) 0)
        operators.Add((Operator) new SetRGBColor(this.TextColor));
      if (this.GetStrokeColor().A > (byte) 0)
        operators.Add((Operator) new SetRGBColorStroke(this.GetStrokeColor()));
      // Without a resource name, "Helv" is used, so the text always carries a font and size.
      if (this.FontResourceName != null)
        operators.Add((Operator) new SelectFont(this.FontResourceName, this.FontSize));
      else
        operators.Add((Operator) new SelectFont("Helv", this.FontSize));
      return operators;
    }

    private string GetAppearanceText()
    {
      StringBuilder stringBuilder = new StringBuilder();
      // Each operator is preceded by a space, so the text starts with a space; with the default
      // colors and no resource name it holds three operators: fill color, stroke color, then the
      // font.
      foreach (Operator @operator in this.GetOperators())
      {
        stringBuilder.Append(' ');
        stringBuilder.Append(@operator.ToString());
      }
      return stringBuilder.ToString();
    }

    public string Text => this.GetAppearanceText();

    internal IDocumentObject CreateAppearanceStream(INodeBase node)
    {
      return new PdfString(node, this.GetAppearanceText());
    }
  }
}
