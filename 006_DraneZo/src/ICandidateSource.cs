/// <summary>
/// Node holding up to three ordered candidates, each paired with a Has test, plus three matching
/// table references and a context-based index computation.
/// </summary>
internal interface ICandidateSource : INode, IComparableNode
{
	int ComputeIndex(int index, MatchContext context);

	void AddCandidate(CandidateItem item);

	Candidate GetFirstCandidate();

	bool HasFirstCandidate();

	Candidate GetSecondCandidate();

	bool HasSecondCandidate();

	Candidate GetThirdCandidate();

	bool HasThirdCandidate();

	TableRef GetPrimaryTable();

	TableRef GetSecondaryTable();

	TableRef GetTertiaryTable();
}
