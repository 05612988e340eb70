/// <summary>
/// Tag holding an integer count that Parse reads from text and ToString writes back into a
/// looked-up template. Write renders nothing.
/// </summary>
internal sealed class CountTag : ValueBase3 {
    private int count;

    [System.Runtime.CompilerServices.SpecialName]
    public override string TagName() {
        return StringTable5.Lookup(-844200962);
    }

    public int GetValue() {
        return count;
    }

    public void SetValue(int newValue) {
        count = newValue;
    }

    public override int Parse(string text) {
        // Drops two leading characters and one trailing one, so a six-character text keeps
        // characters 2 to 4. A three-character text leaves an empty string, which int.Parse
        // rejects.
        string number = text.Substring(2, text.Length - 1 - 2);
        count = int.Parse(number);
        return 0;
    }

    public override void Write(RenderContext2 context) {
    }

    public override string ToString() {
        string prefix = ValueBase3.bmms;
        string template = StringTable5.Lookup(-844201084);
        string placeholder = StringTable5.Lookup(-844751025);
        return prefix + template.Replace(placeholder, count.ToString());
    }
}
