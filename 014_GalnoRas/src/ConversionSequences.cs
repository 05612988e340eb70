/*
 * Turns archive entries into ConvertedResult values lazily. ConversionEnumerator keeps its
 * progress in fields. It reads entries from the IArchiveReader held in egs and passes each one to
 * egw.dpq for conversion. Each output that converts is expanded through egm, and its results are
 * yielded one at a time, with trace lines at the start, on early exit and at the end.
 * ConversionDispatchEnumerator passes its MoveNext to a dynamically invoked routine. State lives
 * on the instance, so each MoveNext call resumes where the previous one stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

internal static partial class ConversionSequences
{
    private sealed partial class ConversionEnumerator : IEnumerable<ConvertedResult>, IEnumerable, IEnumerator<ConvertedResult>, IEnumerator, IDisposable
    {
        /// <summary>
        /// Stores the starting state in egp and the id of the creating thread in egr.
        /// </summary>
        [DebuggerHidden]
        public ConversionEnumerator(int state)
        {
            egp = state;
            egr = Environment.CurrentManagedThreadId;
        }

        bool IEnumerator.MoveNext()
        {
            // Stays false only when an exception escapes, so the finally block then disposes the
            // enumerator.
            bool handled = false;
            try
            {
                bool resumeInner;
                // egp is 0 before the first call and 1 after a yield. It is -3 while entries are
                // read and -4 while inner results are read. Any other value ends enumeration.
                switch (egp)
                {
                    case 0:
                        // Set to -1 first, so a later call that arrives before a yield falls to
                        // the default branch and returns false.
                        egp = -1;
                        IArchiveReader reader = egs as IArchiveReader;
                        // A source that is not an IArchiveReader, or egu being false, yields
                        // nothing and logs nothing.
                        if (reader == null || !egu)
                        {
                            handled = true;
                            return false;
                        }
                        egw.ipr().Logger.Trace($"{ResourceStrings.ggl(1300181281)}{egw.dps()}{ResourceStrings.ggl(1300172337)}");
                        // When egw.ipt() is true, the run stops after a trace, before ipz is
                        // called or any entry is read.
                        if (egw.ipt())
                        {
                            egw.ipr().Logger.Trace($"{ResourceStrings.ggl(1300181233)}{egw.dps()}{ResourceStrings.ggl(1300190100)}");
                            handled = true;
                            return false;
                        }
                        egw.ipz();
                        ehc = reader.__na31723a19cee29d4314f2a91().GetEnumerator();
                        egp = -3;
                        resumeInner = false;
                        break;
                    // Resuming after a yield skips fetching the next entry and continues the
                    // current inner enumerator.
                    case 1:
                        egp = -4;
                        resumeInner = true;
                        break;
                    default:
                        handled = true;
                        return false;
                }

                while (true)
                {
                    if (!resumeInner)
                    {
                        if (!ehc.MoveNext())
                        {
                            break;
                        }
                        // A new holder for each entry keeps the stream factory bound to that
                        // entry's value.
                        ItemHolder holder = new ItemHolder();
                        holder.egn = ehc.Current;
                        ConversionOutput output;
                        // Any exception from conversion is treated like a null output, so that
                        // entry is skipped and the loop moves on.
                        try
                        {
                            output = egw.dpq(holder.egn.__nb6b832c6838f844f779fc9ca(), new Func<Stream>(holder.ego));
                        }
                        catch
                        {
                            output = null;
                        }
                        if (output == null)
                        {
                            continue;
                        }
                        // One output can produce several results, and all of them are drained
                        // before the next entry is read.
                        ehd = egm(output, egy, eha).GetEnumerator();
                        egp = -4;
                    }
                    resumeInner = false;

                    if (ehd.MoveNext())
                    {
                        egq = ehd.Current;
                        // State 1 sends the next MoveNext to case 1, which resumes this inner
                        // enumerator.
                        egp = 1;
                        handled = true;
                        return true;
                    }
                    // Once the inner results are used up, ehf runs before ehd is dropped and the
                    // outer loop continues.
                    ehf();
                    ehd = null;
                }

                // After the last entry, ehe runs and then the closing trace is written.
                ehe();
                ehc = null;
                egw.ipr().Logger.Trace($"{ResourceStrings.ggl(1300181168)}{egw.dps()}{ResourceStrings.ggl(1300190100)}");
                handled = true;
                return false;
            }
            finally
            {
                if (!handled)
                {
                    ((IDisposable)this).Dispose();
                }
            }
        }
    }

    private sealed partial class ConversionDispatchEnumerator : IEnumerable<ConvertedResult>, IEnumerable, IEnumerator<ConvertedResult>, IEnumerator, IDisposable
    {
        [DebuggerHidden]
        public ConversionDispatchEnumerator(int state)
        {
            ehg = state;
            ehi = Environment.CurrentManagedThreadId;
        }

        bool IEnumerator.MoveNext()
        {
            // Passes this enumerator as the only argument and returns the invoked result cast to
            // bool.
            object[] arguments = new object[1];
            arguments[0] = this;
            return (bool)DynamicInvoker.c().ixm(DynamicInvoker.fef(), "9Ge]e*?6.^", arguments);
        }
    }
}
