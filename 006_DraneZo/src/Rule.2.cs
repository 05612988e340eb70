/// <summary>
/// Declares a rule with a settable reader, a validity check, evaluation against a pool, node
/// matching and a default.
/// </summary>
internal interface Rule
{
    IBinaryReader GetReader();

    void SetReader(IBinaryReader reader);

    bool IsValid();

    vtv Evaluate(Pool pool);

    jtn Match(Pool pool, ChildNode node);

    vtv GetDefault();
}
