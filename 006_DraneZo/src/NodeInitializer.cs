/// <summary>
/// Ignores its arguments, gives ceqa a new mnr built from cepv and cepw, and returns itself.
/// </summary>
internal sealed class NodeInitializer : BuildStepBase {
    internal override BuildStepBase Initialize(System.Collections.Generic.List<string> arguments = null) {
        ceqa(new mnr(cepv, cepw, null, null));
        return this;
    }
}
