/*
 * Implements IAnimationTimer with a constant CryptoAlgorithm result and keeps one mutable integer
 * that its getter and setter share.
 */
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

internal sealed class CountedItem : IAnimationTimer
{
    CryptoAlgorithm IAnimationTimer.GetTimeline()
    {
        return CryptoAlgorithm.RC4_128bit;
    }

    public int GetElapsed()
    {
        return this.elapsed;
    }

    public void SetElapsed(int value)
    {
        this.elapsed = value;
    }

    private int elapsed;
}
