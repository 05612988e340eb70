/*
 * Parses BER-encoded signed data into a Cms object, returning null on any shape mismatch or
 * exception. ParseSignedData decodes the bytes and requires exactly one top-level element. It then
 * finds the signed-data set and reads its first pair by position: version, digest algorithms,
 * encapsulated content, optional certificates and, from the last child, signer infos. Helper
 * readers turn algorithm pairs into Oid objects with friendly names from lookup tables, collect
 * certificates with their validity dates, and walk signer infos for attributes. Finally a subject
 * string is built from selected signer attributes.
 */
using GalnoRas.Metadata.Standards.Pkcs;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;

internal static class CmsParser
{
    public static Cms ParseSignedData(byte[] data)
    {
        Cms result = null;
        try
        {
            BerDecoder decoder = new BerDecoder(data);
            TreeNode3[] array = decoder.ReadAllElements();
            // Zero or several top-level elements mean the input is not one signed-data structure,
            // so parsing stops.
            if (array.Length != 1)
            {
                return null;
            }

            TreeNode3 entry = array[0].FindEntry(StringTable.GetTagName(-510147688), false);
            if (entry == null)
            {
                return null;
            }

            Cms cms = new Cms();
            ContainerNode container = entry as Asn1Set;
            if (container == null)
            {
                return null;
            }

            container = container.GetFirst() as Asn1Pair;
            if (container == null)
            {
                return null;
            }

            ByteArrayValue2 version = container[0] as ByteArrayValue2;
            Asn1Sequence digestAlgorithms = container[1] as Asn1Sequence;
            Asn1Pair content = container[2] as Asn1Pair;
            Asn1Set certificates = container[3] as Asn1Set;
            Asn1Sequence signerInfos = container.GetLast() as Asn1Sequence;
            // Accepts only versions 0 through 5; a version element of another type also rejects
            // the input.
            if (version == null || version.ToInt64Value() < 0 || 5 < version.ToInt64Value())
            {
                return null;
            }

            // A null sequence or pair from the casts above throws inside these helpers and ends in
            // the catch, so the whole result is null.
            cms.SetDigestAlgorithms(ReadDigestAlgorithms(digestAlgorithms));
            cms.SetEncapsulatedContent(ReadEncapsulatedContent(content));
            // Certificates are optional, so a missing set yields an empty array rather than null.
            cms.SetCertificates(certificates != null ? ReadCertificates(certificates) : new CmsCertificate[0]);
            cms.SetSigners(ReadSigners(signerInfos));
            // Result is set before BuildCertificateSubject runs. If building the subject fails,
            // the parsed cms is still returned, only without a subject.
            result = cms;
            BuildCertificateSubject(cms);
        }
        catch
        {
        }

        return result;
    }

    /// <summary>
    /// Uses the table's friendly name when the dotted value is a key; otherwise the Oid gets a null
    /// friendly name.
    /// </summary>
    private static Oid CreateOid(string value, Dictionary<string, string> names)
    {
        if (!names.TryGetValue(value, out string name))
        {
            return new Oid(value, null);
        }

        return new Oid(value, name);
    }

    /// <summary>
    /// Accepts only a pair of exactly two children, the first an object identifier and the last a
    /// label provider. Any other shape returns null instead of throwing.
    /// </summary>
    private static Oid ReadAlgorithm(TreeNode3 node, Dictionary<string, string> names)
    {
        if (!(node is Asn1Pair pair))
        {
            return null;
        }

        if (pair.GetChildren().Length != 2 || !(pair.GetLast() is LabelProvider))
        {
            return null;
        }

        ObjectIdentifierElement identifier = pair.GetFirst() as ObjectIdentifierElement;
        if (identifier == null)
        {
            return null;
        }

        return CreateOid(identifier.fgp(), names);
    }

