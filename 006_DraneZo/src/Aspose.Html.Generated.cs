internal sealed class VieDescriptor : DescriptorBase {
    static VieDescriptor() {
        VieType = typeof(VieEntity);
    }
    public override void __ne119a61b2d8d72f76f4b39e8() {
        // Registers only two of RixDescriptor's fourteen keys, with the same flag 3.
        guss(DescriptorHelper.bbzd(-1214593948), (DescriptorFlag)3);
        guss(DescriptorHelper.bbzd(-1215112649), (DescriptorFlag)3);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type __n44640e940624db582a3e34ab() {
        return VieType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type __nf9875f0f871cf58e53479ef4() {
        return CommonTypes.aqpm;
    }
}
