using System;

/// <summary>
/// Null object: HasValue is always false and GetValue always throws, so check HasValue before
/// reading.
/// </summary>
internal sealed class NullCharacter : CharacterBase
{
    /// <summary>
    /// Singleton instance.
    /// </summary>
    private static CharacterBase instance;

    /// <summary>
    /// Gets singleton instance.
    /// </summary>
    public static CharacterBase GetInstance()
    {
        if (instance == null)
        {
            instance = new NullCharacter();
        }

        return instance;
    }

    public override bool HasValue()
    {
        return false;
    }

    public override char GetValue()
    {
        throw new System.Exception(StringTable5.Lookup(-843837496));
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // A clone is a separate object, so reference comparison with GetInstance() fails for it.
        return MemberwiseClone();
    }
}
