/*
 * Abstract value base with hooks to read, write and check compatibility, plus a settable bound
 * Type; the id goes to ValueBase.
 */
using System;

internal abstract class TypedBase : ValueBase {
    private Type boundType;
    public abstract object ReadValue();

    public abstract void WriteValue(object @value);

    public abstract bool IsCompatibleWith(TypedBase @other);

    public TypedBase
                (
                int id
                )

                : base(id) {

    }

    public Type GetBoundType() {
      return this.boundType;
    }

    public void SetBoundType(Type @value) {
      this.boundType = @value;
    }

}
