/*
 * Base for functions that hold a list of coefficients and one extra weight value. They print
 * themselves as name(c1, c2, …), or name a(…) with the weight as a final argument. Subclasses
 * supply the operator name, the RGB conversion and the evaluator, and may override how each
 * coefficient is transformed and scaled when printed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal abstract class ParametricFunction : IPathSegments
{
    /// <summary>
    /// A subclass must set this before Format or ToString is called, because both read its Length.
    /// </summary>
    private float[] coefficients;

    private float baseValue;

    [SpecialName]
    public ColorSpace3 GetCommands()
    {
      return this.CreateEvaluator();
    }

    public abstract RgbColor3 ToRgb();

    protected abstract ColorSpace3 CreateEvaluator();

    protected abstract string GetOperatorName();

    protected ParametricFunction(float value)
    {
      this.SetBaseValue(value);
    }

    [SpecialName]
    public float[] GetCoefficients() => this.coefficients;

    protected void SetCoefficients(float[] values) => this.coefficients = values;

    [SpecialName]
    public float GetWeight() => this.baseValue;

    protected void SetBaseValue(float value) => this.baseValue = value;

    /// <summary>
    /// ToString prints absolute values to three decimals, without the weight.
    /// </summary>
    public override string ToString() => this.Format(false, true, 3);

    public string Format(bool withAlpha, bool absolute, int digits)
    {
      // The builder comes from a pool and goes back only after its text is copied out. Nothing can
      // use it after Release.
      StringBuilder builder = StringBuilderPool.Acquire();
      builder.Append(this.GetOperatorName());
      if (withAlpha)
        builder.Append('a');
      builder.Append('(');
      for (int index = 0; index < this.GetCoefficients().Length; ++index)
      {
        float input = this.TransformValue(this.GetCoefficients()[index]);
        // When values are not absolute and ShouldScale holds, the value is divided by its scale
        // factor and marked with '%'. With the default factor of 0.01, a coefficient of 0.5 prints
        // as 50%.
        bool flag = !absolute && this.ShouldScale(index);
        if (flag)
          input /= this.GetScaleFactor(index);
        builder.AppendFormat((IFormatProvider) CultureHolder2.FormatProvider, StringTable5.Lookup(-844737900), (object) Math.Round((double) input, digits));
        if (flag)
          builder.Append('%');
        if (index < this.GetCoefficients().Length - 1)
          builder.Append(StringTable5.Lookup(-844758424));
      }
      // The weight is never scaled or transformed. It is only rounded to the same number of
      // digits.
      if (withAlpha)
        builder.AppendFormat((IFormatProvider) CultureHolder2.FormatProvider, StringTable5.Lookup(-844914650), (object) Math.Round((double) this.GetWeight(), digits));
      builder.Append(')');
      string str = builder.ToString();
      StringBuilderPool.Release(builder);
      return str;
    }

    /// <summary>
    /// Dividing by 0.01 is the same as multiplying by 100.
    /// </summary>
    protected virtual float GetScaleFactor(int index) => 0.01f;

    protected virtual bool ShouldScale(int index) => true;

    protected virtual float TransformValue(float value) => value;
}
