internal sealed class OudDescriptor : DescriptorBase {
    static OudDescriptor() {
        OudType = typeof(OudEntity);
    }
    public override void __ne119a61b2d8d72f76f4b39e8() {
        // Same two keys and flag as VieDescriptor; only the entity type differs.
        guss(DescriptorHelper.bbzd(-1214593948), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1215112649), (DescriptorFlag)3);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type __n44640e940624db582a3e34ab() {
        return OudType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type __nf9875f0f871cf58e53479ef4() {
        return CommonTypes.aqpm;
    }
}
