/// <summary>
/// Tests two integers for equality under the implementer's own rule.
/// </summary>
internal interface IPairComparer {
    bool AreEqual(int x, int y);
}
