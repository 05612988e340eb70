/// <summary>
/// Holds three ScriptValue2 values fixed at construction. The setters are private and called only
/// from the constructor, so none of the three references can be replaced once an instance is built,
/// and each getter always returns the value passed in.
/// </summary>
internal sealed class TypeTriple {
    private ScriptValue2 firstType;

    private ScriptValue2 secondType;

    private ScriptValue2 thirdType;

    public TypeTriple(ScriptValue2 first, ScriptValue2 second, ScriptValue2 third) {
        SetFirstType(first);
        SetSecondType(second);
        SetThirdType(third);
    }

    internal ScriptValue2 GetFirstType() {
        var self = this;
        ScriptValue2 result = self.firstType;
        return result;
    }

    private void SetFirstType(ScriptValue2 value) {
        firstType = value;
    }

    internal ScriptValue2 GetSecondType() {
        var self = this;
        ScriptValue2 result = self.secondType;
        return result;
    }

    private void SetSecondType(ScriptValue2 value) {
        secondType = value;
    }

    internal ScriptValue2 GetThirdType() {
        var self = this;
        ScriptValue2 result = self.thirdType;
        return result;
    }

    private void SetThirdType(ScriptValue2 value) {
        thirdType = value;
    }
}
