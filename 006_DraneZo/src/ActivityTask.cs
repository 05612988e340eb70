/*
 * Runs a timed activity over a document. CreateSubtasks sets the window dispatcher's delay, opens
 * a TaskSession over a context built from the filter root, refreshes the TaskRegistry, and turns
 * each TaskInfo from the TaskProvider into a ChildTask under the given parent. OnStart notifies
 * the filter, then writes a start event to the trace and starts the dispatcher timer when each is
 * enabled. OnStop mirrors this in reverse: it writes the stop event and stops the timer, notifies
 * the filter, disposes the session, refreshes the registry again and resets the delay. OnStop
 * relies on CreateSubtasks having set activeSession.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ActivityTask : NodeListBase {
    internal ActivityTask(DomDocument document, TimeSpan delay) : base(document) {
        this.delay = delay;
    }

    internal override void OnStart(NodeFilter filter) {
        filter.OnStart(GetDocument());
        TaskScope scope = ((TaskHost)GetDocument().Context).GetService<TaskScope>();
        if (scope.IsTracing()) {
            scope.GetTracer().GetLog().GetChannel(string.Empty).Write(new TaskEvent(StringTable.GetString(-74462794), TaskCategory.Op, TaskPhase.Start));
        }
        if (TaskDispatcherHost.GetInstance().IsTimingEnabled()) {
            TaskDispatcherHost.GetInstance().GetTimer().Start();
        }
    }

    internal override void OnStop(NodeFilter filter) {
        TaskScope scope = ((TaskHost)GetDocument().Context).GetService<TaskScope>();
        if (scope.IsTracing()) {
            scope.GetTracer().GetLog().GetChannel(string.Empty).Write(new TaskEvent(StringTable.GetString(-74462794), TaskCategory.Op, TaskPhase.Stop));
        }
        if (TaskDispatcherHost.GetInstance().IsTimingEnabled()) {
            TaskDispatcherHost.GetInstance().GetTimer().Stop();
        }
        filter.OnStop();
        // The registry update runs after disposal, just as the matching update in CreateSubtasks
        // runs right after the session is created.
        activeSession.Dispose();
        ((TaskHost)GetDocument().Context).GetService<TaskRegistry>().Update(GetDocument());
        GetDocument().GetWindow().TaskDispatcher.ResetDelay();
    }

    internal override IEnumerable<Subtask> CreateSubtasks(NodeFilter filter, NodeListBase parent) {
        GetDocument().GetWindow().TaskDispatcher.SetDelay(delay);
        TaskContext context = TaskContextFactory.Create(filter.GetRoot(), GetDocument());
        activeSession = new TaskSession(GetDocument().GetWindow(), context);
        ((TaskHost)GetDocument().Context).GetService<TaskRegistry>().Update(GetDocument());
        TaskInfo[] tasks = ((TaskHost)GetDocument().Context).GetService<TaskProvider>().GetTasks(GetDocument(), context);
        // There is one subtask per TaskInfo, in provider order. An empty task array gives an empty
        // result, but the delay and session are still set.
        Subtask[] subtasks = new Subtask[tasks.Length];
        for (int i = 0; i < tasks.Length; i++) {
            subtasks[i] = new ChildTask(tasks[i], parent);
        }
        return subtasks;
    }
}
