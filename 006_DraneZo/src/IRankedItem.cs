/// <summary>
/// Item with get-set pairs for weight, rank, depth, order, priority and a string label.
/// </summary>
internal interface IRankedItem
{
    int GetWeight();

    void SetWeight(int weight);

    int GetRank();

    void SetRank(int rank);

    int GetDepth();

    void SetDepth(int depth);

    int GetOrder();

    void SetOrder(int order);

    int GetPriority();

    void SetPriority(int priority);

    string GetLabel();

    void SetLabel(string label);
}