    /// <summary>
    /// Entries that ReadAlgorithm rejects are dropped, so the result can be shorter than the
    /// sequence, or empty.
    /// </summary>
    private static Oid[] ReadDigestAlgorithms(Asn1Sequence sequence)
    {
        List<Oid> list = new List<Oid>();
        TreeNode3[] array = sequence.GetChildren();
        foreach (TreeNode3 node in array)
        {
            Oid oid = ReadAlgorithm(node, StringLookups.FifthMap);
            if (oid != null)
            {
                list.Add(oid);
            }
        }

        return list.ToArray();
    }

    private static CmsEncapsulatedContent ReadEncapsulatedContent(Asn1Pair pair)
    {
        CmsEncapsulatedContent cmsEncapsulatedContent = new CmsEncapsulatedContent();
        // Raw data is always stored. The content type is set only when the identifier matches both
        // the fixed prefix and a table key.
        cmsEncapsulatedContent.SetContentRawData(pair.Data());
        ObjectIdentifierElement identifier = pair[0] as ObjectIdentifierElement;
        if (identifier != null && identifier.fgp().StartsWith(StringTable.GetTagName(-510147723)))
        {
            foreach (KeyValuePair<string, string> item in StringLookups.FourthMap)
            {
                // Prefix match against each table key; the first match the dictionary enumerates
                // wins and the loop stops.
                if (identifier.fgp().StartsWith(item.Key))
                {
                    cmsEncapsulatedContent.SetContentType(new Oid(identifier.fgp(), item.Value));
                    break;
                }
            }

            return cmsEncapsulatedContent;
        }

        return cmsEncapsulatedContent;
    }

