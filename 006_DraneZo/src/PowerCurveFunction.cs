internal sealed partial class PowerCurveFunction : InterpolatorBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override svj Kind()
    {
        return svj.Exponential;
    }

    public override double[] Evaluate(double[] input)
    {
        // Only input[0] is read, and bnku gives the x used as the base of the power below.
        double position = bnku(input[0], 0);
        // The length of the start-value array sets how many output values are produced.
        double[] output = new double[GetStartValues().Length];

        for (int index = 0; index < GetStartValues().Length; index++)
        {
            // Each output is start + x^exponent × (end − start). With start 0, end 1, exponent 2
            // and x 0.5 this gives 0.25, which bnkv then receives together with the index.
            double value = GetStartValues()[index] + System.Math.Pow(position, GetExponent()) * (GetEndValues()[index] - GetStartValues()[index]);
            output[index] = bnkv(value, index);
        }

        return output;
    }

    public double[] GetStartValues()
    {
        // The start array is built on first use and cached in bkez, so the repeated calls inside
        // Evaluate's loop do not read bnkt() again.
        if (bkez == null)
        {
            if (bnkt().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319945861)))
            {
                EntryList entries = bnkt().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319945861)).__n20358d2791b6c8e9ca6f3fbb();

                if (entries != null)
                {
                    int count = 0;

                    // The array is sized to the full entry count, but only entries that pass the
                    // __n1731c8f4b99ad66915b28018 test are stored, packed from index 0. Any
                    // unfilled tail slots keep 0.0.
                    bkez = new double[entries.__nd7828c27a9950e3f9d8c71e3()];
                    foreach (IPdfValue entry in entries)
                    {
                        if (entry.__n1731c8f4b99ad66915b28018())
                        {
                            bkez[count++] = entry.__nfff3904176ad142ae867bfdb().
                            __n8ad9a31f7667473f2653b84b();
                        }
                    }
                }
            }

            // With no key or no entry list, the start value defaults to the single value 0.0.
            if (bkez == null)
            {
                bkez = new double[1];
                bkez[0] = 0.0;
            }
        }

        return bkez;
    }

    public double[] GetEndValues()
    {
        if (bkfa == null)
        {
            if (bnkt().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319945982)))
            {
                EntryList entries = bnkt().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319945982)).__n20358d2791b6c8e9ca6f3fbb();
                if (entries != null)
                {
                    int count = 0;

                    bkfa = new double[entries.__nd7828c27a9950e3f9d8c71e3()];
                    foreach (IPdfValue entry in entries)
                    {
                        if (entry.__n1731c8f4b99ad66915b28018())
                        {
                            bkfa[count++] = entry.__nfff3904176ad142ae867bfdb().__n8ad9a31f7667473f2653b84b();
                        }
                    }
                }
            }

            // This follows the same lazy pattern as GetStartValues, but the default end value is
            // the single value 1.0.
            if (bkfa == null)
            {
                bkfa = new double[1];
                bkfa[0] = 1.0;
            }
        }

        return bkfa;
    }

    public double GetExponent()
    {
        // bkfb is a double with no null state, so bkfc records that the exponent has been read.
        // The key lookup has no presence check.
        if (!bkfc)
        {
            bkfb = bnkt().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319926226)).
                __nfff3904176ad142ae867bfdb().__n8ad9a31f7667473f2653b84b();
            bkfc = true;
        }

        return bkfb;
    }
}
