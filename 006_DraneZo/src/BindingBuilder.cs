/// <summary>
/// Builds one ten child per entry of ecdo.aost(), stored at the same position; each entry must
/// report fdel() of 1 and be a bey, or the build stops with an exception naming ecdo.aosq().
/// </summary>
internal sealed class BindingBuilder : FlagEnforcingBase
{
    protected override void EnsureChildren()
    {
        bey reader = default;
        children = new IReader[ecdo.aost().Count];

        for (int i = 0; i < ecdo.aost().Count; i++)
        {
            if (ecdo.aost()[i].fdel() == 1)
            {
                bey candidate = ecdo.aost()[i] as bey;
                if (candidate == null)
                {
                    throw new BuildException(string.Format(StringTable5.Lookup(-844789689), ecdo.aosq()));
                }

                reader = candidate;
                children[i] = new ten(reader, ecdo);
            }
            else
            {
                // Any other fdel() value aborts the whole build, and the message includes the
                // offending value.
                throw new ParseException6(string.Format(StringTable5.Lookup(-844789653), ecdo.aosq(), ecdo.aost()[i].fdel()));
            }
        }
    }
}
