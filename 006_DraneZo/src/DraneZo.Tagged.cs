/// <summary>
/// Registers fourteen keys, all with flag 3, and reports CommonTypes.aqpm as its base type, like
/// the other two descriptors.
/// </summary>
internal sealed class RixDescriptor : DescriptorBase {
    /// <summary>
    /// Any instance exists before an override runs, so RixType is already set when it is returned.
    /// </summary>
    static RixDescriptor() {
        RixType = typeof(RixEntity);
    }
    public override void __ne119a61b2d8d72f76f4b39e8() {
        guss(DescriptorHelper.bbzd(-1215116545), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1214523837), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1214523430), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1214523407), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1214272182), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1215116608), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1215116578), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1215116753), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1215116740), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1215116787), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1214522936), (DescriptorFlag)3);
        // These two keys are also the only ones VieDescriptor and OudDescriptor register.
        guss(DescriptorHelper.bbzd(-1214593948), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1215112649), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1214285074), (DescriptorFlag)3);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type __n44640e940624db582a3e34ab() {
        return RixType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type __nf9875f0f871cf58e53479ef4() {
        return CommonTypes.aqpm;
    }
}
