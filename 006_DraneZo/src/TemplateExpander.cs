/*
 * Expands templated text and document elements against a data context. Expand finds marked tokens
 * with ParseBrackets and replaces each with a value from the subclass: ResolveValue for one
 * segment, ResolveValues for a dotted path. ProcessElement reads a token from an element
 * attribute, asks GetItems for the items it names under the current value, and clones the element
 * once per item. While each clone is localized, the current value is set to that item, and it is
 * restored afterwards. The scope flags, changed through ApplyScope, decide whether some elements
 * with no items are removed whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The base class that is used to implement common functionality for template expansion.
/// </summary>
internal abstract class TemplateExpander
{
    protected readonly Document8 Host;
    /// <summary>
    /// Reassigned from the result of Configure in ApplyScope; ProcessElement reads it to decide how
    /// an element with no items is cleaned up.
    /// </summary>
    private StateFlags _scope;

    /// <summary>
    /// Data context for resolution: GetItems receives it as its context, and ProcessElement sets it
    /// to each item while that item's copy is localized.
    /// </summary>
    private object value;

    public abstract void ProcessName(string name);

    protected abstract string ResolveValue(string propertyName);

    protected abstract string ResolveValues(string[] properties);

    protected abstract IList<object> GetItems(object context, string text);

    protected abstract IList<object> GetItems(object context, string[] properties);

    /// <summary>
    /// The constructor of the TemplateExpander class.
    /// </summary>
    /// <param name="host">The document that holds the template.</param>
    protected TemplateExpander(Document8 host)
    {
        this.Host = host;
        // Starts from flags built on a default FeatureToggle, so GetScope has flags to return from
        // construction onward.
        this.SetScope(new StateFlags(new FeatureToggle()));
    }

    /// <summary>
    /// The method that is using to get the current state flags.
    /// </summary>
    /// <returns>The current state flags.</returns>
    public StateFlags GetScope()
    {
        return this._scope;
    }

    private void SetScope(StateFlags scope)
    {
        this._scope = scope;
    }

    /// <summary>
    /// The virtual method that is using to apply a feature toggle to the current state flags.
    /// </summary>
    /// <param name="toggle">The feature toggle to apply.</param>
    public virtual void ApplyScope(FeatureToggle toggle)
    {
        // The result of Configure becomes the new scope, so each toggle builds on whatever flags
        // Configure carries forward.
        this.SetScope(this.GetScope().Configure(toggle));
    }

    /// <summary>
    /// The virtual method is using to get the current value.
    /// </summary>
    /// <returns>The current value.</returns>
    public virtual object GetCurrentValue()
    {
        return this.value;
    }

    protected virtual void SetCurrentValue(object value)
    {
        this.value = value;
    }

    protected string ReplaceToken(string name, string value, string input)
    {
        // String.Replace swaps every occurrence of the token, so a token repeated in the input is
        // fully replaced by this one call.
        var v = this.ResolveValue(value);
        input = input.Replace(name, v);
        return input;
    }

    protected string ReplaceTokens(string name, string[] properties, string input)
    {
        var value = this.ResolveValues(properties);
        input = input.Replace(name, value);
        return input;
    }

    /// <summary>
    /// The method that using to process the target.
    /// </summary>
    /// <param name="target">The target to process.</param>
    /// <returns>The processed target.</returns>
    public string Expand(string target)
    {
        // Each token keeps its markers, and that marked form is what gets replaced in the text;
        // the markers are stripped only to get the path. For example, a token naming A.B splits
        // into two segments and goes to ResolveValues, while one naming A goes to ResolveValue.
        var bracketsValues = this.ParseBrackets(target);
        var targetOfProcess = target;
        foreach (var value in bracketsValues)
        {
            var oldValue = value;
            var valueToChange = value.Replace(StringDecoder2.GetString(1580450895), string.Empty).Replace(StringDecoder2.GetString(1580710157), string.Empty);
            var values = valueToChange.Split('.');
            if (values.Length == 1)
            {
                targetOfProcess = this.ReplaceToken(oldValue, valueToChange, targetOfProcess);
                continue;
            }

            targetOfProcess = this.ReplaceTokens(oldValue, values.ToArray(), targetOfProcess);
        }

        return targetOfProcess;
    }

    public void ProcessElement(DocumentLocalizer localizer, Element6 node, List<Element6> elementsToRemove)
    {
        // Only elements whose attribute starts with the token marker and also contains a second
        // required string are handled; any other element is left untouched, attribute included.
        var parameter = node.Attributes[StringDecoder2.GetString(1580451240)].Value;
        if (!parameter.StartsWith(StringDecoder2.GetString(1580450895)))
        {
            return;
        }

        if (!parameter.Contains(StringDecoder2.GetString(1580450886)))
        {
            return;
        }

        // After that string is removed, only the first token in the attribute is used, and its
        // dotted segments decide which GetItems overload runs.
        var value1 =
            parameter.Replace(StringDecoder2.GetString(1580450903), string.Empty);
        var bracketsParameters =
            this.ParseBrackets(
                value1)[0]
                .Replace(StringDecoder2.GetString(1580450895), string.Empty).Replace(StringDecoder2.GetString(1580710157), string.Empty);
        var innerValue = bracketsParameters.Split('.');
        // Per-tag hooks: prepareCopy adjusts each clone, beforeElementRewrite runs once copies
        // exist, and afterElementWrite runs when there are no items. By default, clones go
        // unchanged into the node's parent.
        var prepareCopy = new Action<Element6>(copy => { });
        Element6 family = node.ParentNode as Element6;
        var beforeElementRewrite = new Action(() => { });
        var afterElementWrite = new Action(() => { });
        var tagName = node.TagName;
        // First tag kind: clones go beside the node in its parent, and each clone loses the
        // attribute. With no items, the node itself is queued for removal.
        if (tagName == StringDecoder2.GetString(1580441842))
        {
            family = node.ParentNode as Element6;
            prepareCopy = copy =>
            {
                copy.RemoveAttribute(StringDecoder2.GetString(1580451240));
            };
            afterElementWrite = () =>
            {
                elementsToRemove.Add(node);
            };
        }
        else if (tagName == StringDecoder2.GetString(1580442574) || tagName == StringDecoder2.GetString(1580442423))
        {
            family = node;
            beforeElementRewrite = () => family.RemoveAttribute(StringDecoder2.GetString(1580451240));
            afterElementWrite = () => elementsToRemove.Add(node);
            var value = node.Children.FirstOrDefault(child => child.TagName == StringDecoder2.GetString(1580442428));
            if (value == null)
            {
                node.RemoveAttribute(StringDecoder2.GetString(1580451240));
                return;
            }

            node = value;
        }
        else if (tagName == StringDecoder2.GetString(1580449280))
        {
            var parent = node;
            var value2 = node.Children.First(child => child.TagName == StringDecoder2.GetString(1580451259));
            var value3 = value2.Children.FirstOrDefault(child => child.TagName == StringDecoder2.GetString(1580449318) && child.Children.Count(t => t.TagName == StringDecoder2.GetString(1580449300)) > 0 && child.Children.Count(t => t.TagName == StringDecoder2.GetString(1580449327)) == 0);
            if (value3 != null)
            {
                family = value2;
                beforeElementRewrite = () =>
                {
                    parent.RemoveAttribute(StringDecoder2.GetString(1580451240));
                };
                node = value3;
            }

            // On the empty path, this climbs from the template to the nearest element of this
            // kind, which is the node itself when no inner template was chosen. It removes that
            // whole element if the scope is locked, and otherwise blanks the A-children whose text
            // still holds a token marker.
            afterElementWrite = () =>
            {
                var extend = node;
                while (extend.TagName != StringDecoder2.GetString(1580449280))
                {
                    extend = extend.ParentElement;
                }

                if (this.GetScope().IsLocked())
                {
                    elementsToRemove.Add(extend);
                    return;
                }

                if (value3 != null)
                {
                    var enumerable = value3.Children.Where(t => t.TagName == StringDecoder2.GetString(1580449300));
                    foreach (var ft in enumerable)
                    {
                        if (ft.TextContent.Contains(StringDecoder2.GetString(1580450895)))
                        {
                            ft.InnerHTML = string.Empty;
                        }
                    }
                }
            };
        }
        else
        {
            // Any other tag: the attribute is removed and nothing is repeated.
            node.RemoveAttribute(StringDecoder2.GetString(1580451240));
            return;
        }


        // Both branches are the same except for the GetItems overload: the whole token for one
        // segment, the split path for several.
        if (innerValue.Count() == 1)
        {
            var data = this.GetItems(this.GetCurrentValue(), bracketsParameters);
            if (data != null && data.Count > 0)
            {
                // Each item becomes the current value while its deep copy is prepared, appended to
                // family and localized, so resolution inside the copy sees that item. The outer
                // value is then restored, and the original template node is removed from family.
                var oldValue = this.GetCurrentValue();
                foreach (var obj in data)
                {
                    this.SetCurrentValue(obj);
                    var figure =
                        (node.CloneNode(true) as Element6)!;
                    prepareCopy(figure);
                    family.AppendChild(figure);
                    localizer.LocalizeElement(figure, this.GetCurrentValue());
                }

                this.SetCurrentValue(oldValue);
                family.RemoveChild(node);
                
                // This hook runs after the copies are in place; afterElementWrite is skipped on
                // this path.
                beforeElementRewrite();
                return;
            }
            // With no items or a null list, the tag-specific cleanup runs, and removals are only
            // queued in elementsToRemove for the caller to carry out.
            afterElementWrite();
        }
        else
        {
            var data = this.GetItems(this.GetCurrentValue(), innerValue.ToArray());
            if (data != null && data.Count > 0)
            {
                var oldValue = this.GetCurrentValue();
                foreach (var obj in data)
                {
                    this.SetCurrentValue(obj);
                    var figure =
                        (node.CloneNode(true) as Element6)!;
                    prepareCopy(figure);
                    family.AppendChild(figure);
                    localizer.LocalizeElement(figure, this.GetCurrentValue());
                }

                this.SetCurrentValue(oldValue);
                family.RemoveChild(node);

                beforeElementRewrite();
                return;
            }
            afterElementWrite();
        }
    }

    /// <summary>
    /// Searches for the first marker string, then for the second marker from that point, and takes
    /// endIndex - closeIndex + 2 characters starting at the first marker. For example, a first
    /// marker at 3 and a second at 10 give the 9 characters at 3 to 11. A first marker with no
    /// second throws FormatException with the input appended, and text with no first marker yields
    /// an empty list.
    /// </summary>
    private IList<string> ParseBrackets(string value)
    {
        var pointer = 0;
        var list = new List<string>();
        while (true)
        {
            var closeIndex = value.IndexOf(StringDecoder2.GetString(1580450895), pointer);
            if (closeIndex < 0)
            {
                break;
            }

            var endIndex = value.IndexOf(StringDecoder2.GetString(1580710157), closeIndex);
            if (endIndex < 0)
            {
                throw new FormatException(StringDecoder2.GetString(1580450919) + value);
            }

            var substring = value.Substring(closeIndex, endIndex - closeIndex + 2);
            list.Add(substring);
            // Scanning resumes one character after where the second marker starts, so tokens are
            // collected left to right.
            pointer = endIndex + 1;
        }

        return list;
    }

    /// <summary>
    /// List backed by a plain List&lt;T0&gt;. Each member passes straight through except
    /// enumeration, which goes through FilteredEnumerator with the document given at construction.
    /// </summary>
    protected sealed class FilteredList<T0> : IList<T0>
    {
        private readonly DomDocument _document;
        private List<T0> _items = new List<T0>();

        public FilteredList(DomDocument document)
        {
            _document = document;
        }

        public IEnumerator<T0> GetEnumerator()
        {
            return new FilteredEnumerator(this._items, this._document);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Add(T0 item)
        {
            this._items.Add(item);
        }

        public void Clear()
        {
            this._items.Clear();
        }

        public bool Contains(T0 item)
        {
            return this._items.Contains(item);
        }

        public void CopyTo(T0[] array, int arrayIndex)
        {
            this._items.CopyTo(array, arrayIndex);
        }

        public bool Remove(T0 item)
        {
            return this._items.Remove(item);
        }

        public int Count
        {
            get
            {
                return this._items.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public int IndexOf(T0 item)
        {
            return this._items.IndexOf(item);
        }

        public void Insert(int index, T0 item)
        {
            this._items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this._items.RemoveAt(index);
        }

        public T0 this[int index]
        {
            get
            {
                return this._items[index];
            }
            set
            {
                this._items[index] = value;
            }
        }

        internal sealed class FilteredEnumerator : IEnumerator<T0>
        {
            private IEnumerator<T0> _inner;
            private int _remaining;

            public FilteredEnumerator(IEnumerable<T0> content, DomDocument document)
            {
                // The pair starts as (true, 0) and is passed into the using scope that wraps
                // creation of the inner enumerator. If its first value is false afterwards, its
                // second value caps how many items MoveNext yields; otherwise the cap is -1, which
                // counts down away from 0 and so leaves enumeration uncapped.
                var state = new Pair2<bool, int>(true, 0);
                using (Locks.avc.apks(null, document, state))
                {
                    this._inner = content.GetEnumerator();
                }

                if (!state.GetFirst())
                {
                    this._remaining = state.GetSecond();
                }
                else
                {
                    this._remaining = -1;
                }
            }

            public void Dispose()
            {
                this._inner.Dispose();
            }

            public bool MoveNext()
            {
                // A cap of 0 ends enumeration at once. Otherwise each call spends one from the
                // cap, including the call that reaches the end of the list.
                if (this._remaining == 0)
                {
                    return false;
                }

                this._remaining--;
                return this._inner.MoveNext();
            }

            public void Reset()
            {
                this._inner.Reset();
            }

            public T0 Current
            {
                get
                {
                    return this._inner.Current;
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }
        }
    }
}