    private static CmsCertificate[] ReadCertificates(Asn1Set set)
    {
        List<CmsCertificate> list = new List<CmsCertificate>();
        TreeNode3[] array = set.GetChildren();
        foreach (TreeNode3 node in array)
        {
            // Only pair children are taken as certificates; other child types are skipped.
            if (node is Asn1Pair)
            {
                CmsCertificate cmsCertificate = new CmsCertificate();
                cmsCertificate.SetRawData(node.Data());
                CmsCertificate cmsCertificate2 = cmsCertificate;
                ReadValidity(cmsCertificate2);
                list.Add(cmsCertificate2);
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// Unwraps single-child containers recursively until it reaches a label provider. A container
    /// holding one container that holds a label provider yields that label; containers with zero or
    /// several children give null.
    /// </summary>
    private static string ReadLabel(TreeNode3 node)
    {
        ILabelProvider provider = node as ILabelProvider;
        if (provider != null)
        {
            return provider.GetLabel();
        }

        ContainerNode container = node as ContainerNode;
        if (container != null && container.GetChildren().Length == 1)
        {
            return ReadLabel(container.GetFirst());
        }

        return null;
    }

    private static void ReadAttribute(Asn1Pair pair, List<CmsAttribute> attributes)
    {
        // Looks first for one value tag, named through SixthMap, then falls back to a second tag
        // named through ThirdMap. If neither is found, no attribute is added.
        TreeNode3 valueNode = pair.FindEntry(StringTable.GetTagName(-510147765), true);
        Dictionary<string, string> dictionary = StringLookups.SixthMap;
        if (valueNode == null)
        {
            valueNode = pair.FindEntry(StringTable.GetTagName(-510362262), true);
            dictionary = StringLookups.ThirdMap;
        }

        if (valueNode != null)
        {
            // Hard cast: a first child that is not an identifier throws. The exception reaches the
            // catch in ParseSignedData, so the whole parse returns null.
            ObjectIdentifierElement identifier = (ObjectIdentifierElement)pair.GetFirst();
            CmsAttribute cmsAttribute = new CmsAttribute();
            cmsAttribute.SetOid(CreateOid(identifier.fgp(), dictionary));
            cmsAttribute.SetValue(ReadLabel(valueNode));
            attributes.Add(cmsAttribute);
        }
    }

    private static void ReadAttributes(TreeNode3[] nodes, List<CmsAttribute> attributes)
    {
        foreach (TreeNode3 node in nodes)
        {
            Asn1Pair pair = node as Asn1Pair;
            if (pair != null)
            {
                ReadAttribute(pair, attributes);
            }

            // A pair is also a container, so after it is read as an attribute its children are
            // searched too, and nested pairs can add more attributes.
            ContainerNode container = node as ContainerNode;
            if (container != null)
            {
                ReadAttributes(container.GetChildren(), attributes);
            }
        }
    }

    private static CmsAttribute[] ReadAttributeSet(Asn1Set set)
    {
        List<CmsAttribute> list = new List<CmsAttribute>();
        ReadAttributes(set.GetChildren(), list);
        return list.ToArray();
    }

    private static CmsSigner[] ReadSigners(Asn1Sequence sequence)
    {
        List<CmsSigner> list = new List<CmsSigner>();
        foreach (TreeNode3 node in sequence.GetChildren())
        {
            Asn1Pair info = node as Asn1Pair;
            if (info != null)
            {
                CmsSigner cmsSigner = new CmsSigner();
                // Signer info fields are read by position: 1 is the signer identifier and 2 the
                // digest algorithm. After these come an optional signed attribute set, the
                // signature algorithm, the signature value and an optional unsigned attribute set.
                cmsSigner.SetSignerIdentifier(info[1].Data());
                cmsSigner.SetDigestAlgorithm(ReadAlgorithm(info[2], StringLookups.FifthMap));
                // num tracks the next position. With a signed set at 3, the signature algorithm
                // sits at 4 and the value at 5; without it they sit at 3 and 4.
                int num = 3;
                Asn1Set signedSet = info[num] as Asn1Set;
                if (signedSet != null)
                {
                    cmsSigner.SetSignedAttributes(ReadAttributeSet(signedSet));
                    num++;
                }

                cmsSigner.SetSignatureAlgorithm(ReadAlgorithm(info[num++], StringLookups.SecondMap));
                ILabelProvider signature = info[num++] as ILabelProvider;
                // A signature element that is not a label provider gives a null value instead of
                // an exception.
                cmsSigner.SetSignatureValue(signature?.GetLabel());
                Asn1Set unsignedSet = info[num] as Asn1Set;
                if (unsignedSet != null)
                {
                    cmsSigner.SetUnsignedAttributes(ReadAttributeSet(unsignedSet));
                }

                list.Add(cmsSigner);
            }
        }

        return list.ToArray();
    }

    private static void ReadValidity(CmsCertificate certificate)
    {
        try
        {
            // Dates are converted to UTC. If the raw data cannot be loaded as an X509Certificate2,
            // the exception is swallowed and the dates stay unset.
            using (X509Certificate2 x509Certificate = new X509Certificate2(certificate.RawData))
            {
                certificate.SetNotAfter(x509Certificate.NotAfter.ToUniversalTime());
                certificate.SetNotBefore(x509Certificate.NotBefore.ToUniversalTime());
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// For each signer, takes signed then unsigned attributes whose Oid value is a SeventhMap key
    /// and appends each as name, separator, value. Entries are separated by one string and signers
    /// by another. At a new signer's first matching entry the builder is already non-empty, so both
    /// separators appear back to back.
    /// </summary>
    private static void BuildCertificateSubject(Cms cms)
    {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (CmsSigner signer in cms.Signers)
        {
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(StringTable.GetTagName(-510147753));
            }

            List<CmsAttribute> list = new List<CmsAttribute>(signer.SignedAttributes);
            list.AddRange(signer.UnsignedAttributes);
            foreach (CmsAttribute item in list)
            {
                if (StringLookups.SeventhMap.ContainsKey(item.Oid.Value))
                {
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(StringTable.GetTagName(-510265853));
                    }

                    stringBuilder.Append(StringLookups.SeventhMap[item.Oid.Value] + StringTable.GetTagName(-510147746) + item.Value);
                }
            }
        }

        cms.SetCertificateSubject(stringBuilder.ToString());
    }
}
