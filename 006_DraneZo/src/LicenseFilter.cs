/*
 * Holds the license checks that gate document and exporter processing. A lazily created single
 * instance registers two subscription functions in TypeRegistry7. Each one wraps a handler stored
 * in a triple so that every call first asks IsDocumentAllowed or IsExporterAllowed. When the check
 * passes, the call goes through unchanged. Otherwise the flags or values are combined with a
 * counter built from the integer registered in the constructor. The checks look objects up by hash
 * code in ObjectLicenseRegistry.
 */
using System;

internal sealed class LicenseFilter
{
    private static LicenseFilter instance;

    private LicenseFilter()
    {
        // The 4 stored here is the integer later read back with TypeRegistry7<int>.Get<int>() and
        // given to RetryCounter and CountdownSelector.
        TypeRegistry7<int>.Register<int>(4);
        TypeRegistry7<Func<Triple2<Node4, NodeFlagSource, Func<Node4, NodeFlagSource, INodeIterator2>>, IDisposable>>.Register<int>(SubscribeContentHandler);
        TypeRegistry7<Func<Triple2<TreeNode18, ValueProvider, Func<TreeNode18, ValueProvider, StepEnumerator>>, IDisposable>>.Register<int>(SubscribeNodeHandler);
    }

    private static object syncRoot = new object();

    private static Func<DisposableBase2, DomDocument, bool> documentCheck = IsDocumentAllowed;

    private static Func<DisposableBase2, Exporter, bool> exporterCheck = IsExporterAllowed;

    /// <summary>
    /// Double-checked locking on syncRoot ensures the constructor, and so its registrations, runs
    /// at most once.
    /// </summary>
    internal static LicenseFilter GetInstance()
    {
        if (instance == null)
        {
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new LicenseFilter();
                }
            }
        }
        return instance;
    }

    internal int GetStatus()
    {
        return 0;
    }

    private static IDisposable SubscribeContentHandler(Triple2<Node4, NodeFlagSource, Func<Node4, NodeFlagSource, INodeIterator2>> source)
    {
        Func<Node4, NodeFlagSource, INodeIterator2> handler = source.GetThird();
        // The wrapper captures the handler the triple held beforehand and installs a replacement
        // inside the scope from Disposables.CreateScope, which is then returned.
        return Disposables.CreateScope(() => source.SetThird((node, flags) =>
            handler(node, documentCheck(null, source.GetFirst().OwnerDocument)
                ? flags
                : ResultMerger.Combine(flags, new RetryCounter(TypeRegistry7<int>.Get<int>())))));
    }

    private static IDisposable SubscribeNodeHandler(Triple2<TreeNode18, ValueProvider, Func<TreeNode18, ValueProvider, StepEnumerator>> source)
    {
        Func<TreeNode18, ValueProvider, StepEnumerator> handler = source.GetThird();
        return Disposables.CreateScope(() => source.SetThird((node, values) =>
        {
            // The exporter to check is the triple's first item itself when that is an Exporter,
            // and otherwise its Owner().
            Exporter exporter = (object)source.GetFirst() is Exporter owner ? owner : source.GetFirst().Owner();
            return handler(node, exporterCheck(null, exporter)
                ? values
                : CombinedMatcher2.Combine(values, new CountdownSelector(TypeRegistry7<int>.Get<int>())));
        }));
    }

    private static bool IsDocumentAllowed(DisposableBase2 owner, DomDocument document)
    {
        // An Unrestricted configuration passes every document before any lookup is made.
        if (AssemblyResourceLoader.LoadConfig() == ConfigMode.Unrestricted)
        {
            return true;
        }
        if (document != null)
        {
            // The document passes if either it or its Context is licensed by hash code.
            if (IsElementLicensed(document.GetHashCode()) || IsElementLicensed(document.Context.GetHashCode()))
            {
                return true;
            }
        }
        // The probe starts as false. The function registered for this type is invoked with it
        // inside a using block, and its second value is the result unless the owner check returns
        // true first.
        Pair2<object, bool> probe = new Pair2<object, bool>(document, false);
        using (TypeRegistry7<Func<Pair2<object, bool>, IDisposable>>.Get<int>().Invoke(probe))
        {
            if (owner != null && IsElementLicensed(owner.GetHashCode()))
            {
                return true;
            }
        }
        return probe.GetSecond();
    }

    private static bool IsExporterAllowed(DisposableBase2 owner, Exporter exporter)
    {
        if (AssemblyResourceLoader.LoadConfig() == ConfigMode.Unrestricted)
        {
            return true;
        }
        if (exporter != null && IsElementLicensed(exporter.GetHashCode()))
        {
            return true;
        }
        Pair2<object, bool> probe = new Pair2<object, bool>(exporter, false);
        using (TypeRegistry7<Func<Pair2<object, bool>, IDisposable>>.Get<int>().Invoke(probe))
        {
            if (owner != null && IsElementLicensed(owner.GetHashCode()))
            {
                return true;
            }
        }
        return probe.GetSecond();
    }

    private static bool IsElementLicensed(int hash)
    {
        ValueHolder23 entry = ObjectLicenseRegistry.Instance().FindByHash(hash);
        if (entry != null)
        {
            // An entry only counts when its First value is LicenseState.Licensed. A missing entry
            // gives false.
            if ((LicenseState)entry.First == LicenseState.Licensed)
            {
                return true;
            }
        }
        return false;
    }
}
