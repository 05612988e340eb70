/*
 * Keeps an ordered list of graphic elements that must all share one XFormPlacement parent, and
 * notifies registered handlers when the list changes. The first Add binds the collection to that
 * element's Parent, even when it is null. Later adds with a different parent reference are
 * rejected until Clear, or removal of the last element, releases the binding. Handlers are
 * attached through a lock-free compare-and-swap loop, and enumeration wraps the underlying list's
 * own enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DraneZo.Vector
{
    public sealed class GraphicElementCollection : ICollection<GraphicElement>
    {
        private List<GraphicElement> _elements = new List<GraphicElement>();

        private EventHandler _modified;

        private XFormPlacement _parent;

        private bool _initialized;

        public GraphicElementCollection()
        {
        }

        /// <summary>
        /// Uses the given list itself as storage rather than a copy. The parent binding is still
        /// unset, so the first Add binds to the new item's Parent whatever the list already holds.
        /// </summary>
        internal GraphicElementCollection(List<GraphicElement> init)
        {
            _elements = init;
        }

        /// <summary>
        /// Retries until no other thread has swapped _modified between the read and the exchange,
        /// so a concurrent add or remove of a handler is not lost.
        /// </summary>
        internal void AddChangedHandler(EventHandler action)
        {
            EventHandler eventToCall = _modified;
            EventHandler expected;
            do
            {
                expected = eventToCall;
                EventHandler newEvent = (EventHandler)System.Delegate.Combine(expected, action);
                eventToCall = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _modified, newEvent, expected);
            } while (eventToCall != expected);
        }

        internal void RemoveChangedHandler(EventHandler action)
        {
            EventHandler eventToCall = _modified;
            EventHandler expected;
            do
            {
                expected = eventToCall;
                EventHandler newEvent = (EventHandler)System.Delegate.Remove(expected, action);
                eventToCall = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _modified, newEvent, expected);
            } while (eventToCall != expected);
        }

        internal XFormPlacement GetOwnerPlacement()
        {
            return _parent;
        }

        public IEnumerator<GraphicElement> GetEnumerator()
        {
            return new GraphicElementEnumerator(this._elements);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new GraphicElementEnumerator(this._elements);
        }

        public void Add(GraphicElement item)
        {
            if (!_initialized)
            {
                _parent = item.Parent;
                _initialized = true;
            }
            else
            {
                // Compares by reference, so two distinct placement objects are never treated as
                // the same parent.
                if (!ReferenceEquals(_parent, item.Parent))
                {
                    throw new InvalidOperationException("This element can't be added in this collection, because its location is in another XForm structure.");
                }
            }
            _elements.Add(item);
            InvokeModified();
        }

        public void Clear()
        {
            _elements.Clear();
            // Resetting the flag lets the next Add bind to a different parent.
            _initialized = false;
            InvokeModified();
        }

        public bool Contains(GraphicElement item)
        {
            return _elements.Contains(item);
        }

        public void CopyTo(GraphicElement[] array, int arrayIndex)
        {
            foreach (GraphicElement element in this)
            {
                array.SetValue(element, arrayIndex);
                arrayIndex++;
            }
            // Handlers are raised even though copying leaves the collection unchanged.
            InvokeModified();
        }

        public bool Remove(GraphicElement item)
        {
            var removed = _elements.Remove(item);
            // Recomputed on every call, so removing the last element releases the parent binding,
            // while removing an absent item leaves the binding set as long as elements remain.
            _initialized = _elements.Count != 0;
            if (removed)
            {
                InvokeModified();
            }
            return removed;
        }

        public int Count
        {
            get
            {
                return _elements.Count;
            }
        }

        /// <summary>
        /// Returns the live list, so changes made through it skip the parent check and the modified
        /// handlers.
        /// </summary>
        internal List<GraphicElement> GetElements()
        {
            return _elements;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} GraphicElements", _elements.Count);
        }

        /// <summary>
        /// Indexing is one-based: with three elements, index 1 returns _elements[0] and index 3
        /// returns _elements[2], while 0, negative values or 4 throw ArgumentException.
        /// </summary>
        public GraphicElement this[int index]
        {
            get
            {
                if (index <= 0 || index > _elements.Count)
                    throw new ArgumentException("Index was out of range.");
                return _elements[index - 1];
            }
        }

        bool ICollection<GraphicElement>.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        private void InvokeModified()
        {
            if (_modified != null)
            {
                _modified(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Delegates MoveNext, Current and Reset to the wrapped list enumerator.
        /// </summary>
        private sealed class GraphicElementEnumerator : IEnumerator<GraphicElement>
        {
            public GraphicElementEnumerator(List<GraphicElement> list)
            {
                _innerEnumerator = list.GetEnumerator();
            }

            public bool MoveNext()
            {
                _currentPosition++;
                return _innerEnumerator.MoveNext();
            }

            public void Reset()
            {
                _innerEnumerator.Reset();
                _currentPosition = 0;
            }

            public GraphicElement Current
            {
                get
                {
                    return _innerEnumerator.Current;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return _innerEnumerator.Current;
                }
            }

            private readonly IEnumerator<GraphicElement> _innerEnumerator;

            private int _currentPosition;

            public void Dispose()
            {
            }
        }
    }
}
