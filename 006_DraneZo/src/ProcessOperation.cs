/*
 * Handles a tree-builder step by popping the current open element and restoring the insertion
 * mode. The nested DrainState class runs pending scripts one at a time. For each script it may
 * first wait on the queue, then runs it with the tokenizer suspended and the script nesting level
 * raised.
 */
#pragma warning disable
using System;
using System.Runtime.CompilerServices;
internal sealed class ProcessOperation : RuleBase {
    public override System.Boolean Apply ( HtmlToken token, HtmlTreeBuilder builder ) {
        builder.PopOpenElement ();
        builder.RestoreInsertionMode ();
        return true;
    }

    private sealed class DrainState {
        public HtmlTreeBuilder context;
        public IStyleLink item;
        public DomDocument document;
        public IRuleCollection2 rules;
        public WorkQueue2 queue;
        public System.Func<System.Boolean> continuation;
        internal void DrainQueue () {
            while ( document.PendingScript != null ) {
                item = document.PendingScript;
                // The pending slot is cleared before the script runs, so a script that sets a new
                // pending script is picked up on the next loop iteration.
                document.PendingScript = null;
                if ( rules.IsEmpty () ) {
                    if ( continuation == null ) {
                        // The delegate is created on first need and reused by later waits.
                        continuation = new System.Func<System.Boolean> ( ShouldWait );
                    }
                    queue.ContinueWhile ( continuation ).Wait ();
                }
                context.SuspendTokenizer ();
                context.ScriptNestingLevel++;
                ScriptRunner.ProcessScriptElement ( item, context.GetParent () );
                context.ScriptNestingLevel--;
                // The running flag is cleared only when the outermost script finishes and the
                // nesting level returns to zero.
                if ( context.ScriptNestingLevel == 0 ) {
                    context.Flags.ClearFlag ( ReportingBase.TokenIds.ScriptRunning );
                }
                context.ResumeTokenizer ();
            }
        }

        internal System.Boolean ShouldWait () {
            return !rules.IsEmpty ();
        }
    }
}
#pragma warning restore
