/*
 * Registers members of a wfz instance with a BindingRegistry<wfz>.Registrar, each under a key
 * string fetched from StringTable.xmu. Most entries go through dvhc as a pair of handlers. Both
 * handlers get the active document's DocumentImplementation when they run, call its cjyg with the
 * window and the incoming value, and pass the result to efzw (first handler) or efzx (second
 * handler) under a second fixed key. Property entries go through dvhb with a getter, plus a setter
 * for the one ReadWrite entry: object-valued getters turn a DomNode into the returned value with
 * NodeFactory.eizw(...).eizu() and yield null when there is none, while scalar values pass through
 * dvgx. Function entries go through dvha: they unpack positional arguments with aabo, convert
 * numeric ones with Convert.ChangeType and call into the wfz instance.
 */
using System;

    /// <summary>
    /// Being sealed and internal, this class can only be used inside its assembly and cannot be
    /// derived from. Changing what it exposes therefore means editing aapz here rather than
    /// overriding it in a subclass. It declares no fields, so ashb() and dvgx, which it calls
    /// unqualified, come from the base type.
    /// </summary>
    internal sealed class WindowBinding : BindingBase<wfz>
    {
        /// <summary>
        /// The BindingContext arrives under the parameter name documentation and is handed
        /// unchanged to the BindingBase&lt;wfz&gt; constructor; nothing else is stored here.
        /// </summary>
        public WindowBinding(BindingContext documentation) : base(documentation) { }
        /// <summary>
        /// Returns the string StringTable.xmu gives for a fixed integer key. The lookup runs on
        /// every call, because the result is not kept in a field.
        /// </summary>
        public override string aapx()
        {
            return StringTable.xmu(1666231314);
        }
        /// <summary>
        /// Same shape as aapx but with a different key, so the two overrides return separate table
        /// entries; neither takes input, so their results depend only on StringTable.
        /// </summary>
        public override string aapy()
        {
            return StringTable.xmu(1666250015);
        }
        /// <summary>
        /// Adds every entry this binding exposes to the registrar passed in as initialize: first
        /// the paired dvhc handlers, then the dvhb property accessors, then the dvha functions. The
        /// registrar is used only inside this method and is not stored, so this class cannot add
        /// entries later.
        /// </summary>
        protected override void aapz(BindingRegistry<wfz>.Registrar initialize)
        {
            // Registers one entry under the first key with two handlers that take the window and
            // an incoming value and return nothing. The first handler feeds efzw and the second
            // feeds efzx, and both use the same second key, so the second addresses exactly what
            // the first was given. Every dvhc block below has this shape and differs only in its
            // two keys.
            initialize.dvhc(StringTable.xmu(1666248322), (win, val) => {
                // ashb().ActiveDocument is read when the handler runs, not at registration, so the
                // handler follows whichever document is active at that moment. If Implementation
                // is of another type, the cast throws InvalidCastException. If it is null, doc is
                // null and the cjyg call throws NullReferenceException.
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                // The value does not go straight to efzw: cjyg is called with the window and the
                // value first, and only its result reaches efzw.
                win.efzw(StringTable.xmu(1666247992), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                // Must use the same key as the efzw call above; if only one of the pair is
                // changed, efzx no longer addresses what efzw was given.
                win.efzx(StringTable.xmu(1666247992), doc.cjyg(win, val));
            });
            // Only the registration key and the efzw/efzx key differ from the block above. A new
            // entry of this kind is added by copying a block and changing its keys, keeping the
            // efzw and efzx keys equal.
            initialize.dvhc(StringTable.xmu(1666248340), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666246852), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666246852), doc.cjyg(win, val));
            });
            // None of these handlers catches exceptions, so a failure in the cast, in cjyg or in
            // efzw/efzx reaches whoever invoked the handler.
            initialize.dvhc(StringTable.xmu(1666248359), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245324), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245324), doc.cjyg(win, val));
            });
            // val reaches cjyg without any check in this class; any validation of it happens in
            // cjyg or further on.
            initialize.dvhc(StringTable.xmu(1666248360), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245343), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245343), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248376), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245345), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245345), doc.cjyg(win, val));
            });
            // A block's second key is a separate literal, not computed from its first key, so each
            // pair has to be read and edited as a unit when entries are renamed or moved.
            initialize.dvhc(StringTable.xmu(1666248273), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245372), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245372), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248290), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245263), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245263), doc.cjyg(win, val));
            });
            // The lambdas capture no locals, only this (through ashb()), so they keep working for
            // as long as the binding instance exists.
            initialize.dvhc(StringTable.xmu(1666248308), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245267), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245267), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248194), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245283), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245283), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248209), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245300), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245300), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248234), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245199), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245199), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248250), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245201), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245201), doc.cjyg(win, val));
            });
            // The key values do not rise steadily from block to block. Nothing in this method
            // relies on their order, so reordering blocks here does not change what any handler
            // does.
            initialize.dvhc(StringTable.xmu(1666248652), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666250065), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666250065), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248670), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666246857), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666246857), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248672), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666670585), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666670585), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248690), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245221), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245221), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248578), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245239), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245239), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248594), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245241), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245241), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248609), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245130), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245130), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248627), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666576805), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666576805), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248518), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245150), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245150), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248531), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245165), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245165), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248556), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245176), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245176), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248570), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245576), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245576), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248456), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245592), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245592), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248485), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245623), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245623), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248498), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245510), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245510), doc.cjyg(win, val));
            });
            // No handler calls ashb() during registration, only when it runs. These registrations
            // can therefore be made before any document exists; only invoking a handler needs one.
            initialize.dvhc(StringTable.xmu(1666247872), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245526), doc.cjyg(win, val));

            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245526), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247903), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245543), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245543), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247917), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245559), doc.cjyg(win, val));

            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245559), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247933), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245561), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245561), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247818), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666533770), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666533770), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247836), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245448), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245448), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247855), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245469), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245469), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247871), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245487), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245487), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247758), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245488), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245488), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247771), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245391), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245391), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247789), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245395), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245395), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247806), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666560508), doc.cjyg(win, val));

            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666560508), doc.cjyg(win, val));
            });
            // Because each block repeats the lookup code, a change to how the document is
            // obtained, such as a different cast target, has to be made in both handlers of every
            // block.
            initialize.dvhc(StringTable.xmu(1666247695), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245414), doc.cjyg(win, val));

            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245414), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247696), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245417), doc.cjyg(win, val));

            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245417), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247712), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666245435), doc.cjyg(win, val));

            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666245435), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666247729), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666572863), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666572863), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248132), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666244814), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666244814), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248148), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666244816), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666244816), doc.cjyg(win, val));
            });
            // The registration key string is fetched once, when dvhc is called. The efzw/efzx key
            // string is fetched again from StringTable.xmu on every handler call.
            initialize.dvhc(StringTable.xmu(1666248165), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666244835), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666244835), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248181), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666244853), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666244853), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248066), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666244740), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666244740), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248083), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666244759), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666244759), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666248110), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666244772), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666244772), doc.cjyg(win, val));
            });
            // All handlers cast the document the same way. If the object behind Implementation
            // stops being a DocumentImplementation, every dvhc handler in this method fails at the
            // cast, not just one entry.
            initialize.dvhc(StringTable.xmu(1666231333), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228915), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228915), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231346), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228802), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228802), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231758), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228816), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228816), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231769), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228845), doc.cjyg(win, val));

            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228845), doc.cjyg(win, val));
            });
            // The handlers act on the win argument they receive and never on a stored window, so
            // they hold no reference to any particular wfz instance.
            initialize.dvhc(StringTable.xmu(1666231798), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666250151), doc.cjyg(win, val));

            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666250151), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231686), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228860), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228860), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231702), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228750), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228750), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231719), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228753), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228753), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231734), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228770), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228770), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231621), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666228787), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666228787), doc.cjyg(win, val));
            });
            initialize.dvhc(StringTable.xmu(1666231636), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666229188), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666229188), doc.cjyg(win, val));
            });
            // Last of the paired entries; after it the method registers dvhb properties.
            initialize.dvhc(StringTable.xmu(1666231652), (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzw(StringTable.xmu(1666229206), doc.cjyg(win, val));
            }, (win, val) => {
                var doc = (DocumentImplementation)ashb().ActiveDocument.Implementation;
                win.efzx(StringTable.xmu(1666229206), doc.cjyg(win, val));
            });
            // Registers a read-only property whose getter takes only the window. The fourth
            // argument is null because none of the ReadOnly entries here has a setter. The value
            // comes from calling win.acgg().
            initialize.dvhb(StringTable.xmu(1666231669), ValueKind.ReadOnly, (win) => {
                // The as operator turns both a null result and a result that is not a DomNode into
                // null, so both cases take the early return instead of throwing.
                var node = win.acgg() as DomNode;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // Same getter shape as above but reads win.Self; a Self that is not a DomNode yields
            // null rather than an error.
            initialize.dvhb(StringTable.xmu(1666231672), ValueKind.ReadOnly, (win) => {
                var node = win.Self as DomNode;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // win.ftbm is used without an as cast, so only the null check guards it; any non-null
            // value goes straight to NodeFactory.eizw.
            initialize.dvhb(StringTable.xmu(1666493665), ValueKind.ReadOnly, (win) => {
                var node = win.ftbm;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // The only ReadWrite entry in this binding. The getter returns win.Name through dvgx,
            // and the setter converts the incoming value before assigning it.
            initialize.dvhb(StringTable.xmu(1666506935), ValueKind.ReadWrite, (win) => {
                return dvgx(win.Name)
;            }, (win, val) => {
                // val.aabt() goes through Convert.ChangeType to string. A string comes back
                // unchanged, an int 42 becomes "42", and null stays null because string is a
                // reference type. A value that is neither a string nor IConvertible makes
                // ChangeType throw InvalidCastException before the assignment, so Name keeps its
                // old value.
                win.Name = (string)Convert.ChangeType(val.aabt(), typeof(string));
            });
            // Location is also read without an as cast; null gives null, and any other value is
            // wrapped through NodeFactory like the other nodes.
            initialize.dvhb(StringTable.xmu(1666231565), ValueKind.ReadOnly, (win) => {
                var node = win.Location;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // Top is read through as DomNode, so a Top of another type is reported as null, the
            // same as having none.
            initialize.dvhb(StringTable.xmu(1666505070), ValueKind.ReadOnly, (win) => {
                var node = win.Top as DomNode;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // Opener follows the same rule: null, or anything that is not a DomNode, yields null.
            initialize.dvhb(StringTable.xmu(1666231582), ValueKind.ReadOnly, (win) => {
                var node = win.Opener as DomNode;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // Parent uses the same DomNode check and wrapping as Top and Opener.
            initialize.dvhb(StringTable.xmu(1666566339), ValueKind.ReadOnly, (win) => {
                var node = win.Parent as DomNode;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // FrameElement is passed on without an as cast, so only null is filtered out before
            // wrapping.
            initialize.dvhb(StringTable.xmu(1666231585), ValueKind.ReadOnly, (win) => {
                var node = win.FrameElement;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // The value comes from the method ctra() instead of a property and is computed afresh
            // on every read of this entry; a result that is not a DomNode returns null.
            initialize.dvhb(StringTable.xmu(1666248837), ValueKind.ReadOnly, (win) => {
                var node = win.ctra() as DomNode;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            }, null);
            // Registers a function whose handler gets the window and the argument list by
            // position. This one returns nothing, and args[0] must exist because no argument count
            // is checked here.
            initialize.dvha(StringTable.xmu(1666231614), (win, args) => {
                // The first argument is cast straight to string, without the Convert.ChangeType
                // step used for the numeric arguments below.
                var funcname = (string)args[0].aabo();

                // acgi is called only for its effect; the caller receives no value from this
                // entry.
                win.acgi(funcname);
            });
            // Takes the same single string argument as the entry above, but returns acgj's result
            // through dvgx instead of dropping it.
            initialize.dvha(StringTable.xmu(1666228930), (win, args) => {
                var funcname = (string)args[0].aabo();

                var result = win.acgj(funcname)
;
                return dvgx(result)
;
            });
            // Two string arguments are read from positions 0 and 1 in that order; swapping them
            // changes which acgk parameter each one reaches.
            initialize.dvha(StringTable.xmu(1666575155), (win, args) => {
                var invisible = (string)args[0].aabo();
                var name = (string)args[1].aabo();

                var result = win.acgk(invisible, name);
                return dvgx(result)
;
            });
            // The first argument, flags, is passed on as the raw object from aabo with no cast;
            // the second, held in str, is converted to int.
            initialize.dvha(StringTable.xmu(1666228948), (win, args) => {
                var flags = args[0].aabo();
                // Convert.ChangeType to int: 250.0 gives 250 and the string "250" gives 250 under
                // the current culture. Halves round to even, so 2.5 gives 2 and 3.5 gives 4. "abc"
                // throws FormatException, 3e9 throws OverflowException, and null throws
                // InvalidCastException because int is a value type.
                var str = (int)Convert.ChangeType(args[1].aabo(), typeof(int));

                var result = win.aahn(flags, str);
                return dvgx(result)
;
            });
            // The single argument goes through the same int conversion rules; aaho is called for
            // its effect, and nothing is returned.
            initialize.dvha(StringTable.xmu(1666228963), (win, args) => {
                var milliseconds = (int)Convert.ChangeType(args[0].aabo(), typeof(int));

                win.aaho(milliseconds);
            });
            // Handles its arguments the same way as the aahn entry but calls aahp; both entries
            // return their result through dvgx.
            initialize.dvha(StringTable.xmu(1666228976), (win, args) => {
                var flags = args[0].aabo();
                var str = (int)Convert.ChangeType(args[1].aabo(), typeof(int));

                var result = win.aahp(flags, str);
                return dvgx(result)
;
            });
            // Same int conversion as the aaho entry; calls aahq and returns nothing.
            initialize.dvha(StringTable.xmu(1666228878), (win, args) => {
                var milliseconds = (int)Convert.ChangeType(args[0].aabo(), typeof(int));

                win.aahq(milliseconds);
            });
            // The first argument is cast to ObjectTypeRef and the second to string. dmkf's result
            // gets the same DomNode check and NodeFactory wrapping as the read-only properties, so
            // a missing result, or one that is not a DomNode, returns null.
            initialize.dvha(StringTable.xmu(1666228890), (win, args) => {
                var name = (ObjectTypeRef)args[0].aabo();
                var query = (string)args[1].aabo();

                var node = win.dmkf(name, query) as DomNode;
                if (node == null)
                    return null;
                else
                    return NodeFactory.eizw(node, ashb()).eizu();
            });
        }
    }
