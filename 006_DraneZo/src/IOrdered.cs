/*
 * Ordering contract: an integer order, a double weight, and a rank computed against an IStyleRoot.
 */
using DraneZo;
using DraneZo.Annotations;


#pragma warning disable 1591

internal interface IOrdered
{
    int GetOrder();
    double GetWeight();
    int GetRank(IStyleRoot root);
}

#pragma warning restore 1591
