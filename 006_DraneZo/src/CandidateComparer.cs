/// <summary>
/// Picks one of two candidates by comparing their ranked items. The three-argument overload can
/// first set aside a candidate whose scope is empty, then defers to the two-argument overload. That
/// overload applies a fixed precedence: kind 57 wins, kind 95 loses, then higher rank wins, then
/// the base class's kind comparison decides, and finally the order comparison.
/// </summary>
internal sealed class CandidateComparer : ComparerBase {
    public override Candidate Select(Candidate first, Candidate second, bool preferNonEmpty) {
        Ranking.RankedItem firstItem = first.GetRankedItem();
        Ranking.RankedItem secondItem = second.GetRankedItem();
        if (preferNonEmpty) {
            if (firstItem.GetScope().IsEmpty()) {
                if (secondItem.GetScope().IsEmpty()) {
                    // When both scopes are empty, neither argument is returned; a new candidate
                    // with a default ranking and order 0 is built instead.
                    return new Candidate(Ranking.CreateDefault(), 0);
                }
                return second;
            }
            if (secondItem.GetScope().IsEmpty()) {
                return first;
            }
        }
        return Select(first, second);
    }
    public override Candidate Select(Candidate first, Candidate second) {
        int comparison;
        Ranking.RankedItem firstItem = first.GetRankedItem();
        Ranking.RankedItem secondItem = second.GetRankedItem();
        // The first candidate is tested for kind 57 before the second, so when both have that kind
        // the first one wins.
        if (firstItem.GetKind() == 57) {
            return first;
        }
        if (secondItem.GetKind() == 57) {
            return second;
        }
        if (secondItem.GetKind() == 95) {
            return first;
        }
        if (firstItem.GetKind() == 95) {
            return second;
        }
        int firstRank = firstItem.GetRank();
        int secondRank = secondItem.GetRank();
        if (firstRank > secondRank) {
            return first;
        }
        if (firstRank == secondRank) {
            comparison = ComparerBase.CompareKinds(firstItem.GetKind(), secondItem.GetKind());
            if (comparison > 0) {
                return first;
            }
            if (comparison < 0) {
                return second;
            }
        } else {
            return second;
        }
        comparison = ComparerBase.CompareOrder(first.GetOrder(), second.GetOrder());
        if (comparison > 0) {
            return first;
        }
        if (comparison < 0) {
            return second;
        }
        // Reached only when rank, kind comparison and order comparison all tie, so the caller gets
        // default(Candidate) rather than either argument.
        return default(Candidate);
    }
}
