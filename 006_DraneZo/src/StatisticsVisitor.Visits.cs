using System;
using System.Collections.Generic;

internal sealed partial class StatisticsVisitor : RenderContextBase
{
    internal StatisticsVisitor(Presentation presentation, WriteContext settings)
        : base(presentation)
    {
        PrimaryKindCounts = new();
        SecondaryKindCounts = new();
        PrimaryChildKindCounts = new();
        SecondaryChildKindCounts = new();
        PrimaryLengthCounts = new();
        SecondaryLengthCounts = new();
        Context = new Package();
        Settings = settings;
    }


    internal Package GetLookupTable()
    {
        Package package = Context;
        return package;
    }

    internal override void Initialize()
    {
        // Sink must exist before ProcessPages, which calls into it for every shape.
        Sink = new(PageState.GetSelection(), Context);
        ProcessPages();
        // The package is written back only after all pages have been processed.
        PageState.RestorePackage(Context);
    }

    internal override void Complete()
    {
        // Sink is finalised first, then the package passes are run, and the counts are printed
        // last.
        Sink.evdg();
        vfo.fldv(Context, false);
        moo.dfxf(Context, false);
        ReportCounts();
    }

    internal override void Reset()
    {

    }

    internal override void __ndffe38a133a4aa0699bf9572()
    {
        PageState.GetSelection().gdzp();
    }

    internal override void BeginDocument(PageLayout namespaceImpl)
    {
        Sink.evcx(namespaceImpl);
        // Writer is created here, so no element visit may run before BeginDocument.
        Writer = new(Sink); 
        Writer.fmsf(namespaceImpl);
    }

    internal override void VisitDocument(PageLayout namespaceImpl)
    {
        Sink.evde(namespaceImpl);
        namespaceImpl.alkb(PageState.GetSelection(), Context, Sink.evdi());
        Writer.fmsg(namespaceImpl);
    }

    internal override bool __n7ab2355676a57cbb025dafae(LocalizedElement packageName)
    {
        Writer.fmsh(packageName);
        bool packageNameInst = true;
        return packageNameInst;
    }

    internal override void VisitTableEnd(LocalizedElement packageName)
    {
        Writer.fmsi(packageName);
    }
 
    internal override void VisitList(ContentElement propertyImpl)
    {
        CollectResources(propertyImpl.ckvq());
        Writer.fmsj(propertyImpl);
    }

    internal override void VisitListEnd(ContentElement propertyImpl)
    {
        Writer.fmsk(propertyImpl);
    }

    internal override bool __n418abecf1d331e85c6c484e5(StyledShape methodImpl)
    {
        CollectResources(methodImpl.eydh());
        CollectResources(methodImpl.eydm());
        CollectResources(methodImpl.ckvq());
        Writer.fmsl(methodImpl);
        return true;
    }

    internal override void VisitLinkEnd(StyledShape methodImpl)
    {
        Writer.fmsm(methodImpl);
    }

    internal override void VisitImage(ShapeNode fieldImpl)
    {
        CollectLayout(fieldImpl);
        CollectResources(fieldImpl.dldx());
        CollectResources(fieldImpl.ckvq());
        Writer.fmsn(fieldImpl);
    }

    internal override void __nfed87e3d39262cd671fec73e(ShapeNode fieldImpl)
    {
        Writer.fmso(fieldImpl);
    }

    internal override void VisitCode(ElementBinding2 parameterImpl)
    {
        Writer.fmsp(parameterImpl);
    }

    internal override void __nfe098eeab400abc73ce84e37(ElementBinding2 parameterImpl)
    {
        Writer.fmsq(parameterImpl);
    }

    internal override bool __nfec38eeb90771ae394e3fcb7(CurveShape typeImpl)
    {
        // The element is written only when fmtw("Audio.dll") is false. The same flag is returned,
        // so the caller sees whether it was handled.
        bool testAbort = !Writer.fmtw("Audio.dll");

        if (testAbort)
        {
            Writer.fmsr(typeImpl);
        }

        return testAbort;
    }

