using System;

internal sealed class StringValue : ValueBase
{
    String STR;

    public StringValue() {
    }

    public String GetValue() {return STR; }

    public void SetValue(String value) {STR = value; }

    [System.Runtime.CompilerServices.SpecialName]
    override public Object GetRawValue() {return GetValue(); }

    [System.Runtime.CompilerServices.SpecialName]
    override public void SetRawValue(Object value) {SetValue((String)value); }

    [System.Runtime.CompilerServices.SpecialName]
    override public int GetKind() {return 12; }

    override public ValueBase Copy(ValueBase src) {
        SetValueType(src.GetValueType());

        switch (src.GetKind()) {
            case 12:
                SetValue(((StringValue)src).GetValue());
                break;
            case 14:
                SetValue((string)((ObjectValue)src).Content());
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }

    override public ValueBase Clone() {
        StringValue that = new StringValue();
        that.SetValue(this.GetValue());
        that.SetValueType(this.GetValueType());
        return that;
    }
}
