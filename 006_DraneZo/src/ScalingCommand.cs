/*
 * Holds a command of up to six optional numbers, each tagged by a letter. Parse fills them from
 * text and Accept applies them to a graphics context; ToString writes them back in letter form.
 * Every field starts at -1, which ToString treats as unset. Accept skips any value outside its
 * allowed range.
 */
using System;
using System.Text;

internal sealed class ScalingCommand : NumberFormatterBase
{
  /// <summary>
  /// -1 marks an unset value. ToString checks for exactly -1, while Accept ignores any negative
  /// value.
  /// </summary>
  private float height = -1f;
  private float vertical = -1f;
  private float alpha = -1f;
  private float beta = -1f;
  private int groupId = -1;
  private int pitch = -1;

  public override string GetKey() => StringDecoder2.GetString(1581198726);

  public float GetHeight() => this.height;

  public void SetHeight(float value) => this.height = value;

  public float GetVertical() => this.vertical;

  public void SetVertical(float value) => this.vertical = value;

  public float GetAlpha() => this.alpha;

  public void SetAlpha(float value) => this.alpha = value;

  public float GetBeta() => this.beta;

  public void SetBeta(float value) => this.beta = value;

  public int GetGroupId() => this.groupId;

  public void SetGroupId(int value) => this.groupId = value;

  public int GetPitch() => this.pitch;

  public void SetPitch(int value) => this.pitch = value;

  public override int Parse(string text)
  {
    // The first two characters are dropped before scanning.
    text = text.Substring(2);
    StringBuilder digits = new StringBuilder();
    // Digits and '.' build up until a letter arrives, then the buffer is handed to ApplyValue and
    // cleared. For example, "12.5h3G" sets height 12.5 and groupId 3. Other characters, including
    // '-', are skipped, so "-5h" gives a height of 5.
    foreach (char symbol in text.ToCharArray())
    {
      if (char.IsLetter(symbol))
      {
        this.ApplyValue(symbol, digits);
        digits = new StringBuilder();
      }
      else if (char.IsDigit(symbol) || symbol == '.')
        digits.Append(symbol);
    }
    // The result is always 0, whatever was parsed.
    return 0;
  }

  public override void Accept(IGraphicsContext3 context)
  {
    if ((double) this.height >= 0.0 && (double) this.height <= (double) short.MaxValue)
      context.GetGradient().SetX(PageGeometry.DivideByTen(this.height));
    if ((double) this.vertical >= 0.0 && (double) this.vertical <= (double) short.MaxValue)
      context.GetGradient().SetY(PageGeometry.DivideByTen(this.vertical));
    // Alpha and beta write the same X and Y as height and vertical but run later, so when both are
    // set the scaled value wins.
    if ((double) this.alpha >= 0.0 && (double) this.alpha <= (double) short.MaxValue)
      context.GetGradient().SetX(PageGeometry.ScaleDividedByCount(this.alpha, (int) context.GetBlend().GetSpacing()));
    if ((double) this.beta >= 0.0 && (double) this.beta <= (double) short.MaxValue)
      context.GetGradient().SetY(PageGeometry.ScaleDividedByCount(this.beta, (int) context.GetBlend().GetSpacing()));
    if ((double) this.groupId >= 0.0 && (double) this.groupId <= (double) short.MaxValue)
      context.GetGroups().Select(this.groupId);
    // Only pitch values 0 to 5 are cast to ElementRef and applied.
    if (this.pitch < 0 || this.pitch > 5)
      return;
    context.SetElement((ElementRef) this.pitch);
  }

  private void ApplyValue(char letter, StringBuilder digits)
  {
    // An empty buffer falls back to a default string, for a letter with no digits before it.
    string str = StringDecoder2.GetString(1580706923);
    if (digits.Length != 0)
      str = digits.ToString();
    if (letter == 'H' || letter == 'h')
      this.height = float.Parse(str, (IFormatProvider) NumberFormatterBase.NumberFormat);
    else if (letter == 'V' || letter == 'v')
      this.vertical = float.Parse(str, (IFormatProvider) NumberFormatterBase.NumberFormat);
    else if (letter == 'A' || letter == 'a')
      this.alpha = float.Parse(str, (IFormatProvider) NumberFormatterBase.NumberFormat);
    else if (letter == 'B' || letter == 'b')
    {
      this.beta = float.Parse(str, (IFormatProvider) NumberFormatterBase.NumberFormat);
    }
    else
    {
      if (letter == 'G' || letter == 'g')
      {
        this.groupId = int.Parse(str);
        return;
      }
      // Letters other than H, V, A, B, G and P discard their digits.
      if (letter != 'P' && letter != 'p')
        return;
      this.pitch = int.Parse(str);
    }
  }

  public override string ToString()
  {
    // Fields are written in the fixed order h, v, a, b, g, p, each as its value followed by a
    // lowercase letter.
    StringBuilder a = new StringBuilder(NumberFormatterBase.DefaultLabel);
    a.Append(StringDecoder2.GetString(1581198726));
    if ((double) this.height != -1.0)
    {
      a.Append(this.height);
      a.Append('h');
    }
    if ((double) this.vertical != -1.0)
    {
      a.Append(this.vertical);
      a.Append('v');
    }
    if ((double) this.alpha != -1.0)
    {
      a.Append(this.alpha);
      a.Append('a');
    }
    if ((double) this.beta != -1.0)
    {
      a.Append(this.beta);
      a.Append('b');
    }
    if (this.groupId != -1)
    {
      a.Append(this.groupId);
      a.Append('g');
    }
    if (this.pitch != -1)
    {
      a.Append(this.pitch);
      a.Append('p');
    }
    // Only the final character is uppercased, so height 12.5 and groupId 3 end as "12.5h3G".
    char ch = a[a.Length - 1];
    a.Replace(ch, char.ToUpper(ch), a.Length - 1, 1);
    return a.ToString();
  }
}
