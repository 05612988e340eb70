/*
 * Merges two ITimestamp evaluators into one. Combine returns the non-null argument when only one
 * is given and wraps both otherwise. The combined timestamp is the bitwise OR of both parts'
 * masks, so a caller sees every bit either part reports.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

using Microsoft.Win32;

internal sealed class CombinedEvaluator : ITimestamp, IEvaluator
{
    private readonly ITimestamp first;
    private readonly ITimestamp second;

    public CombinedEvaluator(ITimestamp first, ITimestamp second)
    {
        this.first = first;
        this.second = second;
    }

    public static ITimestamp Combine(ITimestamp first, ITimestamp second)
    {
        // When both arguments are null, the else branch returns second, which is null.
        if (first == null || second == null)
        {
            if (first != null)
            {
                return first;
            }
            else
            {
                return second;
            }
        }
        return new CombinedEvaluator(first, second);
    }

    public Int16 AcceptNode(EvaluationContext2 context)
    {
        // A part whose timestamp shares no bit with this mask counts as 1 without being called.
        // Otherwise its own AcceptNode decides. Between the two results, 2 wins over 3 and 3 wins
        // over 1; for example, results 3 and 1 give 3.
        long mask = ContextMasks.fqrv(context);
        int value1 = (this.first.GetTimestamp() & mask) == 0L ? (short)1 : this.first.AcceptNode(context);
        int value2 = (this.second.GetTimestamp() & mask) == 0L ? (short)1 : this.second.AcceptNode(context);
        if (value1 == 2 || value2 == 2)
        {
            return 2;
        }
        else if (value1 == 3 || value2 == 3)
        {
            return 3;
        }

        return 1;
    }

    public long GetTimestamp()
    {
        return this.first.GetTimestamp() | this.second.GetTimestamp();
    }
}
