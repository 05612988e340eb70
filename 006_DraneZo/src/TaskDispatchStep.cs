/*
 * An enumeration step around a timed dispatch. CreateSteps sets the dispatcher delay, opens a vty
 * scope, calls cznh, and wraps each task from itc.bdsk as an nov item under the parent. OnEnter
 * and OnExit bracket the run. When tracking is on, they post Start and Stop events with the same
 * name, and they call arpc and arpe. OnExit then ends the request, disposes the scope, calls cznh
 * again and calls byiy on the dispatcher.
 */
using System;
using System.Collections;

internal sealed class TaskDispatchStep : EnumerationContext {
    private readonly TimeSpan dispatchDelay;
    /// <summary>
    /// This field is assigned only in CreateSteps, so OnExit's Dispose needs CreateSteps to have
    /// run on this instance first.
    /// </summary>
    private vty dispatchScope;

    internal TaskDispatchStep(jmy owner, TimeSpan delay) : base(owner) {
        dispatchDelay = delay;
    }
    internal override void OnEnter(QueryRequest request) {
        request.aaks(aakq());
        uzg tracker = ((ProjectContext)aakq().Context).ahdn<uzg>();
        // An event is posted only when dzva() is true. The Stop event in OnExit uses the same name
        // id, so the pair can be matched.
        if (tracker.dzva()) {
            tracker.dzvf().bpdp().apqq(string.Empty).auag((object)new biw(ResourceStrings.yfi(990789400), szi.Op, oyk.Start));
        }
        if (fod.btnt().ctlh()) {
            fod.btnt().ctll().arpc();
        }
    }
    internal override void OnExit(QueryRequest request) {
        uzg tracker = ((ProjectContext)aakq().Context).ahdn<uzg>();
        if (tracker.dzva()) {
            tracker.dzvf().bpdp().apqq(string.Empty).auag((object)new biw(ResourceStrings.yfi(990789400), szi.Op, oyk.Stop));
        }
        if (fod.btnt().ctlh()) {
            fod.btnt().ctll().arpe();
        }
        request.aakt();
        // The scope is disposed after request.aakt and before the second cznh and the byiy call.
        dispatchScope.Dispose();
        ((ProjectContext)aakq().Context).ahdn<rbl>().cznh(aakq());
        aakq().cryj().TaskDispatcher.byiy();
    }
    internal override System.Collections.Generic.IEnumerable<Item> CreateSteps(QueryRequest request, EnumerationContext parent) {
        // The delay is applied before the scope is opened and the tasks are fetched.
        aakq().cryj().TaskDispatcher.byiz(dispatchDelay);
        ovw scope = qbg.edmg(request.cczf(), aakq());
        dispatchScope = new vty(aakq().cryj(), scope);
        ((ProjectContext)aakq().Context).ahdn<rbl>().cznh(aakq());
        lmg[] tasks = ((ProjectContext)aakq().Context).ahdn<itc>().bdsk(aakq(), scope);
        // One Item per task. An empty task array gives an empty step list.
        Item[] steps = new Item[tasks.Length];
        for (int index = 0; index < tasks.Length; index++) {
            steps[index] = new nov(tasks[index], parent);
        }
        return steps;
    }
}
