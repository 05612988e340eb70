/// <summary>
/// Resolves one dynamic member by hash. GetFlags answers hash 589990625 with a TargetMethodBinding,
/// and Invoke with that hash returns GetDisplayName, while any other hash falls through to the base
/// class.
/// </summary>
internal sealed class CallRouter : DynamicMemberBase
{
    /// <summary>
    /// Each entry is decoded on its own and the pieces are joined in array order, so reordering
    /// entries changes the name.
    /// </summary>
    private static readonly int[] DisplayNameParts =
    {
        1579398407, 1579397728, 1579400616, 1579400281, 1579400237, 1579400227,
        1579400417, 1579400438, 1579400330, 1579400337, 1579398494, 1579400356,
        1579400369, 1579400281, 1579400237, 1579400227, 1579400417, 1579400438,
        1579401083, 1579400337, 1579398494, 1579400356, 1579400986
    };

    public CallRouter()
    {
        InitializeInstance(this);
    }

    protected static void InitializeInstance(CallRouter instance)
    {
    }

    #region object overriden methods

    public string GetDisplayName()
    {
        // Seeding from element 0 needs a non-empty array; the loop then appends the rest with one
        // Concat per element.
        string result = StringDecoder2.GetString(DisplayNameParts[0]);
        for (int i = 1; i < DisplayNameParts.Length; i++)
        {
            result = StringOps.Concat(result, StringDecoder2.GetString(DisplayNameParts[i]));
        }

        return result;
    }

    /// <inheritdoc />
    public override object GetFlags(string propertyName, int propertyHash, bool isIndel, bool finalify, bool indexer)
    {
        if (propertyHash == 589990625)
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);

        return base.GetFlags(propertyName, propertyHash, isIndel, finalify, indexer);
    }

    /// <inheritdoc />
    public override object Invoke(string propertyName, int propertyHash, object[] parameters)
    {
        if (propertyHash == 589990625)
            return this.GetDisplayName();

        return base.Invoke(propertyName, propertyHash, parameters);
    }

    #endregion
}
