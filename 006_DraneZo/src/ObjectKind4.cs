/// <summary>
/// Kinds that each carry a name and an integer code from NamedIndex and are looked up in the static
/// allKinds array. FromName lowercases both sides before comparing, and FromCode compares codes
/// exactly. Each returns the first match or throws ArgumentException with a decoded message
/// followed by the input. The two predicates test the code pairs 201/202 and 203/204.
/// ResolveInstance maps an instance back to the allKinds entry that has the same name.
/// </summary>
internal sealed class ObjectKind4 : NamedIndex
{
    private static string[] names;

    private static PropertyId[] propertyIds;

    public static ObjectKind4 Primary;

    public static ObjectKind4 Secondary;

    public static ObjectKind4 Tertiary;

    public static ObjectKind4 Quaternary;

    private static ObjectKind4[] allKinds;

    public bool IsCode203Or204()
    {
        if (GetIndex() == 203)
        {
            return true;
        }

        return GetIndex() == 204;
    }

    public bool IsCode201Or202()
    {
        if (GetIndex() == 201)
        {
            return true;
        }

        return GetIndex() == 202;
    }

    public static ObjectKind4 FromName(string name)
    {
        for (int i = 0; i < allKinds.Length; i++)
        {
            if (allKinds[i].GetName().ToLower() == name.ToLower())
            {
                return allKinds[i];
            }
        }

        throw new System.ArgumentException(StringDecoder2.GetString(1579537604) + name);
    }

    public static ObjectKind4 FromCode(int typeValue)
    {
        for (int i = 0; i < allKinds.Length; i++)
        {
            if (allKinds[i].GetIndex() == typeValue)
            {
                return allKinds[i];
            }
        }

        throw new System.ArgumentException(StringDecoder2.GetString(1579537604) + typeValue.ToString());
    }

    private object ResolveInstance()
    {
        return FromName(GetName());
    }

    public override string ToString()
    {
        return GetName();
    }
}
