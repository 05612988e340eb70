/*
 * Keeps one process-wide list of issue listeners and forwards each NotifyListeners call to them in
 * insertion order. The list is created on the first AddListener and is never cleared back to null.
 */
using System;
using System.Collections.Generic;

internal sealed class ListenerRegistry
{
    private static List<IIssueListener> listeners;
    static ListenerRegistry() { }

    public static void AddListener(IIssueListener a)
    {
        if (!HasListeners()) listeners = new List<IIssueListener>();
        // Duplicates are kept, so a listener added twice is notified twice.
        listeners.Add(a);
    }

    public static void RemoveListener(IIssueListener a)
    {
        if (HasListeners())
        {
            // Only the first matching occurrence is removed, and a missing listener is ignored.
            var removed = listeners.Remove(a);
        }
    }

    public static void NotifyListeners(List<IResourceSet> a, string b, string c)
    {
        if (!HasListeners()) return;
        // The null check on b runs only after at least one AddListener call; before that, a null b
        // returns silently.
        if (b == null) throw new NullReferenceException(StringTable2.GetString2(2121124580));
        IRepository2<IIssueListener> enumerator = new ListIterator<IIssueListener>(listeners);
        while (enumerator.HasItems()) enumerator.Fetch().OnIssues(a, b, c);
    }

    public static bool HasListeners()
    {
        // This stays true after every listener has been removed, because it tests only that the
        // list exists.
        return listeners != null;
    }

    internal interface IIssueListener
    {
        void OnIssues(List<IResourceSet> a, string b, string c);
    }
}
