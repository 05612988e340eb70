/// <summary>
/// Stores a name and an action, and ComputeValue sets ancr to the text of Formatter.cung's result
/// only when ancq lacks one looked-up substring; Visit does nothing.
/// </summary>
internal sealed class ValueAssignment : ResourceBase {
    public ValueAssignment(string a, ActionBase3 b) {
        ancq = a;
        anco = b;
        anct = true;
        ancv = true;
    }

    public override void ComputeValue() {
        if (ancq.IndexOf(StringTable5.Lookup( -844751658)) == -1) {
            int c =  Formatter   . cung     (  this );
            string d = c.ToString();
            ancr = d;
        }
    }

    public override void Visit(ActionBase3 a) {
    }
}