    internal override void VisitQuoteEnd(CurveShape typeImpl)
    {
        Writer.fmss(typeImpl);
    }

    internal override void VisitRule(ShapeElement propertySignatureImpl)
    {
        Writer.fmst(propertySignatureImpl);
    }

    internal override void VisitHeading(CopyableNode signatureImpl)
    {
        Writer.fmsu(signatureImpl);
    }

    internal override void VisitEmphasis(CloneableNode2 bodyCompilerImpl)
    {
        Writer.fmsv(bodyCompilerImpl);
    }

    internal override void VisitFootnote(CloneableNode constantImpl)
    {
        Writer.fmsw(constantImpl);
    }

    internal override void VisitText(TransformMatrix localsImpl)
    {
        Writer.fmsz(localsImpl, string.Empty);
    }

    internal override void VisitInlineCode(ResourceLink localImpl)
    {
        Writer.fmta(localImpl);
    }

    internal override void VisitParagraph(EmbeddedFile metaDataTag)
    {
        Writer.fmtb(metaDataTag);
    }

    internal override void VisitListItem(ContainerShape exceptionRegionImpl)
    {
        Writer.fmtc(exceptionRegionImpl);
    }

    internal override void VisitListItemEnd(ContainerShape exceptionRegionImpl)
    {
        Writer.fmtd(exceptionRegionImpl);
    }

    internal override void VisitContainer(Connector genericTypeParamsImpl)
    {
        Writer.fmtf(genericTypeParamsImpl);
        // The "Constraints" section wraps every child visit, and the start and end calls must stay
        // paired around the loop.
        Writer.fmtj(genericTypeParamsImpl, "Constraints");

        foreach (var constraint in genericTypeParamsImpl.dpsd())
        {
            constraint.__n1a2a7c111a157fd358a54ce4(this);
        }

        Writer.fmtk(genericTypeParamsImpl, "Constraints");
        Writer.fmtg(genericTypeParamsImpl);
    }

    internal override void VisitGroup(OffsetShape genericParamImpl)
    {
        Writer.fmth(genericParamImpl);
        Writer.fmtj(genericParamImpl, "Constraints");

        foreach (var constraint in genericParamImpl.dpsd())
        {
            constraint.__n1a2a7c111a157fd358a54ce4(this);
        }

        Writer.fmtk(genericParamImpl, "Constraints");
        Writer.fmti(genericParamImpl);
    }

    internal override void VisitChild(Stroke genericParamCnstrImpl)
    {
        Writer.fmtn(genericParamCnstrImpl);
    }

    internal override bool __nf012ef9fad0fcadde3da8f86(IImageElement customAttributeImpl)
    {
        bool result = Writer.fmtq(customAttributeImpl);
        return result;
    }

    internal override void VisitMarker(IImageElement customAttributeImpl)
    {
        Writer.fmtr(customAttributeImpl);
    }

