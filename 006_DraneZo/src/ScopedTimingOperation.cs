/*
 * A document node whose __n3edfe852c1f79b94252ff766 calls acqv on the document's task dispatcher
 * with the timeout in dtas, opens an ezt scope in dtar and returns one fwz per PageBlock, each
 * with the given parent. EndOperation undoes this by disposing dtar and calling acqu. The start
 * and end methods also post start and stop events when the vlr monitor check passes, and they call
 * thr.eqou().ceol() hooks.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ScopedTimingOperation : DocumentNodeBase
{
    internal ScopedTimingOperation(afn document, TimeSpan timeout) : base(document) { dtas = timeout; }

    internal override void __ne907e8d7e727d62d3c6add26(tst stream)
    {
        stream.__ne907e8d7e727d62d3c6add26(__n92f4bdfe4fe23bfef8512f87());

        var monitor = ((bzm)__n92f4bdfe4fe23bfef8512f87().Context).__nc39ac3192daa44cbb7dcb2df<vlr>();
        // The start and stop events share one name and hti.Op, and differ only in pje.Start and
        // pje.Stop.
        if (monitor.__n981025dd0ff3851f011b7d82())
            monitor.__n290ac9ecb2182e1c9d74421f().ekdj().__n3b3ec43f7f8ce609e30d40d6(string.Empty).__na7b0517cc4a2cbbdd9c95112(new svn(StringTable.xlq(-320300970), hti.Op, pje.Start));
        if (thr.eqou().ceoh())
            thr.eqou().ceol().__n242525af24881a6fedc3d69f();
    }

    internal override void EndOperation(tst stream)
    {
        var monitor = ((bzm)__n92f4bdfe4fe23bfef8512f87().Context).__nc39ac3192daa44cbb7dcb2df<vlr>();
        if (monitor.__n981025dd0ff3851f011b7d82())
            monitor.__n290ac9ecb2182e1c9d74421f().ekdj().__n3b3ec43f7f8ce609e30d40d6(string.Empty).__na7b0517cc4a2cbbdd9c95112(new svn(StringTable.xlq(-320300970), hti.Op, pje.Stop));
        if (thr.eqou().ceoh())
            thr.eqou().ceol().__n0b669ce91153dab5fd8e9844();

        stream.__n81054dcd56c1a9dbb5bd301f();
        // This needs __n3edfe852c1f79b94252ff766 to have run first, since dtar is only assigned
        // there.
        dtar.Dispose();

        ((bzm)__n92f4bdfe4fe23bfef8512f87().Context).__nc39ac3192daa44cbb7dcb2df<cig>().__n65ad93b7cc6d783788f59b79(__n92f4bdfe4fe23bfef8512f87());
        __n92f4bdfe4fe23bfef8512f87().adrc().TaskDispatcher.acqu();
    }

    internal override IEnumerable<luk> __n3edfe852c1f79b94252ff766(tst stream, DocumentNodeBase parent)
    {
        __n92f4bdfe4fe23bfef8512f87().adrc().TaskDispatcher.acqv(dtas);
        crn settings = eil.bbck(stream.__ne6caaa50b624207f9640e9fc(), __n92f4bdfe4fe23bfef8512f87());

        dtar = new ezt(__n92f4bdfe4fe23bfef8512f87().adrc(), settings);
        ((bzm)__n92f4bdfe4fe23bfef8512f87().Context).__nc39ac3192daa44cbb7dcb2df<cig>().__n65ad93b7cc6d783788f59b79(__n92f4bdfe4fe23bfef8512f87());

        PageBlock[] blocks = ((bzm)__n92f4bdfe4fe23bfef8512f87().Context).__nc39ac3192daa44cbb7dcb2df<ugj>().__n3d002b7f556eb9957e42d74e(__n92f4bdfe4fe23bfef8512f87(), settings);

        // The results array matches blocks one to one, so no blocks gives an empty array.
        luk[] results = new luk[blocks.Length];
        for (int i = 0; i < blocks.Length; i++)
            results[i] = new fwz(blocks[i], parent);

        return results;
    }
}
