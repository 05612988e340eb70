using System;
using System.Collections;

namespace DraneZo.InteractiveFeatures
{
    /// <summary>
    /// Defines the action sequence for <see cref="Document"/> and <see cref="Annotations.Annotation"/> actions.
    /// </summary>
    /// <remarks>
    /// For example see <see cref="Document.OpenAction"/>.
    /// </remarks>
    public sealed class ActionCollection : ICollection
    {
        IList actions;
        private readonly object lockobj = new object();
        /// <summary>
        /// Internal API.
        /// </summary>
        internal PdfModel.IPdfValue actionsarray;
        /// <summary>
        /// Internal API.
        /// </summary>
        internal PdfAction ownerAction;
        /// <summary>
        /// Number of actions in the action collection.
        /// </summary>
        public int Count
        {
            // A stored Next entry may be a single action dictionary rather than an array, and that
            // counts as one.
            get 
            {
                if (actionsarray != null)
                {
                    if (actionsarray.imethod_19() != null)
                        return  actionsarray.imethod_19().imethod_39();
                    else
                        return 1;
                }
                else
                    return actions == null ? 0 : actions.Count;
            }
        }
        /// <summary>
        /// Internal API.
        /// </summary>
        internal ActionCollection(PdfAction parent)
        {
            ownerAction = parent;
            // Existing follow-up actions are read from the owner's Next entry.
            if (parent != null && parent.method_0() != null && parent.method_0().imethod_47("Next"))
                actionsarray = parent.method_0().imethod_43("Next");
            
        }
        /// <summary>
        /// Adds action to the list of actions.
        /// </summary>
        /// <param name="action">Action to add</param>
        public void Add(PdfAction action)
        {
            
            // The first action becomes a single indirect Next entry, not an array.
            if (actionsarray == null && ownerAction != null && ownerAction.method_0() != null)
            {
                if (action.method_0() == null)
                    action.method_1(action.method_0());
                actionsarray = DorroNix.PdfObjectFactory.smethod_14(ownerAction.method_0(), ownerAction.method_0().imethod_28().imethod_10(),0, action.method_0());
                ownerAction.method_0().imethod_46("Next", actionsarray);
            }
            else if (actionsarray != null)
            {
                PdfModel.IPdfContext wr = (actionsarray as PdfModel.IPdfContext);
                // When the second action arrives, a single Next dictionary is wrapped into an
                // array so both can be held.
                if (actionsarray.imethod_18() != null)
                {
                    PdfModel.IPdfArray prev = new PdfModel.PdfArray(wr);
                    prev.imethod_40(actionsarray);
                    actionsarray = DorroNix.PdfObjectFactory.smethod_14(wr, wr.imethod_28().imethod_10(), 0, prev);
                    ownerAction.method_0().imethod_46("Next", actionsarray);
                }
                if (actionsarray.imethod_19() != null)
                    actionsarray.imethod_19().imethod_40(DorroNix.PdfObjectFactory.smethod_14(wr, wr.imethod_28().imethod_10(), 0, action.method_0()));
            }
            else
            {
                // When the collection has no owner dictionary, actions are kept only in memory and
                // are not written to the document.
                if (actions == null)
                    actions = new ArrayList();
                actions.Add(action);
            }
            
        }
        /// <summary>
        /// Reserved; currently has no effect.
        /// </summary>
        /// <param name="index">Action index, starts from one.</param>
        public void Delete(int index)
        {
            
        }
        /// <summary>
        /// Reserved; currently has no effect.
        /// </summary>
        public void Delete()
        {
        }
        private PdfAction GetActionAt(int index)
        {
            PdfAction a;
            // Indexes are one-based; 0 or values above Count throw.
            if ((index > 0) && (index <= Count))
            {
                Document.smethod_4(index);
                if (actions != null)
                    a = actions[index - 1] as PdfAction;
                else if (actionsarray.imethod_19() != null)
                    a = PdfAction.smethod_0(actionsarray.imethod_19()[index - 1].imethod_18());
                else
                    a = PdfAction.smethod_0(actionsarray.imethod_18());
            }
            else
            {
                throw new IndexOutOfRangeException("Invalid index: index should be in the range [1..n] where n equals to the actions count.");
            }
            return a;
        }
        
        /// <summary>
        /// Copies the actions to the array, starting at the given index.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            // Only object[] and PdfAction[] are accepted as targets.
            if (array.GetType() != typeof(object[]) && array.GetType() != typeof(PdfAction[]))
                throw new ArgumentException("Array can be only Object[] or PdfAction[].");
            foreach (PdfAction action in this)
                array.SetValue(action, index++);
        }
        
        /// <summary>
        /// Gets enumerator for enumerating the action collection.
        /// </summary>
        /// <returns>Action collection enumerator</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumeration walks the stored Next entry, or the in-memory list when there is no owner dictionary.
            return new ActionEnumerator(actionsarray, actions);
        }
        
        private class ActionEnumerator : IEnumerator
        {
            private readonly PdfModel.IPdfValue value;
            private readonly IList list;
            private int position = -1;
            public ActionEnumerator(PdfModel.IPdfValue actionsValue, IList actionsList)
            {
                value = actionsValue;
                list = actionsList;
            }
            
            public bool MoveNext()
            {
                if (Document.smethod_3(position + 2))
                    return false;
                if (list != null)
                    return ++position < list.Count;
                if (value == null)
                    return false;
                // A single dictionary gives one item; an array gives its length.
                return ++position < (value.imethod_8() ? value.imethod_19().imethod_39() : 1);
            }
            public void Reset()
            {
                position = -1;
            }
            public object Current
            {
                get
                {
                    Document.smethod_4(position + 1);
                    if (list != null)
                        return list[position];
                    return PdfAction.smethod_0(value.imethod_8() ? value.imethod_19()[position].imethod_18() : value.imethod_18());
                }
            }
        }
        /// <summary>
        /// Indicates whether access to the collction is synchronized (thread-safe).
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }
        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot
        {
            get {return lockobj; }
        }
        /// <summary>
        /// Indexer for accessing desired to action.
        /// </summary>
        /// <param name="index">Action index within the collection.</param>
        /// <returns>Action desired</returns>
        public PdfAction this[int index]
        {
            get { return GetActionAt(index); }
        }
    }
}
