/*
 * Consumes a run of three tokens, two SequenceNode tokens followed by an ArrayMarker or a
 * NullableMarker. Any other input goes to ErrorRaiser.
 */
using System;

[Serializable]
internal sealed class SequenceNodeHandler : ValueHandlerBase
{
    public override string GetKeyName()
    {
        return "__m-H_5oNs__._d9c797b4-6c5b-4278-8074-e49db487b69b";
    }

    public override bool MatchTokens(IIndexedTarget target)
    {
        if (target.IsSequence(typeof(SequenceNode), typeof(SequenceNode), typeof(ArrayMarker)))
        {
            // The three Advance calls step past exactly the three tokens just matched.
            target.Advance();
            target.Advance();
            target.Advance();
        }
        else if (target.IsSequence(typeof(SequenceNode), typeof(SequenceNode), typeof(NullableMarker)))
        {
            target.Advance();
            target.Advance();
            target.Advance();
        }
        else
        {
            // Unmatched input is passed to ErrorRaiser with an UnknownNodeSkipper, and the method
            // still returns true afterwards.
            ErrorRaiser.Raise(target, new UnknownNodeSkipper());
        }
        return true;
    }
}
