/// <summary>
/// Compatibility test in which Matches checks a given target and GetTarget returns a
/// CompatibilityTarget from the check itself.
/// </summary>
internal interface ICompatibilityCheck
{
    bool Matches(CompatibilityTarget target);

    CompatibilityTarget GetTarget();
}
