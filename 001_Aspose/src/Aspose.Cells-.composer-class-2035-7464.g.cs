using System;
using System.Collections.Generic;

internal sealed class FunctionRegistry2 : StyleLookupBase {
    public static readonly FunctionRegistry2 Instance;

    private static readonly Dictionary<string, ObjectIdentifier> algorithms;

    private static readonly HashSet<ObjectIdentifier> noParameters;

    private static readonly Dictionary<string, WritableContent> explicitParameters;

    private static readonly HashSet<ObjectIdentifier> rsaEncryptionIds;

    private static readonly Dictionary<ObjectIdentifier, ObjectIdentifier> digestIds;

    static FunctionRegistry2() {
        FunctionRegistry2.Instance = new FunctionRegistry2();
        FunctionRegistry2.algorithms = new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);
        FunctionRegistry2.noParameters = new HashSet<ObjectIdentifier>();
        FunctionRegistry2.explicitParameters = new Dictionary<string, WritableContent>(StringComparer.OrdinalIgnoreCase);
        FunctionRegistry2.rsaEncryptionIds = new HashSet<ObjectIdentifier>();
        FunctionRegistry2.digestIds = new Dictionary<ObjectIdentifier, ObjectIdentifier>();
        FunctionRegistry2.Register(StringTable.xjd(-301827930), duv.aorj);
        FunctionRegistry2.Register(StringTable.xjd(-301802206), ChartRecordKeys.ChartKey003);
        FunctionRegistry2.Register(StringTable.xjd(-301802225), ChartRecordKeys.ChartKey003);
        FunctionRegistry2.Register(StringTable.xjd(-301802114), ChartRecordKeys.ChartKey005);
        FunctionRegistry2.Register(StringTable.xjd(-301802149), ChartRecordKeys.ChartKey005);
        FunctionRegistry2.Register(StringTable.xjd(-301802166), ChartRecordKeys.ChartKey006);
        FunctionRegistry2.Register(StringTable.xjd(-301804874), ChartRecordKeys.ChartKey006);
        FunctionRegistry2.Register(StringTable.xjd(-301804911), ChartRecordKeys.ChartKey006);
        FunctionRegistry2.Register(StringTable.xjd(-301804921), ChartRecordKeys.ChartKey006);
        FunctionRegistry2.Register(StringTable.xjd(-301804812), ChartRecordKeys.ChartKey015);
        FunctionRegistry2.Register(StringTable.xjd(-301804842), ChartRecordKeys.ChartKey015);
        FunctionRegistry2.Register(StringTable.xjd(-301805001), ChartRecordKeys.ChartKey015);
        FunctionRegistry2.Register(StringTable.xjd(-301805029), ChartRecordKeys.ChartKey015);
        FunctionRegistry2.Register(StringTable.xjd(-301805042), ChartRecordKeys.ChartKey012);
        FunctionRegistry2.Register(StringTable.xjd(-301804952), ChartRecordKeys.ChartKey012);
        FunctionRegistry2.Register(StringTable.xjd(-301804983), ChartRecordKeys.ChartKey012);
        FunctionRegistry2.Register(StringTable.xjd(-301804611), ChartRecordKeys.ChartKey012);
        FunctionRegistry2.Register(StringTable.xjd(-301804640), ChartRecordKeys.ChartKey013);
        FunctionRegistry2.Register(StringTable.xjd(-301804670), ChartRecordKeys.ChartKey013);
        FunctionRegistry2.Register(StringTable.xjd(-301804573), ChartRecordKeys.ChartKey013);
        FunctionRegistry2.Register(StringTable.xjd(-301804585), ChartRecordKeys.ChartKey013);
        FunctionRegistry2.Register(StringTable.xjd(-301804742), ChartRecordKeys.ChartKey014);
        FunctionRegistry2.Register(StringTable.xjd(-301804764), ChartRecordKeys.ChartKey014);
        FunctionRegistry2.Register(StringTable.xjd(-301804795), ChartRecordKeys.ChartKey014);
        FunctionRegistry2.Register(StringTable.xjd(-301804695), ChartRecordKeys.ChartKey014);
        FunctionRegistry2.Register(StringTable.xjd(-301804708), ChartRecordKeys.ChartKey016);
        FunctionRegistry2.Register(StringTable.xjd(-301805391), ChartRecordKeys.ChartKey016);
        FunctionRegistry2.Register(StringTable.xjd(-301805419), ChartRecordKeys.ChartKey016);
        FunctionRegistry2.Register(StringTable.xjd(-301805316), ChartRecordKeys.ChartKey016);
        FunctionRegistry2.Register(StringTable.xjd(-301805350), ChartRecordKeys.mid);
        FunctionRegistry2.Register(StringTable.xjd(-301805505), ChartRecordKeys.mid);
        FunctionRegistry2.Register(StringTable.xjd(-301805549), ChartRecordKeys.mid);
        FunctionRegistry2.Register(StringTable.xjd(-301805446), ChartRecordKeys.mid);
        FunctionRegistry2.Register(StringTable.xjd(-301805304), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301805193), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301805220), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301803847), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301803866), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301827946), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301827855), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301827876), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301828033), ChartRecordKeys.ChartKey011);
        FunctionRegistry2.Register(StringTable.xjd(-301803901), ShapeKeyTree.FirstGroupChildSecondKey);
        FunctionRegistry2.Register(StringTable.xjd(-301803806), ShapeKeyTree.FirstGroupChildSecondKey);
        FunctionRegistry2.Register(StringTable.xjd(-301803829), ShapeKeyTree.FirstGroupChildThirdKey);
        FunctionRegistry2.Register(StringTable.xjd(-301803990), ShapeKeyTree.FirstGroupChildThirdKey);
        FunctionRegistry2.Register(StringTable.xjd(-301804013), ShapeKeyTree.usb);
        FunctionRegistry2.Register(StringTable.xjd(-301803918), ShapeKeyTree.usb);
        FunctionRegistry2.Register(StringTable.xjd(-301803941), AttributeKeyProvider.aawz);
        FunctionRegistry2.Register(StringTable.xjd(-301828070), AttributeKeyProvider.aawz);
        FunctionRegistry2.Register(StringTable.xjd(-301803959), AttributeKeyProvider.aawz);
        FunctionRegistry2.Register(StringTable.xjd(-301803585), BinaryKeyProvider.bmot);
        FunctionRegistry2.Register(StringTable.xjd(-301803613), BinaryKeyProvider.bmou);
        FunctionRegistry2.Register(StringTable.xjd(-301803625), BinaryKeyProvider.bmov);
        FunctionRegistry2.Register(StringTable.xjd(-301803525), BinaryKeyProvider.bmow);
        FunctionRegistry2.Register(StringTable.xjd(-301847840), BinaryKeyProvider.bmox);
        FunctionRegistry2.Register(StringTable.xjd(-301847862), BinaryKeyProvider.bmoy);
        FunctionRegistry2.Register(StringTable.xjd(-301848004), BinaryKeyProvider.bmoz);
        FunctionRegistry2.Register(StringTable.xjd(-301848026), BinaryKeyProvider.bmpa);
        FunctionRegistry2.Register(StringTable.xjd(-301803537), AttributeKeyProvider.aavm);
        FunctionRegistry2.Register(StringTable.xjd(-301803565), AttributeKeyProvider.aavm);
        FunctionRegistry2.Register(StringTable.xjd(-301803577), AttributeKeyProvider.aavq);
        FunctionRegistry2.Register(StringTable.xjd(-301803735), AttributeKeyProvider.aavr);
        FunctionRegistry2.Register(StringTable.xjd(-301803757), AttributeKeyProvider.aavs);
        FunctionRegistry2.Register(StringTable.xjd(-301803771), AttributeKeyProvider.aavt);
        FunctionRegistry2.Register(StringTable.xjd(-301848056), BinaryKeyProvider.bmpb);
        FunctionRegistry2.Register(StringTable.xjd(-301847952), BinaryKeyProvider.bmpc);
        FunctionRegistry2.Register(StringTable.xjd(-301847976), BinaryKeyProvider.bmpd);
        FunctionRegistry2.Register(StringTable.xjd(-301848000), BinaryKeyProvider.bmpe);
        FunctionRegistry2.Register(StringTable.xjd(-301805088), BinaryKeyProvider.bmpf);
        FunctionRegistry2.Register(StringTable.xjd(-301805110), BinaryKeyProvider.bmpg);
        FunctionRegistry2.Register(StringTable.xjd(-301805252), BinaryKeyProvider.bmph);
        FunctionRegistry2.Register(StringTable.xjd(-301805274), BinaryKeyProvider.bmpi);
        FunctionRegistry2.Register(StringTable.xjd(-301805472), BinaryKeyProvider.bmpf);
        FunctionRegistry2.Register(StringTable.xjd(-301805504), BinaryKeyProvider.bmpg);
        FunctionRegistry2.Register(StringTable.xjd(-301805152), BinaryKeyProvider.bmph);
        FunctionRegistry2.Register(StringTable.xjd(-301805184), BinaryKeyProvider.bmpi);
        FunctionRegistry2.Register(StringTable.xjd(-301804346), PropertyKeys.bysn);
        FunctionRegistry2.Register(StringTable.xjd(-301804509), PropertyKeys.bysn);
        FunctionRegistry2.Register(StringTable.xjd(-301804531), PropertyKeys.byso);
        FunctionRegistry2.Register(StringTable.xjd(-301804440), PropertyKeys.byso);
        FunctionRegistry2.Register(StringTable.xjd(-301804466), PropertyKeys.byso);
        FunctionRegistry2.Register(StringTable.xjd(-301828081), FontFormat.bycb);
        FunctionRegistry2.Register(StringTable.xjd(-301827999), FontFormat.bycc);
        FunctionRegistry2.Register(StringTable.xjd(-301827653), FontFormat.bycb);
        FunctionRegistry2.Register(StringTable.xjd(-301827681), FontFormat.bycc);
        FunctionRegistry2.Register(StringTable.xjd(-301804160), FontFormat.bycb);
        FunctionRegistry2.Register(StringTable.xjd(-301804245), FontFormat.bycc);
        FunctionRegistry2.Register(StringTable.xjd(-301827597), FontFormat.bycb);
        FunctionRegistry2.Register(StringTable.xjd(-301827634), FontFormat.bycc);
        FunctionRegistry2.Register(StringTable.xjd(-301804114), FontFormat.bycb);
        FunctionRegistry2.Register(StringTable.xjd(-301804079), FontFormat.bycc);
        FunctionRegistry2.Register(StringTable.xjd(-301827815), ArrayMembers.arbf);
        FunctionRegistry2.Register(StringTable.xjd(-301827839), ArrayMembers.arbg);
        FunctionRegistry2.Register(StringTable.xjd(-301827729), ArrayMembers.arbh);
        FunctionRegistry2.Register(StringTable.xjd(-301827755), ArrayMembers.arbi);
        FunctionRegistry2.Register(StringTable.xjd(-301826381), ArrayMembers.arbj);
        FunctionRegistry2.Register(StringTable.xjd(-301826407), ChartFormat2.aede);
        FunctionRegistry2.Register(StringTable.xjd(-301826428), ChartFormat2.aedd);
        FunctionRegistry2.Register(StringTable.xjd(-301826335), FormatSet2.bvns);
        FunctionRegistry2.Register(StringTable.xjd(-301826353), FormatSet2.bvnt);
        FunctionRegistry2.Register(StringTable.xjd(-301826517), FormatSet2.bvnu);
        FunctionRegistry2.Register(StringTable.xjd(-301826537), FormatSet2.bvnv);
        FunctionRegistry2.Register(StringTable.xjd(-301826445), FormatSet2.bvnw);
        FunctionRegistry2.Register(StringTable.xjd(-301826465), FormatSet2.bvnx);
        FunctionRegistry2.Register(StringTable.xjd(-301847640), FormatSet2.bvny);
        FunctionRegistry2.Register(StringTable.xjd(-301847670), FormatSet2.bvnz);
        FunctionRegistry2.Register(StringTable.xjd(-301847564), FormatSet2.bvoa);
        FunctionRegistry2.Register(StringTable.xjd(-301847594), FormatSet2.bvob);
        FunctionRegistry2.Register(StringTable.xjd(-301804284), CipherFamily.bhyo);
        FunctionRegistry2.Register(StringTable.xjd(-301804189), CipherFamily.bhyp);
        FunctionRegistry2.Register(StringTable.xjd(-301804214), CipherFamily.bhyo);
        FunctionRegistry2.Register(StringTable.xjd(-301847883), CipherFamily.bhyp);
        FunctionRegistry2.Register(StringTable.xjd(-301847920), CipherFamily.bhyq);
        FunctionRegistry2.Register(StringTable.xjd(-301847816), CipherFamily.bhyr);
        FunctionRegistry2.Register(StringTable.xjd(-301847760), WellKnownNames.Name57);
        FunctionRegistry2.Register(StringTable.xjd(-301847772), WellKnownNames.Name55);
        FunctionRegistry2.Register(StringTable.xjd(-301826120), ChartFormat2.aedg);
        FunctionRegistry2.Register(StringTable.xjd(-301826141), ChartFormat2.aedh);
        FunctionRegistry2.Register(StringTable.xjd(-301826154), ChartFormat2.aedo);
        FunctionRegistry2.Register(StringTable.xjd(-301826049), ChartFormat2.aedp);
        FunctionRegistry2.Register(StringTable.xjd(-301826080), ChartFormat2.aedr);
        FunctionRegistry2.Register(StringTable.xjd(-301826103), ChartFormat2.aeds);
        FunctionRegistry2.Register(StringTable.xjd(-301826254), ChartFormat2.aedz);
        FunctionRegistry2.Register(StringTable.xjd(-301826279), ChartFormat2.aeea);
        FunctionRegistry2.Register(StringTable.xjd(-301826304), ChartFormat2.aedg);
        FunctionRegistry2.Register(StringTable.xjd(-301826196), ChartFormat2.aedh);
        FunctionRegistry2.Register(StringTable.xjd(-301826232), ChartFormat2.aedo);
        FunctionRegistry2.Register(StringTable.xjd(-301826904), ChartFormat2.aedp);
        FunctionRegistry2.Register(StringTable.xjd(-301826936), ChartFormat2.aedr);
        FunctionRegistry2.Register(StringTable.xjd(-301826838), ChartFormat2.aeds);
        FunctionRegistry2.Register(StringTable.xjd(-301826860), ChartFormat2.aedz);
        FunctionRegistry2.Register(StringTable.xjd(-301827030), ChartFormat2.aeea);
        FunctionRegistry2.Register(StringTable.xjd(-301827064), ChartRecordKeys.ChartKey084);
        FunctionRegistry2.Register(StringTable.xjd(-301827066), KeyDefinitions.GroupEntry05);
        FunctionRegistry2.Register(StringTable.xjd(-301826957), ChartFormat2.aedk);
        FunctionRegistry2.Register(StringTable.xjd(-301826975), ChartFormat2.aedl);
        FunctionRegistry2.Register(StringTable.xjd(-301826985), ChartFormat2.aedm);
        FunctionRegistry2.Register(StringTable.xjd(-301826629), ChartFormat2.aedn);
        FunctionRegistry2.Register(StringTable.xjd(-301826641), KeyDefinitions.GroupEntry06);
        FunctionRegistry2.Register(StringTable.xjd(-301826662), ChartFormat2.aedv);
        FunctionRegistry2.Register(StringTable.xjd(-301826674), ChartFormat2.aedw);
        FunctionRegistry2.Register(StringTable.xjd(-301826574), ChartFormat2.aedx);
        FunctionRegistry2.Register(StringTable.xjd(-301826588), ChartFormat2.aedy);
        FunctionRegistry2.Register(StringTable.xjd(-301826610), ChartFormat2.aeer);
        FunctionRegistry2.Register(StringTable.xjd(-301826753), ChartFormat2.aeer);
        FunctionRegistry2.Register(StringTable.xjd(-301826771), ChartFormat2.aehw);
        FunctionRegistry2.Register(StringTable.xjd(-301826788), ChartFormat2.aehx);
        FunctionRegistry2.Register(StringTable.xjd(-301826813), ChartFormat2.aehy);
        FunctionRegistry2.Register(StringTable.xjd(-301826702), ChartFormat2.aehz);
        FunctionRegistry2.Register(StringTable.xjd(-301826715), ChartFormat2.aeia);
        FunctionRegistry2.Register(StringTable.xjd(-301826744), ChartFormat2.aeib);
        FunctionRegistry2.Register(StringTable.xjd(-301829453), ChartFormat2.aehl);
        FunctionRegistry2.Register(StringTable.xjd(-301829470), ChartFormat2.aeho);
        FunctionRegistry2.Register(StringTable.xjd(-301829488), ChartFormat2.aehg);
        FunctionRegistry2.Register(StringTable.xjd(-301829501), ChartFormat2.aehh);
        FunctionRegistry2.Register(StringTable.xjd(-301829388), ChartFormat2.aehj);
        FunctionRegistry2.Register(StringTable.xjd(-301829421), ChartFormat2.aehi);
        FunctionRegistry2.noParameters.Add(AttributeKeyProvider.aawz);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmot);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmou);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmov);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmow);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmox);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmoy);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmoz);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmpa);
        FunctionRegistry2.noParameters.Add(AttributeKeyProvider.aavm);
        FunctionRegistry2.noParameters.Add(CoreMembers.bzry);
        FunctionRegistry2.noParameters.Add(AttributeKeyProvider.aavq);
        FunctionRegistry2.noParameters.Add(AttributeKeyProvider.aavr);
        FunctionRegistry2.noParameters.Add(AttributeKeyProvider.aavs);
        FunctionRegistry2.noParameters.Add(AttributeKeyProvider.aavt);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmpb);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmpc);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmpd);
        FunctionRegistry2.noParameters.Add(BinaryKeyProvider.bmpe);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvns);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvnt);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvnu);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvnv);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvnw);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvnx);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvny);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvnz);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvoa);
        FunctionRegistry2.noParameters.Add(FormatSet2.bvob);
        FunctionRegistry2.noParameters.Add(PropertyKeys.bysn);
        FunctionRegistry2.noParameters.Add(PropertyKeys.byso);
        FunctionRegistry2.noParameters.Add(FontFormat.bycb);
        FunctionRegistry2.noParameters.Add(FontFormat.bycc);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedd);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aede);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeer);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aees);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeet);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeeu);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeev);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeew);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeex);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeey);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeez);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefa);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefb);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefc);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefd);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefe);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeff);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefg);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefh);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefi);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aefj);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehv);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehw);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehx);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehy);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehz);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeia);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeib);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehk);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehl);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeho);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehg);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehh);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehj);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aehi);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedg);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedh);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedo);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedp);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedr);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeds);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedz);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeea);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedk);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedl);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedm);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedn);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedv);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedw);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedx);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aedy);
        FunctionRegistry2.noParameters.Add(MarkerTokens.PrimaryToken);
        FunctionRegistry2.noParameters.Add(MarkerTokens.SecondaryToken);
        FunctionRegistry2.noParameters.Add(KeyDefinitions.GroupEntry05);
        FunctionRegistry2.noParameters.Add(KeyDefinitions.GroupEntry06);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeep);
        FunctionRegistry2.noParameters.Add(ChartFormat2.aeeq);
        FunctionRegistry2.noParameters.Add(WellKnownNames.Name57);
        FunctionRegistry2.noParameters.Add(WellKnownNames.Name55);
        FunctionRegistry2.noParameters.Add(CipherFamily.bhyo);
        FunctionRegistry2.noParameters.Add(CipherFamily.bhyp);
        FunctionRegistry2.noParameters.Add(CipherFamily.bhyq);
        FunctionRegistry2.noParameters.Add(CipherFamily.bhyr);
        FunctionRegistry2.rsaEncryptionIds.Add(ChartRecordKeys.ChartKey006);
        FunctionRegistry2.rsaEncryptionIds.Add(ChartRecordKeys.ChartKey015);
        FunctionRegistry2.rsaEncryptionIds.Add(ChartRecordKeys.ChartKey012);
        FunctionRegistry2.rsaEncryptionIds.Add(ChartRecordKeys.ChartKey013);
        FunctionRegistry2.rsaEncryptionIds.Add(ChartRecordKeys.ChartKey014);
        FunctionRegistry2.rsaEncryptionIds.Add(ChartRecordKeys.ChartKey016);
        FunctionRegistry2.rsaEncryptionIds.Add(ChartRecordKeys.mid);
        FunctionRegistry2.rsaEncryptionIds.Add(ShapeKeyTree.FirstGroupChildThirdKey);
        FunctionRegistry2.rsaEncryptionIds.Add(ShapeKeyTree.FirstGroupChildSecondKey);
        FunctionRegistry2.rsaEncryptionIds.Add(ShapeKeyTree.usb);
        FunctionRegistry2.rsaEncryptionIds.Add(BinaryKeyProvider.bmpf);
        FunctionRegistry2.rsaEncryptionIds.Add(BinaryKeyProvider.bmpg);
        FunctionRegistry2.rsaEncryptionIds.Add(BinaryKeyProvider.bmph);
        FunctionRegistry2.rsaEncryptionIds.Add(BinaryKeyProvider.bmpi);
        FunctionWrapper hash20 = new FunctionWrapper(CoreMembers.bzrx, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301805304), (WritableContent)FunctionRegistry2.CreateParameters(hash20, 20));
        FunctionWrapper hash28 = new FunctionWrapper(BinaryKeyProvider.bmmw, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301805193), (WritableContent)FunctionRegistry2.CreateParameters(hash28, 28));
        FunctionWrapper hash32 = new FunctionWrapper(BinaryKeyProvider.bmmt, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301805220), (WritableContent)FunctionRegistry2.CreateParameters(hash32, 32));
        FunctionWrapper hash48 = new FunctionWrapper(BinaryKeyProvider.bmmu, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301803847), (WritableContent)FunctionRegistry2.CreateParameters(hash48, 48));
        FunctionWrapper hash64 = new FunctionWrapper(BinaryKeyProvider.bmmv, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301803866), (WritableContent)FunctionRegistry2.CreateParameters(hash64, 64));
        FunctionWrapper altHash28 = new FunctionWrapper(BinaryKeyProvider.bmmz, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301827946), (WritableContent)FunctionRegistry2.CreateParameters(altHash28, 28));
        FunctionWrapper altHash32 = new FunctionWrapper(BinaryKeyProvider.bmna, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301827855), (WritableContent)FunctionRegistry2.CreateParameters(altHash32, 32));
        FunctionWrapper altHash48 = new FunctionWrapper(BinaryKeyProvider.bmnb, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301827876), (WritableContent)FunctionRegistry2.CreateParameters(altHash48, 48));
        FunctionWrapper altHash64 = new FunctionWrapper(BinaryKeyProvider.bmnc, (WritableContent)ByteBufferFactory.Instance);
        FunctionRegistry2.AddParameters(StringTable.xjd(-301828033), (WritableContent)FunctionRegistry2.CreateParameters(altHash64, 64));
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey015, BinaryKeyProvider.bmmw);
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey012, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey013, BinaryKeyProvider.bmmu);
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey014, BinaryKeyProvider.bmmv);
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey016, BinaryKeyProvider.bmmx);
        FunctionRegistry2.Link(ChartRecordKeys.mid, BinaryKeyProvider.bmmy);
        FunctionRegistry2.Link(BinaryKeyProvider.bmpf, BinaryKeyProvider.bmmz);
        FunctionRegistry2.Link(BinaryKeyProvider.bmpg, BinaryKeyProvider.bmna);
        FunctionRegistry2.Link(BinaryKeyProvider.bmph, BinaryKeyProvider.bmnb);
        FunctionRegistry2.Link(BinaryKeyProvider.bmpi, BinaryKeyProvider.bmnc);
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey003, ChartRecordKeys.ChartKey035);
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey004, ChartRecordKeys.ChartKey036);
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey005, ChartRecordKeys.mix);
        FunctionRegistry2.Link(ChartRecordKeys.ChartKey006, CoreMembers.bzrx);
        FunctionRegistry2.Link(ShapeKeyTree.FirstGroupChildThirdKey, ShapeKeyTree.SecondGroupSecondKey);
        FunctionRegistry2.Link(ShapeKeyTree.FirstGroupChildSecondKey, ShapeKeyTree.SecondGroupFirstKey);
        FunctionRegistry2.Link(ShapeKeyTree.usb, ShapeKeyTree.SecondGroupThirdKey);
        FunctionRegistry2.Link(PropertyKeys.bysn, PropertyKeys.bysa);
        FunctionRegistry2.Link(PropertyKeys.byso, PropertyKeys.bysa);
        FunctionRegistry2.Link(FontFormat.bycb, FontFormat.bybv);
        FunctionRegistry2.Link(FontFormat.bycc, FontFormat.bybw);
        FunctionRegistry2.Link(AttributeKeyProvider.aawz, CoreMembers.bzrx);
        FunctionRegistry2.Link(CoreMembers.bzry, CoreMembers.bzrx);
        FunctionRegistry2.Link(BinaryKeyProvider.bmot, BinaryKeyProvider.bmmw);
        FunctionRegistry2.Link(BinaryKeyProvider.bmou, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(BinaryKeyProvider.bmov, BinaryKeyProvider.bmmu);
        FunctionRegistry2.Link(BinaryKeyProvider.bmow, BinaryKeyProvider.bmmv);
        FunctionRegistry2.Link(BinaryKeyProvider.bmox, BinaryKeyProvider.bmmz);
        FunctionRegistry2.Link(BinaryKeyProvider.bmoy, BinaryKeyProvider.bmna);
        FunctionRegistry2.Link(BinaryKeyProvider.bmoz, BinaryKeyProvider.bmnb);
        FunctionRegistry2.Link(BinaryKeyProvider.bmpa, BinaryKeyProvider.bmnc);
        FunctionRegistry2.Link(AttributeKeyProvider.aavm, CoreMembers.bzrx);
        FunctionRegistry2.Link(AttributeKeyProvider.aavq, BinaryKeyProvider.bmmw);
        FunctionRegistry2.Link(AttributeKeyProvider.aavr, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(AttributeKeyProvider.aavs, BinaryKeyProvider.bmmu);
        FunctionRegistry2.Link(AttributeKeyProvider.aavt, BinaryKeyProvider.bmmv);
        FunctionRegistry2.Link(BinaryKeyProvider.bmpb, BinaryKeyProvider.bmmz);
        FunctionRegistry2.Link(BinaryKeyProvider.bmpc, BinaryKeyProvider.bmna);
        FunctionRegistry2.Link(BinaryKeyProvider.bmpd, BinaryKeyProvider.bmnb);
        FunctionRegistry2.Link(BinaryKeyProvider.bmpe, BinaryKeyProvider.bmnc);
        FunctionRegistry2.Link(ChartFormat2.aees, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aeet, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aeeu, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aeev, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aeey, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aeez, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aefa, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aefb, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aefe, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aeff, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aefg, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aefh, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aefk, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aefl, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aefm, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aefn, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aefq, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aefr, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aefs, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aeft, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aefw, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aefx, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(ChartFormat2.aefy, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(ChartFormat2.aefz, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(WellKnownNames.Name57, BinaryKeyProvider.bmmt);
        FunctionRegistry2.Link(WellKnownNames.Name55, WellKnownNames.Name53);
        FunctionRegistry2.Link(CipherFamily.bhyo, BinaryKeyProvider.bmnd);
        FunctionRegistry2.Link(CipherFamily.bhyp, BinaryKeyProvider.bmne);
        FunctionRegistry2.Link(CipherFamily.bhyq, BinaryKeyProvider.bmnd);
        FunctionRegistry2.Link(CipherFamily.bhyr, BinaryKeyProvider.bmne);
        FunctionRegistry2.Register(StringTable.xjd(-301792668), FlagMembers.xku, null, true);
        FunctionRegistry2.Register(StringTable.xjd(-301847797), FlagMembers.xkv, null, true);
        foreach (AlgorithmId2 algorithmId in AlgorithmId2.ByName.Values) {
            FunctionRegistry2.Register(algorithmId.GetName(), algorithmId.GetPrimaryKey(), algorithmId.GetSecondaryKey(), true);
        }
        foreach (ExtendedFormatTable formatEntry in ExtendedFormatTable.bphq.Values) {
            FunctionRegistry2.Register(formatEntry.bphx(), formatEntry.bphy(), formatEntry.bphz(), true);
        }
    }

    protected FunctionRegistry2() {
    }

    private static void Register(string name, ObjectIdentifier id) {
        FunctionRegistry2.algorithms.Add(name, id);
    }

    private static void Register(string name, ObjectIdentifier id, ObjectIdentifier digestId, bool withoutParameters) {
        if (name == null) {
            throw new ArgumentNullException(StringTable.xjd(-301829574));
        }
        if (id == null) {
            throw new ArgumentNullException(StringTable.xjd(-301829577));
        }
        FunctionRegistry2.Register(name, id);
        if (digestId != null) {
            FunctionRegistry2.Link(id, digestId);
        }
        if (withoutParameters) {
            FunctionRegistry2.noParameters.Add(id);
        }
    }

    private static void Link(ObjectIdentifier id, ObjectIdentifier digestId) {
        FunctionRegistry2.digestIds.Add(id, digestId);
    }

    private static void AddParameters(string name, WritableContent parameters) {
        if (parameters == null) {
            throw new ArgumentException(StringTable.xjd(-301829588), StringTable.xjd(-301829519));
        }
        FunctionRegistry2.explicitParameters.Add(name, parameters);
    }

    private static BorderSpec CreateParameters(FunctionWrapper hash, int length) {
        return new BorderSpec(hash, new FunctionWrapper(ChartRecordKeys.ChartKey009, (WritableContent)hash), Asn1Integer.axft(length), BorderSpec.DefaultGap);
    }

    public FunctionWrapper Locate(string name) {
        ObjectIdentifier id;
        if (!FunctionRegistry2.algorithms.TryGetValue(name, out id)) {
            throw new ArgumentException(StringTable.xjd(-301829522) + name, StringTable.xjd(-301829553));
        }
        if (FunctionRegistry2.noParameters.Contains(id)) {
            return new FunctionWrapper(id);
        }
        WritableContent algorithmParameters;
        if (!FunctionRegistry2.explicitParameters.TryGetValue(name, out algorithmParameters)) {
            algorithmParameters = ByteBufferFactory.Instance;
        }
        return new FunctionWrapper(id, algorithmParameters);
    }
}
