/*
 * Exposes an HtmlDocument to a script binding layer by registering named events, properties and
 * one method on a property builder, with each registration routing script access to a member of
 * the document. Each event registration pairs an add handler with a remove handler. Both handlers
 * take the HostBridge from the engine's active document, turn the script value into a listener
 * with CreateListener, and attach or detach it under an event-type key read from StringTable.
 * Property getters either wrap a primitive with CreateValue or wrap an object with ValueConverter,
 * returning null when the object member is null. The private handlers are reached only through the
 * delegates that RegisterHandlers passes to the builder, and only the title and body properties
 * are given a setter.
 */
using System;

/// <summary>
/// The generic argument fixes the target type of every handler, so each delegate built below
/// receives the HtmlDocument being accessed as its first parameter. All visible names and keys come
/// from StringTable by integer key; no literal names appear in this class.
/// </summary>
internal sealed class DocumentEventBinder : BindingBase<HtmlDocument>
{
    /// <summary>
    /// The display name is a StringTable lookup. Changing the integer key changes which table entry
    /// is shown, not any code path.
    /// </summary>
    public override string GetDisplayName()
    {
        return StringTable.GetString(-74625236);
    }

    /// <summary>
    /// This uses the same lookup as GetDisplayName with a different key, so the name and the
    /// description come from separate table entries.
    /// </summary>
    public override string GetDescription()
    {
        return StringTable.GetString(-74624466);
    }

