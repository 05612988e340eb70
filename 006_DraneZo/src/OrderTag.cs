/// <summary>
/// Tag holding an integer order that Parse reads from text and Write hands to SetCompositeMode on
/// the object returned by __n9531c9536985e3676d8cee53.
/// </summary>
internal sealed class OrderTag : ValueBase3 {
    private int order;

    [System.Runtime.CompilerServices.SpecialName]
    public override string TagName() {
        return StringTable5.Lookup(-844198503);
    }

    public int GetValue() {
        return order;
    }

    public void SetValue(int newValue) {
        order = newValue;
    }

    public override int Parse(string text) {
        // With three characters, nothing lies between the two leading characters and the trailing
        // one, so the order defaults to 0 instead of failing in int.Parse.
        if (text.Length == 3) {
            order = 0;
        }
        else {
            string number = text.Substring(2, text.Length - 1 - 2);
            if (number.IndexOf('.') > -1) {
                // A decimal is parsed as a float and truncated toward zero: 2.7 becomes 2 and −2.7
                // becomes −2.
                order = (int)float.Parse(number, (System.IFormatProvider)ValueBase3.bmmv);
            }
            else {
                order = int.Parse(number);
            }
        }
        return 0;
    }

    public override void Write(RenderContext2 context) {
        RenderContext2 target = context;
        target.__n9531c9536985e3676d8cee53().SetCompositeMode(order);
    }

    public override string ToString() {
        string prefix = ValueBase3.bmms;
        string template = StringTable5.Lookup(-844198481);
        string placeholder = StringTable5.Lookup(-844751025);
        return prefix + template.Replace(placeholder, order.ToString());
    }
}
