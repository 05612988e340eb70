/// <summary>
/// Holds a jump target index that is parsed from operand text and emitted as a label, which is
/// passed to the writer's options together with the fokh flag. The index starts at -1, so nothing
/// is emitted until a parse or SetIndex supplies a value from 0 to 32767.
/// </summary>
internal sealed class JumpOperand : OperandBase {
    private int index = -1;
    public JumpOperand() {
    }
    public override string DisplayName() {
        return StringTable.axlb(1487598894);
    }
    public int GetIndex() {
        return index;
    }
    public void SetIndex(int value) {
        index = value;
    }
    public override int ParseOperand(string a) {
        if (!a.StartsWith(StringTable.axlb(1487045844)) && !a.StartsWith(StringTable.axlb(1487045676))) {
            throw new OperandException(a.Substring(0, 0));
        }
        // A leading ')' clears fokh; any other accepted prefix leaves fokh at its previous value.
        if (a[0] == ')') {
            fokh = false;
        }
        // The first and last characters are dropped, so a five-character operand parses the middle
        // three characters, and int.Parse throws if they are not a number.
        index = int.Parse(a.Substring(1, a.Length - 1 - 1));
        return 0;
    }
    public override void Emit(CodeWriter a) {
        if (index >= 0 && index <= 32767) {
            Label b = a.GetRenderer().__n1f95db385ede7dd9c9e3046f(index).__n733d99bc2b8e7d813afcb783();
            a.GetOptions().__ne8136bb26179d550d30dc3f6(b, fokh);
        }
    }
    public override string ToString() {
        string a = string.Concat(Literals.ebjw, StringTable.axlb(1487598887).Replace(StringTable.axlb(1487052623), index.ToString()));
        return __n3cfdb59d9d779a75f00b648f(a);
    }
}
