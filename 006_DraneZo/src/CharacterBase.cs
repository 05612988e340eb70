/*
 * Base char cell whose defaults report no value, yield char.MinValue, ignore writes and refuse
 * Clear; subclasses override what they support.
 */
using System;

internal abstract class CharacterBase : IValueCell<char>, ICloneable
{
  public virtual bool HasValue() => false;

  public virtual char GetCharValue() => char.MinValue;

  public char GetValue() => this.GetCharValue();

  public virtual void Clear() => throw new NotSupportedException();

  public virtual void WriteChar(char value)
  {
  }

  public virtual object Clone() => this.MemberwiseClone();
}
