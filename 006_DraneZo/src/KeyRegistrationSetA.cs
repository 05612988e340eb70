/*
 * Registers four keys, each with wtj.ann, through fuwn.
 */
using DraneZo;

internal sealed class KeyRegistrationSetA : xrn
{
    public override void RegisterKeys()
    {
        fuwn(eno.blpb(1986023886), wtj.ann);
        fuwn(eno.blpb(1986815954), wtj.ann);
        fuwn(eno.blpb(1986381542), wtj.ann);
        fuwn(eno.blpb(1986815940), wtj.ann);
    }
}
