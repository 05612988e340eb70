/// <summary>
/// Named object that tests whether it matches a given frame owner.
/// </summary>
internal interface IMatchable {
    string GetName();
    bool Match(IFrameOwner owner);
}
