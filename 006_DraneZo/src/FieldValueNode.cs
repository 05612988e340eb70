/// <summary>
/// Evaluate resets ancr to a default fixed in the constructor and may replace ancq with an
/// attribute of the request's bnfe. Only when ancq is then numeric does it set ancr from
/// Formatter.cung.
/// </summary>
internal sealed class FieldValueNode : ResourceBase {
    public FieldValueNode(string font, ActionBase3 request) {
        ancq = font;
        anco = request;
        anct = true;
        ancp = StringTable5.Lookup(-844725559);
        ancw = true;
    }
    public override void OnBind(ActionBase3 parent) {
    }
    public override void Evaluate() {
        ancr = this.ancp;
        if (this.ancq.Equals(StringTable5.Lookup(-844740205))) {
            this.ancq = DocumentLoader2.GetAttributeText(this.anco.bnfe, StringTable5.Lookup(-844738376));
        }
        if (DocumentLoader2.IsNumericValue(this.ancq)) {
            this.ancr = System.Convert.ToString(Formatter.cung(this));
        }
    }
}
