/*
 * Provides a lazily created singleton whose constructor registers an int count of 4 and two
 * subscription delegates in TypeRegistry. Each subscription takes the handler held by a
 * DelegateHolder and puts in a wrapper. At call time the wrapper passes the filter or codec
 * through unchanged when the permission check succeeds. Otherwise it combines that filter or codec
 * with a countdown object built from the int read back from TypeRegistry. A check passes when the
 * loaded settings are Licensed, when a relevant hash code maps to a Licensed entry, or when the
 * scoped callback sets the state flag.
 */
using System;

internal sealed class FeatureGate
{
    private static FeatureGate instance;
    private static object syncRoot = new object();
    /// <summary>
    /// These cached delegates over the two permission checks are always called with a null element,
    /// so the element test inside the checks never runs from the subscriptions.
    /// </summary>
    private static Func<RenderableBase, DocumentContext, bool> zipAllowed = new Func<RenderableBase, DocumentContext, bool>(IsZipAllowed);
    private static Func<RenderableBase, DocumentSaver, bool> itemAllowed = new Func<RenderableBase, DocumentSaver, bool>(IsItemAllowed);

    private FeatureGate()
    {
        // The private constructor is only called from GetInstance, so these three registrations
        // happen once.
        TypeRegistry<int>.Add<int>(4);
        TypeRegistry<Func<DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>>, IDisposable>>.Add<int>(
            new Func<DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>>, IDisposable>(SubscribeZip));
        TypeRegistry<Func<DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>>, IDisposable>>.Add<int>(
            new Func<DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>>, IDisposable>(SubscribeItem));
    }

    internal static FeatureGate GetInstance()
    {
        // Double-checked locking: the outer test avoids taking the lock after creation, and the
        // inner test stops a thread that waited on the lock from building a second instance.
        if (FeatureGate.instance == null)
        {
            lock (FeatureGate.syncRoot)
            {
                if (FeatureGate.instance == null)
                    FeatureGate.instance = new FeatureGate();
            }
        }
        return FeatureGate.instance;
    }

    internal int GetRevision() => 0;

    private static IDisposable SubscribeZip(DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>> source)
    {
        // The current handler is captured before the replacement is installed, so the new delegate
        // calls the old one instead of itself.
        Func<Node3, Filter2, INodeIterator> handler = source.cmmz();
        return DisposableFactory3.CreateScope(() => source.cmna(new Func<Node3, Filter2, INodeIterator>((Node3 node, Filter2 filter) =>
            handler(node, zipAllowed(null, source.cmmv().OwnerDocument)
                ? filter
                : rrw.Combine(filter, new CountdownReader(TypeRegistry<int>.Get<int>()))))));
    }

    private static IDisposable SubscribeItem(DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>> source)
    {
        Func<TreeNode, Codec2, Subscription> handler = source.cmmz();
        return DisposableFactory3.CreateScope(() => source.cmna(new Func<TreeNode, Codec2, Subscription>((TreeNode node, Codec2 codec) =>
        {
            object owner = source.cmmv();
            // An owner that is itself a DocumentSaver is checked directly; otherwise GetRoot on it
            // supplies the saver.
            DocumentSaver saver = owner is DocumentSaver ? (DocumentSaver)owner : source.cmmv().GetRoot();
            return handler(node, itemAllowed(null, saver)
                ? codec
                : PriorityCombiner.Combine(codec, new CountdownSelector(TypeRegistry<int>.Get<int>())));
        })));
    }

    private static bool IsZipAllowed(RenderableBase element, DocumentContext document)
    {
        // Licensed settings short-circuit every later check.
        if (EmbeddedResourceLoader.LoadSettings() == Settings.Licensed)
            return true;
        if (document != null && (IsLicensedId(document.GetHashCode()) || IsLicensedId(document.Context.GetHashCode())))
            return true;
        // The flag starts false; apart from the element test, only the scope opened on this state
        // by the registered callback can make GetSecond return true.
        Pair<object, bool> state = new Pair<object, bool>(document, false);
        using (TypeRegistry<Func<Pair<object, bool>, IDisposable>>.Get<int>().Invoke(state))
        {
            if (element != null && IsLicensedId(element.GetHashCode()))
                return true;
        }
        return state.GetSecond();
    }

    private static bool IsItemAllowed(RenderableBase element, DocumentSaver saver)
    {
        if (EmbeddedResourceLoader.LoadSettings() == Settings.Licensed)
            return true;
        if (saver != null && IsLicensedId(saver.GetHashCode()))
            return true;
        Pair<object, bool> state = new Pair<object, bool>(saver, false);
        using (TypeRegistry<Func<Pair<object, bool>, IDisposable>>.Get<int>().Invoke(state))
        {
            if (element != null && IsLicensedId(element.GetHashCode()))
                return true;
        }
        return state.GetSecond();
    }

    private static bool IsLicensedId(int id)
    {
        // A missing entry for the id counts as not licensed.
        PairState state = zei.gmmi().gmmk(id);
        return state != null && (LicenseMode)state.First == LicenseMode.Licensed;
    }
}
