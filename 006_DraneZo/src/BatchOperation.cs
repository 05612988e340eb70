/*
 * Wraps a set of descriptors, a level and a log sink, and hands out BatchTask operations that
 * process them step by step. CreateOperation makes a new BatchTask, and StartAsync also calls
 * EndOperation on it before returning it. The task builds a FieldSequence and its ValueStack2 the
 * first time OnAbort runs. Each OnAbort or OnSuspend call then performs one Read: true marks the
 * task completed, false marks it synchronous, and an exception is stored on the task. OnResume
 * reactivates the sequence, and the result is whatever sits on top of the stack. Describe renders
 * a text report of the level and each descriptor.
 */
using System;
using System.Text;

internal sealed class BatchOperation : ContentNode3
{
    private readonly Descriptor3[] descriptors;
    private readonly int level;
    private readonly LogSinkBase log;

    public BatchOperation(Descriptor3[] descriptors, int level, LogSinkBase log)
    {
        this.descriptors = descriptors;
        this.level = level;
        this.log = log;
    }

    public override AsyncOperation StartAsync()
    {
        // The caller gets back an operation on which EndOperation has already been called.
        AsyncOperation operation = CreateOperation();
        operation.EndOperation();
        return operation;
    }

    public override AsyncOperation CreateOperation()
    {
        return new BatchTask(this, log);
    }

    internal string Describe()
    {
        return new BatchReport(this).ToString();
    }

    private sealed class BatchTask : AsyncOperation
    {
        private LogSinkBase log;
        private FieldSequence sequence;
        private ValueStack2 stack;

        public BatchTask(BatchOperation owner, LogSinkBase log) : base(owner)
        {
            this.log = log;
        }

        /// <summary>
        /// Only the first call creates the sequence and its reader stack, using the owner's
        /// descriptors, level and log; later calls reuse them. Exceptions from Read are stored on
        /// the task with SetException and are not rethrown.
        /// </summary>
        protected override void OnAbort()
        {
            if (sequence == null)
            {
                BatchOperation owner = (BatchOperation)AsyncState;
                sequence = new FieldSequence(owner.descriptors, owner.level, log);
                stack = sequence.CreateReader();
            }

            try
            {
                if (sequence.Read(stack))
                {
                    SetCompleted();
                }
                else
                {
                    MarkSynchronous();
                }
            }
            catch (Exception ex)
            {
                SetException(ex);
            }
        }

        /// <summary>
        /// The sequence is only created in OnAbort, so OnAbort must have run before this. The
        /// sequence is deactivated first, and then the same single Read step runs.
        /// </summary>
        protected override void OnSuspend()
        {
            sequence.Deactivate();
            try
            {
                if (sequence.Read(stack))
                {
                    SetCompleted();
                }
                else
                {
                    MarkSynchronous();
                }
            }
            catch (Exception ex)
            {
                SetException(ex);
            }
        }

        protected override void OnResume()
        {
            sequence.Activate();
        }

        /// <summary>
        /// Peek reads the top value without removing it, so repeated calls return the same object.
        /// </summary>
        protected override object OnGetResult()
        {
            return stack.Peek();
        }

        /// <summary>
        /// Values count as pending while the stack's top index is above zero.
        /// </summary>
        protected override bool HasPendingValues()
        {
            return stack.GetTop() > 0;
        }

        /// <summary>
        /// References are dropped only on the first disposal with disposing set. The base class is
        /// told about the disposal on every call.
        /// </summary>
        protected override void DisposeCore(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                sequence = null;
                stack = null;
                log = null;
            }

            base.DisposeCore(disposing);
        }
    }

    private sealed class BatchReport
    {
        private readonly BatchOperation owner;

        public BatchReport(BatchOperation owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The report is built in this order: header lines, a four-space-indented level line, a
        /// blank line, one indented line per descriptor, and a closing line. For example, with two
        /// descriptors the entry lines use the index codes for 0 and 1, each beside
        /// descriptor.Format(i).
        /// </summary>
        public override string ToString()
        {
            string indent = new string(' ', 4);
            StringBuilder sb = new StringBuilder(StringDecoder2.GetString(1580244039));
            sb.Append(StringDecoder2.GetString(1580244053)).AppendLine(StringDecoder2.GetString(1580244065));
            sb.AppendLine(StringDecoder2.GetString(1580711842));
            sb.Append(indent).Append(StringDecoder2.GetString(1580244088)).Append(owner.level).AppendLine();
            sb.AppendLine();
            for (int i = 0; i < owner.descriptors.Length; i++)
            {
                Descriptor3 descriptor = owner.descriptors[i];
                sb.Append(indent).AppendFormat(StringDecoder2.GetString(1580446503), BoxedDefaults.FormatCode(i), descriptor.Format(i)).AppendLine();
            }

            sb.AppendLine(StringDecoder2.GetString(1580711058));
            return sb.ToString();
        }
    }
}