    private void ProcessPages()
    {
        int i = 1;
        for (int page = 0; page < PageState.GetPageCount(); page++)
        {
            // Pages and shapes are selected 1-based, while the loops count from 0.
            PageState.SelectPage( page + 1);
            for (int shape = 0; shape < PageState.GetShapeCount(); shape++)
            {
                PageState.SelectShape(shape + 1);
                // Both change kinds are applied before Sink.evdc so that the sink sees the updated
                // state.
                ahkd().gdzr(ChangeKind.ejdo);
                ahkd().gdzr(ChangeKind.ejdc);
                Sink.evdc();
                i++;
                var pageContext = ahkd();
                var settings = Settings;
                // When the invoked check returns false, processing of the current page stops after
                // a few shapes, because i starts at 1 and breaks once it passes 4. The outer loop
                // still moves on to the next page.
                if (!(bool)Invoker.dje_z9DGCNYAAVFXT48V87625N47ND34XEZBH2C9ED3FA5YJHFZHT2BAUW4LS4PYQ_ejd().hkhq(Invoker.coxu(),
                    "@u-&#NJrpD", new object[] { pageContext, settings }) &&
                    i > 4)
                    break;
            }
        }

        Sink.evdf();
        ahkd().gdyl();
        // The collect, wait for finalizers, collect sequence also reclaims objects that are
        // released only by their finalizers.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }

    private void CollectLayout(ShapeNode fieldImpl)
    {
        Sink.__n7baa787e1a34913bdc53306c(fieldImpl.GetLayout());
        // The raw attributes are rebuilt from the layout, then registered with the sink.
        fieldImpl.SetRawAttributes(fieldImpl.GetLayout().fpyr());
        Sink.evdd(fieldImpl.GetRawAttributes());
    }

    /// <summary>
    /// A null argument is ignored. Each supported kind registers its content with the sink followed
    /// by a derived name. Other types are skipped silently.
    /// </summary>
    private void CollectResources(dvw iTypeImpl)
    {
        if (iTypeImpl == null)
        {
            return;
        }

        if (iTypeImpl is EmbeddedFile metaDataTag)
        {
            if (metaDataTag != null)
            {
                Sink.__n44ba0fc12c4c4a8fa66093e6(metaDataTag.GetContent());
                metaDataTag.SetFileName(metaDataTag.GetContent().fpyr());
                Sink.evdd(metaDataTag.GetFileName());
                return;
            }
        }
        else if (iTypeImpl is ResourceLink localImpl && localImpl.GetSource() is wkx)
        {
            Sink.__n36b02e98c80edfaeafe6b811(((wkx)localImpl.GetSource()).frdl());
            Sink.evdd(((wkx)localImpl.GetSource()).frdk());
        }
        else  if (iTypeImpl is ohm moduleImpl)
        {
            List<Stroke> genericParams = moduleImpl.dpsd();
            foreach (var stroke in genericParams)
                if (stroke.agnr() is wkx)
                {
                    Sink.__n36b02e98c80edfaeafe6b811(((wkx)stroke.agnr()).frdl());
                    Sink.evdd(((wkx)stroke.agnr()).frdk());
                }
        }
    }

    /// <summary>
    /// Histograms map a length to the number of times it was seen, and are used only when
    /// ahkd().gdxz() is set. The secondary branch iterates eydj()'s anchors, so it throws when
    /// ckvl() is set but eydj() is null.
    /// </summary>
    private void CountNameLengths(StyledShape methodImpl)
    {
        if (!ahkd().gdxz())
        {
            return;
        }

        int ownerNameLength;
        int count;
        if (methodImpl.eydj() != null)
        {
            ownerNameLength = methodImpl.eydj().bubz();

            if (!PrimaryKindCounts.TryGetValue(ownerNameLength, out count))
                PrimaryKindCounts.Add(ownerNameLength, 1);
            else
                PrimaryKindCounts[ownerNameLength] = count + 1;

            foreach (var anchor in methodImpl.eydj().GetAnchors())
            {
                ownerNameLength = anchor.bubz();
                if (!PrimaryChildKindCounts.TryGetValue(ownerNameLength, out count))
                    PrimaryChildKindCounts.Add(ownerNameLength, 1);
                else
                    PrimaryChildKindCounts[ownerNameLength] = count + 1;
                foreach (var csAccess in anchor.GetEntries())
                    if (!(csAccess is ShapeElement))
                    {
                        // Entries that are ShapeElement are left out. Every other entry is cast to
                        // NodeBase and throws if it is not one.
                        ownerNameLength = ((NodeBase)csAccess).bwwr().Length;
                        if (!PrimaryLengthCounts.TryGetValue(ownerNameLength, out count))
                            PrimaryLengthCounts.Add(ownerNameLength, 1);
                        else
                            PrimaryLengthCounts[ownerNameLength] = count + 1;
                    }
            }
        }

        int memberNameLength;
        if (methodImpl.ckvl() != null)
        {
            memberNameLength = methodImpl.ckvl().bubz();

            if (!SecondaryKindCounts.TryGetValue(memberNameLength, out count))
                SecondaryKindCounts.Add(memberNameLength, 1);
            else
                SecondaryKindCounts[memberNameLength] = count + 1;

            foreach (var anchor in methodImpl.eydj().GetAnchors())
            {
                memberNameLength = anchor.bubz();
                if (!SecondaryChildKindCounts.TryGetValue(memberNameLength, out count))
                    SecondaryChildKindCounts.Add(memberNameLength, 1);
                else
                    SecondaryChildKindCounts[memberNameLength] = count + 1;
                foreach (var csAccess in anchor.GetEntries())
                    if (!(csAccess is ShapeElement))
                    {
                        memberNameLength = ((NodeBase)csAccess).bwwr().Length;
                        if (!SecondaryLengthCounts.TryGetValue(memberNameLength, out count))
                            SecondaryLengthCounts.Add(memberNameLength, 1);
                        else
                            SecondaryLengthCounts[memberNameLength] = count + 1;
                    }
            }
        }
    }

    /// <summary>
    /// Prints each non-empty histogram with its total. An empty histogram prints nothing, not even
    /// its header.
    /// </summary>
    private void ReportCounts()
    {
        int total;
        if (!ahkd().gdxz())
        {
            return;
        }

        total = 0;
        if (PrimaryKindCounts.Count > 0)
        {
            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("Ownername length");
            foreach (var entry in PrimaryKindCounts)
            {
                int key = entry.Key;
                ElementFactory.ebdi(key.ToString() + " - " + entry.Value);
                total = total + entry.Value;
            }

            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("total counted count = " + total.ToString());
            ElementFactory.ebdi("///////////////////////////");
        }

        total = 0;
        if (PrimaryChildKindCounts.Count > 0)
        {
            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("Ownername length");
            foreach (var entry in PrimaryChildKindCounts)
            {
                int key = entry.Key;
                ElementFactory.ebdi(key.ToString() + " - " + entry.Value);
                total = total + entry.Value;
            }

            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("total counted count = " + total.ToString());
            ElementFactory.ebdi("///////////////////////////");
        }

        total = 0;
        if (PrimaryLengthCounts.Count > 0)
        {
            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("member names length");
            foreach (var entry in PrimaryLengthCounts)
            {
                int key = entry.Key;
                ElementFactory.ebdi(key.ToString() + " - " + entry.Value);
                total = total + entry.Value;
            }

            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("total counted count = " + total.ToString());
            ElementFactory.ebdi("///////////////////////////");
        }

        total = 0;
        if (SecondaryKindCounts.Count > 0)
        {
            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("Ownername length");
            foreach (var entry in SecondaryKindCounts)
            {
                int key = entry.Key;
                ElementFactory.ebdi(key.ToString() + " - " + entry.Value);
                total = total + entry.Value;
            }

            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("total counted count = " + total.ToString());
            ElementFactory.ebdi("///////////////////////////");
        }

        total = 0;
        if (SecondaryChildKindCounts.Count > 0)
        {
            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("Ownername length");
            foreach (var entry in SecondaryChildKindCounts)
            {
                var key = entry.Key;
                ElementFactory.ebdi(key.ToString() + " - " + entry.Value);
                total = total + entry.Value;
            }

            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("total counted count = " + total.ToString());
            ElementFactory.ebdi("///////////////////////////");
        }

        total = 0;
        if (SecondaryLengthCounts.Count > 0)
        {
            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("member names length");
            foreach (var entry in SecondaryLengthCounts)
            {
                var key = entry.Key;
                ElementFactory.ebdi(key.ToString() + " - " + entry.Value);
                total = total + entry.Value;
            }

            ElementFactory.ebdi("///////////////////////////");
            ElementFactory.ebdi("total counted count = " + total.ToString());
            ElementFactory.ebdi("///////////////////////////");
        }
    }
}
