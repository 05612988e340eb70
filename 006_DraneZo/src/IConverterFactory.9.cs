/*
 * Declares eighteen Convert overloads, all returning una. The first parameter is hjg or xmx, and
 * the second is one of frp, ggr, rmq, uoy, bkl, qng or idh. Every second type has a string
 * overload for both hjg and xmx. The ProcessOptions overloads exist only with xmx, and only for
 * frp, uoy, bkl and idh.
 */
using System;

internal interface IConverterFactory
{
    una Convert(hjg p0, frp p1, string p2);
    una Convert(xmx p0, frp p1, string p2);
    una Convert(xmx p0, frp p1, ProcessOptions p2);
    una Convert(hjg p0, ggr p1, string p2);
    una Convert(xmx p0, ggr p1, string p2);
    una Convert(hjg p0, rmq p1, string p2);
    una Convert(xmx p0, rmq p1, string p2);
    una Convert(hjg p0, uoy p1, string p2);
    una Convert(xmx p0, uoy p1, string p2);
    una Convert(xmx p0, uoy p1, ProcessOptions p2);
    una Convert(hjg p0, bkl p1, string p2);
    una Convert(xmx p0, bkl p1, string p2);
    una Convert(xmx p0, bkl p1, ProcessOptions p2);
    una Convert(hjg p0, qng p1, string p2);
    una Convert(xmx p0, qng p1, string p2);
    una Convert(hjg p0, idh p1, string p2);
    una Convert(xmx p0, idh p1, string p2);
    una Convert(xmx p0, idh p1, ProcessOptions p2);
}