    /// <summary>
    /// Each AddEvent call takes a name key, an add delegate and a remove delegate. The name key
    /// given to AddEvent differs from the event-type key used inside the delegates, so the
    /// script-visible name and the listener key can be changed independently. Method groups and
    /// inline lambdas are interchangeable here because both match the (HtmlDocument, BindingValue)
    /// shape. Properties and the single method are registered after all events.
    /// </summary>
    protected override void RegisterHandlers(BindingContext<HtmlDocument>.PropertyBuilder builder)
    {
        // In every pair, the add and remove sides read the same event-type key, and removal relies
        // on that to address the type the add registered. For example, AddListener1 and
        // RemoveListener1 both use -74628327.
        builder.AddEvent(StringTable.GetString(-74625197), AddListener1, RemoveListener1);
        builder.AddEvent(StringTable.GetString(-74625203), AddListener2, RemoveListener2);
        builder.AddEvent(StringTable.GetString(-74625154), AddListener3, RemoveListener3);
        builder.AddEvent(StringTable.GetString(-74625175), AddListener4, RemoveListener4);
        builder.AddEvent(StringTable.GetString(-74625383), AddListener5, RemoveListener5);
        builder.AddEvent(StringTable.GetString(-74625408), AddListener6, RemoveListener6);
        builder.AddEvent(StringTable.GetString(-74625357), AddListener7, RemoveListener7);
        builder.AddEvent(StringTable.GetString(-74625363), AddListener8, RemoveListener8);
        builder.AddEvent(StringTable.GetString(-74625325), AddListener9, RemoveListener9);
        // This inline add is paired with the named RemoveListener10. Its key -74628243 is the one
        // RemoveListener10 reads, so editing the key here alone would make removal target a
        // different event type.
        builder.AddEvent(StringTable.GetString(-74625344), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74628243), host.CreateListener(document, value));
        }, RemoveListener10);
        builder.AddEvent(StringTable.GetString(-74625301), AddListener11, RemoveListener11);
        // The named AddListener12 is paired with an inline removal, and both use key -74628480.
        builder.AddEvent(StringTable.GetString(-74625509), AddListener12, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74628480), host.CreateListener(document, value));
        });
        builder.AddEvent(StringTable.GetString(-74625515), AddListener13, RemoveListener13);
        builder.AddEvent(StringTable.GetString(-74625529), AddListener14, RemoveListener14);
        // The inline removal uses key -74777000, the same key AddListener15 registers under.
        builder.AddEvent(StringTable.GetString(-74625487), AddListener15, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74777000), host.CreateListener(document, value));
        });
        // The add side is inline and the removal is the named RemoveListener16; both use
        // -74628420.
        builder.AddEvent(StringTable.GetString(-74625501), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74628420), host.CreateListener(document, value));
        }, RemoveListener16);
        builder.AddEvent(StringTable.GetString(-74625453), AddListener17, RemoveListener17);
        // The inline removal uses -74628392, matching AddListener18.
        builder.AddEvent(StringTable.GetString(-74625469), AddListener18, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74628392), host.CreateListener(document, value));
        });
        builder.AddEvent(StringTable.GetString(-74625424), AddListener19, RemoveListener19);
        builder.AddEvent(StringTable.GetString(-74625438), AddListener20, RemoveListener20);
        // The inline removal uses -74628409, matching AddListener21.
        builder.AddEvent(StringTable.GetString(-74628705), AddListener21, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74628409), host.CreateListener(document, value));
        });
        builder.AddEvent(StringTable.GetString(-74628734), AddListener22, RemoveListener22);
        // Both handlers for this event are inline. They repeat key -74628583 and the same host
        // lookup, so the two lambdas have to be edited together.
        builder.AddEvent(StringTable.GetString(-74628683), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74628583), host.CreateListener(document, value));
        }, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74628583), host.CreateListener(document, value));
        });
        // AddListener24 is paired with an inline removal keyed -74628599.
        builder.AddEvent(StringTable.GetString(-74628645), AddListener24, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74628599), host.CreateListener(document, value));
        });
        builder.AddEvent(StringTable.GetString(-74628663), AddListener25, RemoveListener25);
        builder.AddEvent(StringTable.GetString(-74628612), AddListener26, RemoveListener26);
        builder.AddEvent(StringTable.GetString(-74628637), AddListener27, RemoveListener27);
        builder.AddEvent(StringTable.GetString(-74628847), AddListener28, RemoveListener28);
        builder.AddEvent(StringTable.GetString(-74628858), AddListener29, RemoveListener29);
        builder.AddEvent(StringTable.GetString(-74628812), AddListener30, RemoveListener30);
        builder.AddEvent(StringTable.GetString(-74628828), AddListener31, RemoveListener31);
        // The inline removal keys -74912698 and -74627703 on this and the next registration match
        // AddListener32 and AddListener33.
        builder.AddEvent(StringTable.GetString(-74628789), AddListener32, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74912698), host.CreateListener(document, value));
        });
        builder.AddEvent(StringTable.GetString(-74628795), AddListener33, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74627703), host.CreateListener(document, value));
        });
        builder.AddEvent(StringTable.GetString(-74628746), AddListener34, RemoveListener34);
        builder.AddEvent(StringTable.GetString(-74628762), AddListener35, RemoveListener35);
        builder.AddEvent(StringTable.GetString(-74628969), AddListener36, RemoveListener36);
        // Three consecutive events use an inline add with a named removal. The keys -74627626,
        // -74627646 and -74967984 are repeated in RemoveListener37, RemoveListener38 and
        // RemoveListener39.
        builder.AddEvent(StringTable.GetString(-74628934), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74627626), host.CreateListener(document, value));
        }, RemoveListener37);
        builder.AddEvent(StringTable.GetString(-74628940), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74627646), host.CreateListener(document, value));
        }, RemoveListener38);
        builder.AddEvent(StringTable.GetString(-74628953), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74967984), host.CreateListener(document, value));
        }, RemoveListener39);
        builder.AddEvent(StringTable.GetString(-74628906), AddListener40, RemoveListener40);
        builder.AddEvent(StringTable.GetString(-74628927), AddListener41, RemoveListener41);
        builder.AddEvent(StringTable.GetString(-74628879), AddListener42, RemoveListener42);
        builder.AddEvent(StringTable.GetString(-74628896), AddListener43, RemoveListener43);
        builder.AddEvent(StringTable.GetString(-74629091), AddListener44, RemoveListener44);
        // The inline add uses -74627839, which RemoveListener45 also reads.
        builder.AddEvent(StringTable.GetString(-74629107), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74627839), host.CreateListener(document, value));
        }, RemoveListener45);
        builder.AddEvent(StringTable.GetString(-74629060), AddListener46, RemoveListener46);
        builder.AddEvent(StringTable.GetString(-74629076), AddListener47, RemoveListener47);
        // The inline removal uses -74627747, matching AddListener48.
        builder.AddEvent(StringTable.GetString(-74629037), AddListener48, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74627747), host.CreateListener(document, value));
        });
        // Both sides are inline here too, and each lambda reads key -74627762.
        builder.AddEvent(StringTable.GetString(-74629054), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74627762), host.CreateListener(document, value));
        }, (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.RemoveEventListener(StringTable.GetString(-74627762), host.CreateListener(document, value));
        });
        // This last event uses an inline add keyed -74627715, shared with RemoveListener50.
        builder.AddEvent(StringTable.GetString(-74629001), (HtmlDocument document, BindingValue value) =>
        {
            var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
            document.AddEventListener(StringTable.GetString(-74627715), host.CreateListener(document, value));
        }, RemoveListener50);
        // The title is read-write. GetTitle wraps the string with CreateValue, and SetTitle
        // converts whatever the script assigns into a string.
        builder.AddProperty(StringTable.GetString(-74895048), ValueKind.ReadWrite, GetTitle, SetTitle);
        // The referrer is read-only and its setter argument is null, so the builder receives no
        // write path. The lambda hands document.Referrer straight to CreateValue without the null
        // check the object getters use.
        builder.AddProperty(StringTable.GetString(-74629017), ValueKind.ReadOnly, (HtmlDocument document) =>
        {
            var referrer = CreateValue(document.Referrer);
            return referrer;
        }, null);
        // The domain follows the same primitive path as the referrer, through a named getter.
        builder.AddProperty(StringTable.GetString(-74628202), ValueKind.ReadOnly, GetDomain, null);
        // The body is the only object-valued property with a setter. Reads wrap the body through
        // ValueConverter, and writes cast the host object back to HtmlBody.
        builder.AddProperty(StringTable.GetString(-74893750), ValueKind.ReadWrite, GetBody, SetBody);
        // The six collection-style properties that follow are all read-only. Each getter returns
        // either null or a ValueConverter wrapper bound to the current engine.
        builder.AddProperty(StringTable.GetString(-74628221), ValueKind.ReadOnly, GetImages, null);
        builder.AddProperty(StringTable.GetString(-74628164), ValueKind.ReadOnly, GetApplets, null);
        builder.AddProperty(StringTable.GetString(-74628178), ValueKind.ReadOnly, GetLinks, null);
        builder.AddProperty(StringTable.GetString(-74628134), ValueKind.ReadOnly, GetForms, null);
        builder.AddProperty(StringTable.GetString(-74628138), ValueKind.ReadOnly, GetAnchors, null);
        builder.AddProperty(StringTable.GetString(-74628160), ValueKind.ReadOnly, GetStyleSheets, null);
        // This is the only method registration. InvokeFindNodes receives the raw argument array
        // and reads its first two positions itself.
        builder.AddMethod(StringTable.GetString(-74628106), InvokeFindNodes);
    }

    /// <summary>
    /// The title is given to CreateValue as is, so a null title is passed to CreateValue rather
    /// than being short-circuited to a null BindingValue here.
    /// </summary>
    private BindingValue GetTitle(HtmlDocument document)
    {
        var title = CreateValue(document.Title);
        return title;
    }

    private void SetTitle(HtmlDocument document, BindingValue value)
    {
        // ToPrimitive reduces the script value first, and Convert.ChangeType then turns that
        // primitive into a string through its IConvertible conversion under the current culture;
        // for example, a boolean true becomes "True". A null primitive sets the title to null,
        // because ChangeType returns null for a null input and a reference target type. A
        // primitive that is neither a string nor IConvertible throws InvalidCastException.
        document.Title = (string)Convert.ChangeType(value.ToPrimitive(), typeof(string));
    }

    /// <summary>
    /// This uses the same primitive wrapping as GetTitle. There is no null check, so whatever
    /// Domain holds reaches CreateValue.
    /// </summary>
    private BindingValue GetDomain(HtmlDocument document)
    {
        var domain = CreateValue(document.Domain);
        return domain;
    }

    /// <summary>
    /// This is the object path. A null Body yields a null BindingValue instead of a wrapper;
    /// otherwise ValueConverter wraps the body for the engine and the wrapper is turned into a
    /// BindingValue.
    /// </summary>
    private BindingValue GetBody(HtmlDocument document)
    {
        var body = document.Body;
        if (body == null)
        {
            return null;
        }

        // GetEngine is called on each access, so the wrapper is built for whatever engine it
        // returns at that moment rather than for one cached in this class.
        return ValueConverter.Wrap(body, GetEngine()).ToBindingValue();
    }

    private void SetBody(HtmlDocument document, BindingValue value)
    {
        // The host object is cast directly to HtmlBody. A value holding any other host type throws
        // InvalidCastException, while a null host object assigns null to Body.
        document.Body = (HtmlBody)value.ToHostObject();
    }

    /// <summary>
    /// GetImages, GetApplets, GetLinks, GetForms and GetAnchors share one pattern: read the member,
    /// return null when it is absent, otherwise wrap it for the engine. Changing how these
    /// collections are exposed means changing each copy.
    /// </summary>
    private BindingValue GetImages(HtmlDocument document)
    {
        var images = document.Images;
        if (images == null)
        {
            return null;
        }

        return ValueConverter.Wrap(images, GetEngine()).ToBindingValue();
    }

    /// <summary>
    /// This applies the same null-or-wrap steps as GetImages to the applets member.
    /// </summary>
    private BindingValue GetApplets(HtmlDocument document)
    {
        var applets = document.Applets;
        if (applets == null)
        {
            return null;
        }

        return ValueConverter.Wrap(applets, GetEngine()).ToBindingValue();
    }

    /// <summary>
    /// The links member follows the same null-or-wrap steps.
    /// </summary>
    private BindingValue GetLinks(HtmlDocument document)
    {
        var links = document.Links;
        if (links == null)
        {
            return null;
        }

        return ValueConverter.Wrap(links, GetEngine()).ToBindingValue();
    }

    /// <summary>
    /// The forms member follows the same null-or-wrap steps.
    /// </summary>
    private BindingValue GetForms(HtmlDocument document)
    {
        var forms = document.Forms;
        if (forms == null)
        {
            return null;
        }

        return ValueConverter.Wrap(forms, GetEngine()).ToBindingValue();
    }

    /// <summary>
    /// The anchors member follows the same null-or-wrap steps.
    /// </summary>
    private BindingValue GetAnchors(HtmlDocument document)
    {
        var anchors = document.Anchors;
        if (anchors == null)
        {
            return null;
        }

        return ValueConverter.Wrap(anchors, GetEngine()).ToBindingValue();
    }

    private BindingValue GetStyleSheets(HtmlDocument document)
    {
        // Unlike the other getters, this one casts the style-sheet value to object and tests it
        // with as DomNode2. A value of any other type is therefore reported as null, exactly like
        // a missing one, and only DomNode2 instances reach ValueConverter.
        var styleSheets = (object)document.StyleSheets as DomNode2;
        if (styleSheets == null)
        {
            return null;
        }

        return ValueConverter.Wrap(styleSheets, GetEngine()).ToBindingValue();
    }

    /// <summary>
    /// Every add handler has this shape: read the engine's active document, treat its
    /// Implementation as a HostBridge, build a listener from the document and the script value, and
    /// register it under a fixed event-type key. The host comes from the engine's active document,
    /// not from the document argument. The cast throws InvalidCastException if Implementation is
    /// any other type.
    /// </summary>
    private void AddListener1(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628327), host.CreateListener(document, value));
    }

    /// <summary>
    /// Removal builds a listener again through CreateListener from the same document and value
    /// instead of holding the one produced at add time. It passes the same key as AddListener1, so
    /// it addresses the same event type.
    /// </summary>
    private void RemoveListener1(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628327), host.CreateListener(document, value));
    }

    /// <summary>
    /// This follows the same add shape with key -74625763, which RemoveListener2 repeats.
    /// </summary>
    private void AddListener2(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74625763), host.CreateListener(document, value));
    }

    private void RemoveListener2(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74625763), host.CreateListener(document, value));
    }

    private void AddListener3(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628331), host.CreateListener(document, value));
    }

    private void RemoveListener3(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628331), host.CreateListener(document, value));
    }

    /// <summary>
    /// The named pairs from here through RemoveListener9 differ only in their key, and each add and
    /// remove of a pair share one key.
    /// </summary>
    private void AddListener4(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628346), host.CreateListener(document, value));
    }

    private void RemoveListener4(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628346), host.CreateListener(document, value));
    }

    private void AddListener5(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628304), host.CreateListener(document, value));
    }

    private void RemoveListener5(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628304), host.CreateListener(document, value));
    }

    private void AddListener6(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628315), host.CreateListener(document, value));
    }

    private void RemoveListener6(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628315), host.CreateListener(document, value));
    }

    private void AddListener7(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628266), host.CreateListener(document, value));
    }

    private void RemoveListener7(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628266), host.CreateListener(document, value));
    }

    private void AddListener8(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628286), host.CreateListener(document, value));
    }

    private void RemoveListener8(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628286), host.CreateListener(document, value));
    }

    private void AddListener9(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628238), host.CreateListener(document, value));
    }

    private void RemoveListener9(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628238), host.CreateListener(document, value));
    }

    /// <summary>
    /// There is no named add partner. Its add side is the inline lambda registered alongside it,
    /// which uses the same key -74628243.
    /// </summary>
    private void RemoveListener10(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628243), host.CreateListener(document, value));
    }

    /// <summary>
    /// This named pair is used as is by the registration following the inline-add event.
    /// </summary>
    private void AddListener11(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628458), host.CreateListener(document, value));
    }

    private void RemoveListener11(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628458), host.CreateListener(document, value));
    }

    /// <summary>
    /// There is no named remove partner. It is matched by an inline removal in RegisterHandlers
    /// that reads the same key -74628480.
    /// </summary>
    private void AddListener12(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628480), host.CreateListener(document, value));
    }

    /// <summary>
    /// This pair and the AddListener14 pair are used as method groups on both sides.
    /// </summary>
    private void AddListener13(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74626176), host.CreateListener(document, value));
    }

    private void RemoveListener13(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74626176), host.CreateListener(document, value));
    }

    private void AddListener14(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74625784), host.CreateListener(document, value));
    }

    private void RemoveListener14(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74625784), host.CreateListener(document, value));
    }

    /// <summary>
    /// This is the add side for an inline removal, and both use -74777000.
    /// </summary>
    private void AddListener15(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74777000), host.CreateListener(document, value));
    }

    /// <summary>
    /// This removal's add side is an inline lambda, and both use -74628420.
    /// </summary>
    private void RemoveListener16(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628420), host.CreateListener(document, value));
    }

    /// <summary>
    /// Both sides of this pair are named, keyed -74628434.
    /// </summary>
    private void AddListener17(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628434), host.CreateListener(document, value));
    }

    private void RemoveListener17(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628434), host.CreateListener(document, value));
    }

    /// <summary>
    /// This is the add side for an inline removal keyed -74628392.
    /// </summary>
    private void AddListener18(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628392), host.CreateListener(document, value));
    }

    private void AddListener19(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628405), host.CreateListener(document, value));
    }

    private void RemoveListener19(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628405), host.CreateListener(document, value));
    }

    /// <summary>
    /// This pair uses key -74950764 on both sides.
    /// </summary>
    private void AddListener20(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74950764), host.CreateListener(document, value));
    }

    private void RemoveListener20(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74950764), host.CreateListener(document, value));
    }

    /// <summary>
    /// This is the add side for an inline removal keyed -74628409.
    /// </summary>
    private void AddListener21(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628409), host.CreateListener(document, value));
    }

    /// <summary>
    /// Both sides of this pair are named, keyed -74628364.
    /// </summary>
    private void AddListener22(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628364), host.CreateListener(document, value));
    }

    private void RemoveListener22(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628364), host.CreateListener(document, value));
    }

    /// <summary>
    /// This is the add side for an inline removal keyed -74628599.
    /// </summary>
    private void AddListener24(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628599), host.CreateListener(document, value));
    }

    /// <summary>
    /// The named pairs from AddListener25 through RemoveListener31 are registered as method groups
    /// on both sides, each pair sharing one key.
    /// </summary>
    private void AddListener25(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628551), host.CreateListener(document, value));
    }

    private void RemoveListener25(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628551), host.CreateListener(document, value));
    }

    private void AddListener26(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628562), host.CreateListener(document, value));
    }

    private void RemoveListener26(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628562), host.CreateListener(document, value));
    }

    private void AddListener27(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628513), host.CreateListener(document, value));
    }

    private void RemoveListener27(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628513), host.CreateListener(document, value));
    }

    private void AddListener28(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628529), host.CreateListener(document, value));
    }

    private void RemoveListener28(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628529), host.CreateListener(document, value));
    }

    private void AddListener29(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628482), host.CreateListener(document, value));
    }

    private void RemoveListener29(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628482), host.CreateListener(document, value));
    }

    private void AddListener30(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74628498), host.CreateListener(document, value));
    }

    private void RemoveListener30(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74628498), host.CreateListener(document, value));
    }

    private void AddListener31(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627688), host.CreateListener(document, value));
    }

    private void RemoveListener31(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627688), host.CreateListener(document, value));
    }

    /// <summary>
    /// This is the add side for an inline removal keyed -74912698.
    /// </summary>
    private void AddListener32(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74912698), host.CreateListener(document, value));
    }

    /// <summary>
    /// This is the add side for an inline removal keyed -74627703.
    /// </summary>
    private void AddListener33(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627703), host.CreateListener(document, value));
    }

    /// <summary>
    /// The pairs for 34, 35 and 36 are named on both sides and are registered consecutively.
    /// </summary>
    private void AddListener34(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627708), host.CreateListener(document, value));
    }

    private void RemoveListener34(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627708), host.CreateListener(document, value));
    }

    private void AddListener35(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627658), host.CreateListener(document, value));
    }

    private void RemoveListener35(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627658), host.CreateListener(document, value));
    }

    private void AddListener36(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627679), host.CreateListener(document, value));
    }

    private void RemoveListener36(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627679), host.CreateListener(document, value));
    }

    /// <summary>
    /// This removal's add side is the inline lambda keyed -74627626.
    /// </summary>
    private void RemoveListener37(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627626), host.CreateListener(document, value));
    }

    /// <summary>
    /// This removal's add side is the inline lambda keyed -74627646.
    /// </summary>
    private void RemoveListener38(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627646), host.CreateListener(document, value));
    }

    /// <summary>
    /// This removal's add side is the inline lambda keyed -74967984.
    /// </summary>
    private void RemoveListener39(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74967984), host.CreateListener(document, value));
    }

    /// <summary>
    /// The pairs for 40 through 44 are named on both sides, each with its own key.
    /// </summary>
    private void AddListener40(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627585), host.CreateListener(document, value));
    }

    private void RemoveListener40(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627585), host.CreateListener(document, value));
    }

    private void AddListener41(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627608), host.CreateListener(document, value));
    }

    private void RemoveListener41(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627608), host.CreateListener(document, value));
    }

    private void AddListener42(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627814), host.CreateListener(document, value));
    }

    private void RemoveListener42(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627814), host.CreateListener(document, value));
    }

    private void AddListener43(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74956285), host.CreateListener(document, value));
    }

    private void RemoveListener43(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74956285), host.CreateListener(document, value));
    }

    private void AddListener44(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627817), host.CreateListener(document, value));
    }

    private void RemoveListener44(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627817), host.CreateListener(document, value));
    }

    /// <summary>
    /// This removal's add side is the inline lambda keyed -74627839.
    /// </summary>
    private void RemoveListener45(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627839), host.CreateListener(document, value));
    }

    /// <summary>
    /// The pairs for 46 and 47 are named on both sides.
    /// </summary>
    private void AddListener46(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627790), host.CreateListener(document, value));
    }

    private void RemoveListener46(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627790), host.CreateListener(document, value));
    }

    private void AddListener47(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627796), host.CreateListener(document, value));
    }

    private void RemoveListener47(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627796), host.CreateListener(document, value));
    }

    /// <summary>
    /// This is the add side for an inline removal keyed -74627747.
    /// </summary>
    private void AddListener48(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.AddEventListener(StringTable.GetString(-74627747), host.CreateListener(document, value));
    }

    /// <summary>
    /// This removal pairs with the final inline add, keyed -74627715.
    /// </summary>
    private void RemoveListener50(HtmlDocument document, BindingValue value)
    {
        var host = (HostBridge)GetEngine().ActiveDocument.Implementation;
        document.RemoveEventListener(StringTable.GetString(-74627715), host.CreateListener(document, value));
    }

    /// <summary>
    /// Expects at least two arguments: the first must unwrap to a BindingAdapter and the second to
    /// a string, and any further entries are ignored. An array with fewer than two entries throws
    /// IndexOutOfRangeException, and a host object of another type throws InvalidCastException.
    /// </summary>
    private BindingValue InvokeFindNodes(HtmlDocument document, BindingValue[] arguments)
    {
        var adapter = (BindingAdapter)arguments[0].ToHostObject();
        var text = (string)arguments[1].ToHostObject();
        // The result is cast to object and tested with as DomNode2, so a null result or one of any
        // other type returns null to the caller. Only a DomNode2 is wrapped for the engine.
        var nodes = (object)document.FindNodes(adapter, text) as DomNode2;
        if (nodes == null)
        {
            return null;
        }

        return ValueConverter.Wrap(nodes, GetEngine()).ToBindingValue();
    }
}
