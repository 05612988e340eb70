/*
 * Registers three keys with wtj.ann; the last two are also registered by KeyRegistrationSetA.
 */
using DraneZo;

internal sealed class KeyRegistrationSetB : xrn
{
    public override void RegisterKeys()
    {
        fuwn(eno.blpb(1986274148), wtj.ann);
        fuwn(eno.blpb(1986381542), wtj.ann);
        fuwn(eno.blpb(1986815940), wtj.ann);
    }
}
