/*
 * An option operand holding an integer level and a flag derived from it. SetLevel and ParseLevel
 * both recompute the flag through UpdateFlag, so the two never disagree. WriteLevel passes the
 * flag and the value of __n3f0a704f0ec5a36df3912f20 to the render context, but only for levels
 * from 0 to 32867 inclusive.
 */
using System;

sealed class LevelOption2 : OperandBase2
{
    int level;
    bool flag;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetOptionName()
    {
        return StringTable5.Lookup(-844201130);
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        this.level = value;
        UpdateFlag();
    }

    public override int ParseLevel(string value)
    {
        __n6e0be28875c89128c361c521(value);
        
        // The first two characters and the last one are stripped before parsing. For example,
        // "ab3c" yields Substring(2, 1), which is "3", so the flag becomes false.
        this.level = int.Parse(value.Substring(2, value.Length - 1 - 2));
        UpdateFlag();
        return 0;
    }

    /// <summary>
    /// The flag is true only for levels 1 and 5. Every other value, including negative ones, sets
    /// it false.
    /// </summary>
    private void UpdateFlag()
    {
        switch (level)
        {
            case 1:
                flag = true;
                break;
            case 4:
                flag = false;
                break;
            case 5:
                flag = true;
                break;
            case 2:
            case 3:
            default:
                flag = false;
                break;
        }
    }

    public override void WriteLevel(RenderContext2 visitor)
    {
        if (level >=0 && level <= 32867)
        {
            visitor.__n6cd3a20b99d8b1e976480efa().__n3cb8569b33affa04ceb51462(flag, __n3f0a704f0ec5a36df3912f20());

            visitor.__nf2e8bc8d7fa575ad476d7c3c(__n3f0a704f0ec5a36df3912f20());
        }

    }

    public override string ToString()
    {

        string baseStr = ValueBase3.bmms + StringTable5.Lookup(-844201124).Replace(StringTable5.Lookup(-844751025), level.ToString());
        return __n84bb310bac4452fc0737d071(baseStr);

    }

}
