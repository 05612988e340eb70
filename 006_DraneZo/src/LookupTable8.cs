/// <summary>
/// Returns the scale of the first key frame whose primary test accepts (a, c) and whose secondary
/// test accepts (b, d), scanning in array order, so earlier entries win on overlap; an empty array
/// or no match gives 0.
/// </summary>
internal sealed class LookupTable8
{
    internal CharacterSet3[] keyFrames;

    internal LookupTable8(CharacterSet3[] a)
    {
        keyFrames = a;
    }

    internal float FindValue(
        int a,
        int b,
        string c,
        string d)
    {
        var num = 0;
        while (true)
        {
            if (num < keyFrames.Length)
            {
                if (keyFrames[num]
                        .IncludesPrimary(
                            a,
                            c) &&
                    keyFrames[num]
                        .IncludesSecondary(
                            b,
                            d))
                {
                    break;
                }

                num++;
                continue;
            }

            return 0f;
        }

        return keyFrames[num].GetScale();
    }
}
