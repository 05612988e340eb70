/// <summary>
/// Gives epp.erj settings and an hh target that can be replaced.
/// </summary>
internal interface IDocumentContext2 {
    epp.erj GetSettings();
    hh GetTarget();
    void SetTarget(hh target);
}
