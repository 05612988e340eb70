/*
 * IPageWorker with a cursor and a limit that can be read and set, per-index measurement and a
 * start-end range formatter.
 */
using System.Runtime.CompilerServices;

       internal interface ICounterSource : IPageWorker
    {
        int GetCursor();
        void SetCursor(int cursor);
        int GetLimit();
        void SetLimit2(int limit);
        int Measure(int index);
        string FormatRange(int start , int end);
    }
