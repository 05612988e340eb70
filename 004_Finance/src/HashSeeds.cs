using System;

internal struct HashSeeds
{
    internal long SeedOne;
    internal long SeedTwo;
    internal long SeedThree;
    internal long SeedFour;

    internal HashSeeds(long seedOne = 5482105224552663451L, long seedTwo = 1354845009300378532L, long seedThree = 6048343765591026794L, long seedFour = 8702162037922009438L)
    {
        this.SeedOne = seedOne;
        this.SeedTwo = seedTwo;
        this.SeedThree = seedThree;
        this.SeedFour = seedFour;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Equals also acts as a setter. A three-element array of target, licensed flag and value
    /// builds a CacheEntry and stores it on the target when the target is one of the listed types.
    /// Any other argument or target stores nothing. The result is always base.Equals.
    /// </summary>
    public override bool Equals(object other)
    {
        object[] objArray = other as object[];
        if (objArray != null && objArray.Length == 3)
        {
            CacheEntry entry = new CacheEntry();
            // Element 1 must be a boxed bool, otherwise the cast throws InvalidCastException.
            entry.key = (bool)objArray[1] ? LicenseStatus2.Licensed : LicenseStatus2.Evaluation;
            entry.value = objArray[2];
            entry.timestamp = entry.GetHashCode() ^ 3631347355L ^ 655705527L ^ 352221432L ^ 3791709501L;
            object obj = objArray[0];
            if (obj is Aspose.Finance.Xbrl.XbrlDocument)
                ((Aspose.Finance.Xbrl.XbrlDocument)obj).cache = entry;
            else if (obj is Aspose.Finance.Xbrl.Inline.InlineXbrlDocument)
                ((Aspose.Finance.Xbrl.Inline.InlineXbrlDocument)obj).validationState = entry;
            else if (obj is Aspose.Finance.Xbrl.IOConfig)
                ((Aspose.Finance.Xbrl.IOConfig)obj).options = entry;
            else if (obj is Aspose.Finance.Ofx.OfxRequestDocument)
                ((Aspose.Finance.Ofx.OfxRequestDocument)obj).contentHandler = entry;
            else if (obj is Aspose.Finance.Ofx.OfxResponseDocument)
                ((Aspose.Finance.Ofx.OfxResponseDocument)obj).licenseInfo = entry;
            else if (obj is Aspose.Finance.Ofx.IOConfig)
                ((Aspose.Finance.Ofx.IOConfig)obj).ioOptions = entry;
        }
        return base.Equals(other);
    }
}
