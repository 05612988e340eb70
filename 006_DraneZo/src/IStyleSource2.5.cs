/// <summary>
/// Returns a cgh style for an fqm key, with a second alternate lookup.
/// </summary>
internal interface IStyleSource2
{
    cgh GetStyle(fqm key);

    cgh GetStyleAlt(fqm key);
}
