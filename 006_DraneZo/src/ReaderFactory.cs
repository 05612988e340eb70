/*
 * Fills an existing EntryCollection2 with an object tree driven by SAX-style start and end element
 * callbacks. CreateReader wraps the collection in ObjectTreeBuilder, which keeps a stack of the
 * objects for open elements. Each recognised start element creates a child, attaches it to the
 * object on top of the stack and pushes it; each end element pops one entry. Four element names
 * are accepted, and they nest in a fixed order: the root, then NamedItem2 entries, then odr
 * definitions, then objects produced by odr.dszw from a type name and a data attribute.
 */
using System;

internal sealed class ReaderFactory
{
    public static IWriter CreateReader(EntryCollection2 handler)
    {
        var list = handler;

        ObjectTreeBuilder result = new ObjectTreeBuilder(list);
        return result;
    }

    private sealed class ObjectTreeBuilder : ObjectReaderBase
    {

        private EntryCollection2 root;
        /// <summary>
        /// Objects for the currently open elements; the top entry is the parent of the next start
        /// element.
        /// </summary>
        private System.Collections.Generic.Stack<object> stack = new System.Collections.Generic.Stack<object>();

        public ObjectTreeBuilder(EntryCollection2 root)
        {
            this.root = root;
        }

        public override void __nc299efa043e88b8c678bece0(string uri, string localName, string name, IStringTable2 attributes)
        {
            try
            {
                // A root element is accepted only when nothing is open; otherwise it is rejected
                // because the stack is not empty.
                if (StringTable5.Lookup(-843583480).Equals(localName))
                {
                    if (this.stack.Count > 0)
                    {
                        throw new msp(StringTable5.Lookup(-843583450));
                    }

                    this.stack.Push(this.root);
                }
                else
                {
                    if (StringTable5.Lookup(-843583285).Equals(localName))
                    {
                        NamedItem2 shader_description = new NamedItem2(attributes.GetLabel(StringTable5.Lookup(-844749392)));
                        // The parent must be the collection on top of the stack. Any other parent
                        // fails the cast, and the outer catch turns that into msp.
                        var owner = (EntryCollection2)this.stack.Peek();

                        owner.Add(shader_description);
                        this.stack.Push(shader_description);
                    }
                    else if (StringTable5.Lookup(-845004490).Equals(localName))
                    {
                        dax fill_mode = dax.azyr(attributes.GetLabel(StringTable5.Lookup(-844427155)));
                        string filter_name = attributes.GetLabel(StringTable5.Lookup(-845110744));
                        var object_def = new odr(attributes.GetLabel(StringTable5.Lookup(-844749392)), fill_mode);

                        // A missing or empty filter name leaves the definition without a filter.
                        if (filter_name != null)
                        {
                            if (filter_name.Length > 0)
                            {
                                object_def.dtac(filter_name);
                            }
                        }

                        // An odr definition must sit directly inside a NamedItem2 element, or the
                        // cast fails.
                        var owner = (NamedItem2)this.stack.Peek();
                        owner.gicd(object_def);

                        this.stack.Push(object_def);
                    }
                    else if (StringTable5.Lookup(-843583368).Equals(localName))
                    {
                        var class_name = attributes.GetLabel(StringTable5.Lookup(-844747364));
                        System.Type type;
                        try
                        {
                            // Type.GetType(string) returns null rather than throwing for a type it
                            // cannot find, so this catch covers only other failures, such as a
                            // null or malformed name. A null type is passed on to dszw.
                            type = Type.GetType(class_name);
                        }
                        catch
                        {
                            throw new msp(StringTable5.Lookup(-843583268) + class_name);
                        }

                        var data = attributes.GetLabel(StringTable5.Lookup(-844749392));
                        var owner = (odr)this.stack.Peek();
                        // Whatever dszw returns is pushed, so the matching end element has an
                        // entry to pop.
                        this.stack.Push(owner.dszw(type, data));
                    }
                    else
                    {
                        throw new msp(StringTable5.Lookup(-843583237) + name);
                    }
                }
            }
            catch (System.Exception)
            {
                // Every failure above, msp included, is replaced by a new msp built from the
                // element's qualified name. The inner exception is not kept.
                throw new msp(StringTable5.Lookup(-843583341) + name);
            }
        }

        public override void EndElement(string uri, string localName, string name)
        {
            // Pops exactly one entry, matching the single push made by each accepted start
            // element.
            this.stack.Pop();
        }
    }
}
