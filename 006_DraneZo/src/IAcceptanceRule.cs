/// <summary>
/// Single-method predicate contract that answers whether a given Candidate is accepted.
/// </summary>
internal interface IAcceptanceRule {
    bool Accepts(Candidate candidate);
}
