/*
 * Wraps a structure that ConversionHelpers.ParseCertificate reads from a byte array or stream, and
 * exposes its parts through getters. Two keyed trees are built on first use and cached: extensions
 * from the alternate operands and policies from the extra operands. FindSingleValue is the shared
 * lookup, and GetSubjectKeyIdentifier and VerifySignatureAlgorithm both read through it. They
 * throw ProcessingException7 when the data breaks its rules.
 */
using System.IO;

internal sealed partial class CertificateReader
{
	private readonly SequenceWrapper3 rawData;

	private readonly FormulaRecord2 certificate;

	private readonly SourceWrapper2 keyInfo;

	private readonly ExternalLinks context;

	/// <summary>
	/// Null also marks "not loaded yet", so when the certificate has no alternate operands the
	/// check in LoadExtensionsTree runs again on every call and still returns null.
	/// </summary>
	private KeyedEntries extensions;

	private KeyedEntries policies;

	/// <summary>
	/// Both public constructors only parse their input and forward the parsed result through
	/// this(...).
	/// </summary>
	public CertificateReader(byte[] buffer)
		: this(ConversionHelpers.ParseCertificate(buffer))
	{
	}

	public CertificateReader(Stream stream)
		: this(ConversionHelpers.ParseCertificate(stream))
	{
	}

	public FormulaRecord2 GetCertificate()
	{
		return certificate;
	}

	public SourceWrapper2 GetKeyInfo()
	{
		return keyInfo;
	}

	public byte[] GetPublicKeyBytes()
	{
		return ArrayCopier.Clone(certificate.GetLocation().GetContent());
	}

	public FunctionWrapper GetSignatureInfo()
	{
		return certificate.GetLeftRef();
	}

	public string GetAlgorithmName()
	{
		return GetSignatureInfo().GetExpression().GetId();
	}

	public ExternalLinks GetContext()
	{
		return context;
	}

	public SequenceWrapper3 GetRawData()
	{
		return rawData;
	}

	public KeyedEntries GetExtensions()
	{
		return LoadExtensionsTree();
	}

	public KeyedEntries LoadExtensionsTree()
	{
		if (extensions == null)
		{
			extensions = ((certificate.GetAlternateOperands() != null) ? RendererExtensions.AsRenderer(certificate.GetAlternateOperands()) : null);
		}
		return extensions;
	}

	public KeyedEntries GetPolicies()
	{
		return LoadPoliciesTree();
	}

	public KeyedEntries LoadPoliciesTree()
	{
		if (policies == null)
		{
			policies = ((certificate.GetExtraOperands() != null) ? RendererExtensions.AsRenderer(certificate.GetExtraOperands()) : null);
		}
		return policies;
	}

	public byte[] GetSignatureBytes()
	{
		return rawData.ToBytes();
	}

	public byte[] GetSubjectKeyIdentifier()
	{
		WritableContent content = FindSingleValue(PresetStyles.DefaultBodyStyle, StringTable.GetString(-301788793));
		if (content == null)
		{
			// A missing value is an error only when an extensions tree can exist; with no
			// alternate operands the result is simply null.
			if (certificate.GetAlternateOperands() != null)
			{
				throw new ProcessingException7(StringTable.GetString(-301788694));
			}
			return null;
		}
		if (!(content is BodyBlock block))
		{
			throw new ProcessingException7(StringTable.GetString(-301788816));
		}
		return ArrayCopier.Clone(block.GetContent());
	}

	private WritableContent FindSingleValue(ObjectIdentifier key, string name)
	{
		KeyedEntries policyEntries = LoadPoliciesTree();
		// A key found among the policies is rejected before the extensions are searched at all.
		if (policyEntries != null && policyEntries.ContainsKey(key))
		{
			throw new ProcessingException7(StringTable.GetString(-301787478) + name + StringTable.GetString(-301787481));
		}
		KeyedEntries extensionEntries = LoadExtensionsTree();
		if (extensionEntries == null)
		{
			return null;
		}
		Asn1Vector values = extensionEntries.GetValues(key);
		switch (values.Count)
		{
		case 0:
			return null;
		case 1:
		{
			// The lone entry is cast to ConnectorPair, so any other entry type throws
			// InvalidCastException; its second part must hold exactly one element, which becomes
			// the result.
			Chain chain = ((ConnectorPair)values[0]).GetSecond();
			if (chain.Count != 1)
			{
				throw new ProcessingException7(StringTable.GetString(-301787411) + name + StringTable.GetString(-301787420));
			}
			return chain[0];
		}
		default:
			throw new ProcessingException7(StringTable.GetString(-301787608) + name + StringTable.GetString(-301787573));
		}
	}

	private void VerifySignatureAlgorithm()
	{
		WritableContent content = FindSingleValue(PresetStyles.DefaultTotalStyle, StringTable.GetString(-301787206));
		if (content != null)
		{
			EitherOperand operand = EitherOperand.FromObject(content);
			// The value must match both the certificate's right reference and its left reference;
			// the right one is checked first, so a value wrong in both throws the first message.
			if (!ConversionHelpers.AreEquivalent(operand.GetRequiredOperand(), certificate.GetRightRef()))
			{
				throw new ProcessingException7(StringTable.GetString(-301787232));
			}
			if (!ConversionHelpers.AreEquivalent(operand.GetTagTwoOperand(), certificate.GetLeftRef()))
			{
				throw new ProcessingException7(StringTable.GetString(-301787168));
			}
		}
	}
}
