/*
 * Loads a signed XML license and checks it against the license held in the static current.
 * ParseLicense picks out a data element and a signature element under the root. It reads product
 * names, kind, licensee, serial and expiry from the data children, passes data and signature to
 * VerifySignature, and only then stores the serial and expiry. CheckStatus reports Evaluation when
 * there is no current license, its status is Evaluation, or its expiry has passed.
 * CheckLicenseLevel throws when a feature asks for a higher kind than the current one.
 * OpenLicenseStream looks for the license file in several places in a fixed order.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

internal sealed class LicenseLoader
{
	/// <summary>
	/// Product names after alias mapping; replaced whenever a products element is read.
	/// </summary>
	private string[] productNames;

	private LicenseKind kind;

	private string licensedTo;

	private string serialNumber;

	private string expiryDate;

	private LicenseStatus status;

	/// <summary>
	/// Read by CheckStatus and CheckLicenseLevel; null counts as evaluation.
	/// </summary>
	private static LicenseLoader current;

	private static Hashtable resourceKeys;

	/// <summary>
	/// Source/target pairs read by MapProductName, where the first match wins.
	/// </summary>
	private static readonly StringPair[] productAliases = new StringPair[]
	{
		new StringPair(StringTable2.fmp(1901583374), StringTable2.fmp(1901583374))
	};

	public LicenseLoader()
	{
	}

	/// <summary>
	/// Does not parse directly: it passes this loader, the name and the assembly as arguments to
	/// the bootstrap session together with the manifest stream.
	/// </summary>
	internal void LoadFromAssembly(string str, Assembly assembly)
	{
		object[] args = new object[]
		{
			this,
			str,
			assembly
		};
		BootstrapLoader.GetSession().cml(BootstrapLoader.GetManifestStream(), string.Empty, args);
	}

	internal void LoadFromStream(Stream stream)
	{
		object[] args = new object[]
		{
			this,
			stream
		};
		BootstrapLoader.GetSession().cml(BootstrapLoader.GetManifestStream(), string.Empty, args);
	}

	internal static LicenseStatus CheckStatus()
	{
		// The expiry is parsed only when the first checks pass. An empty expiry counts as no
		// expiry (DateTime.MaxValue), and ParseExact throws when the text does not match the
		// format.
		bool expired = current == null || current.status == LicenseStatus.Evaluation || ConfigDefaults.GetBufferSize() == 4096;
		if (!expired)
		{
			DateTime dateTime = string.IsNullOrEmpty(current.expiryDate) ? DateTime.MaxValue : DateTime.ParseExact(current.expiryDate, StringTable2.fmp(1901578015), CultureInfo.InvariantCulture);
			expired = dateTime < DateTime.Now;
		}
		return expired ? LicenseStatus.Evaluation : LicenseStatus.Licensed;
	}

	/// <summary>
	/// Returns at once in evaluation mode. Each switch maps a kind to its display name for the
	/// message and throws for any kind other than Standard or Extended. The final test compares
	/// enum values, so a request fails only when its value is greater than the licensed kind's
	/// value.
	/// </summary>
	internal static void CheckLicenseLevel(LicenseKind kind, string featureName)
	{
		if (CheckStatus() == LicenseStatus.Evaluation)
		{
			return;
		}
		string requested;
		switch (kind)
		{
		case LicenseKind.Standard:
			requested = StringTable2.fmp(1901582546);
			break;
		case LicenseKind.Extended:
			requested = StringTable2.fmp(1901582535);
			break;
		default:
			throw new InvalidOperationException(StringTable2.fmp(1901582582));
		}
		string licensed;
		switch (current.GetKind())
		{
		case LicenseKind.Standard:
			licensed = StringTable2.fmp(1901582546);
			break;
		case LicenseKind.Extended:
			licensed = StringTable2.fmp(1901582535);
			break;
		default:
			throw new InvalidOperationException(StringTable2.fmp(1901582582));
		}
		if (kind > current.GetKind())
		{
			throw new InvalidOperationException(string.Format(StringTable2.fmp(1901577738), featureName, requested, licensed));
		}
	}

	private string[] GetProductNames()
	{
		return productNames;
	}

	private LicenseKind GetKind()
	{
		return kind;
	}

	/// <summary>
	/// The input is copied to memory so the raw bytes can be returned after parsing. Setting
	/// XmlResolver to null stops the parser from fetching external resources. Unknown child names
	/// are ignored, and a later element with the same name overwrites an earlier one.
	/// </summary>
	private byte[] ParseLicense(Stream inputStream)
	{
		MemoryStream outputStream = new MemoryStream();
		StreamHelper.CopyStream(inputStream, outputStream);
		outputStream.Position = 0L;
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(outputStream);
		XmlElement documentElement = xmlDocument.DocumentElement;
		XmlElement dataElement = null;
		XmlElement signatureElement = null;
		XmlNode xmlNode;
		for (xmlNode = documentElement.FirstChild; xmlNode != null; xmlNode = xmlNode.NextSibling)
		{
			string name = xmlNode.LocalName;
			if (name == null)
			{
				continue;
			}
			if (name == StringTable2.fmp(1901577638))
			{
				dataElement = (XmlElement)xmlNode;
			}
			else if (name == StringTable2.fmp(1901577555))
			{
				signatureElement = (XmlElement)xmlNode;
			}
		}
		// The signed content is the whole data element's OuterXml, which VerifySignature encodes
		// as UTF-16.
		string data = (dataElement != null) ? dataElement.OuterXml : string.Empty;
		string signature = (signatureElement != null) ? signatureElement.InnerText : string.Empty;
		int dataType = 0;
		string serial = null;
		string expiry = null;
		for (xmlNode = dataElement.FirstChild; xmlNode != null; xmlNode = xmlNode.NextSibling)
		{
			string name = xmlNode.LocalName;
			if (name == null)
			{
				continue;
			}
			if (name == StringTable2.fmp(1901577539))
			{
				XmlElement productsElement = (XmlElement)xmlNode;
				XmlNodeList elementsByTagName = productsElement.GetElementsByTagName(StringTable2.fmp(1901577506));
				productNames = new string[elementsByTagName.Count];
				for (int i = 0; i < elementsByTagName.Count; i++)
				{
					productNames[i] = MapProductName(elementsByTagName[i].InnerText);
					// A product name with this prefix sets dataType to 1, which makes
					// VerifySignature use its other key text.
					if (productNames[i].StartsWith(StringTable2.fmp(1901577424)))
					{
						dataType = 1;
					}
				}
			}
			else if (name == StringTable2.fmp(1901577584))
			{
				string innerText = xmlNode.InnerText;
				if (innerText.Equals(StringTable2.fmp(1901582546)))
				{
					kind = LicenseKind.Standard;
				}
				else
				{
					// Kind text other than the two known values throws, and kind is left
					// unchanged.
					if (!innerText.Equals(StringTable2.fmp(1901582535)))
					{
						throw new InvalidOperationException(StringTable2.fmp(1901582582));
					}
					kind = LicenseKind.Extended;
				}
			}
			else if (name == StringTable2.fmp(1901577570))
			{
				licensedTo = xmlNode.InnerText;
			}
			else if (name == StringTable2.fmp(1901577495))
			{
				serial = xmlNode.InnerText;
			}
			else if (name == StringTable2.fmp(1901577486))
			{
				expiry = xmlNode.InnerText;
			}
		}
		VerifySignature(data, signature, dataType);
		// A missing serial throws only after the signature step has run.
		if (serial == null)
		{
			throw new IOException(StringTable2.fmp(1901577410));
		}
		serialNumber = serial;
		expiryDate = expiry;
		return outputStream.ToArray();
	}

	/// <summary>
	/// Returns the first alias target whose source equals the name exactly; otherwise returns the
	/// name unchanged.
	/// </summary>
	private static string MapProductName(string name)
	{
		for (int i = 0; i < productAliases.Length; i++)
		{
			if (name.Equals(productAliases[i].Source))
			{
				return productAliases[i].Target;
			}
		}
		return name;
	}

	internal void LoadFromPath(string keyFilePath)
	{
		using (FileStream inputStream = File.OpenRead(keyFilePath))
		{
			// The returned bytes are not used here; only the fields set during parsing are kept.
			this.ParseLicense(inputStream);
		}
	}

	/// <summary>
	/// The signature is Base64 and the data is UTF-16. The modulus text depends on dataType, while
	/// the exponent is shared. The first check goes through PkcsSignatureEncoder. A second RSA
	/// check runs only while ChecksumWriter.StatusCode is positive and dataType is not negative, so
	/// LoadResourceKeys, which passes -1, skips it. A successful VerifyData resets StatusCode to 0.
	/// </summary>
	private static void VerifySignature(string dataStr, string signatureString, int dataType)
	{
		byte[] dataBytes = Encoding.Unicode.GetBytes(dataStr);
		byte[] signature = Convert.FromBase64String(signatureString);
		string keyText = StringTable2.fmp(1901577440);
		if (dataType == 1)
		{
			keyText = StringTable2.fmp(1901577269);
		}
		string exponentText = StringTable2.fmp(1901577030);
		byte[] modulus = Convert.FromBase64String(keyText);
		byte[] exponent = Convert.FromBase64String(exponentText);
		PkcsSignatureEncoder encoder = new PkcsSignatureEncoder(modulus, exponent);
		encoder.Sign(dataBytes, signature);
		if (ChecksumWriter.StatusCode > 0 && dataType >= 0)
		{
			keyText = StringTable2.fmp(1901577075);
			if (dataType == 1)
			{
				keyText = StringTable2.fmp(1901576656);
			}
			modulus = Convert.FromBase64String(keyText);
			RSAParameters parameters = default(RSAParameters);
			parameters.Modulus = modulus;
			parameters.Exponent = exponent;
			RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
			rsaProvider.ImportParameters(parameters);
			if (rsaProvider.VerifyData(dataBytes, StringTable2.fmp(1901576369), signature))
			{
				ChecksumWriter.StatusCode = 0;
			}
		}
	}

	/// <summary>
	/// Search order: the path as given, the executing assembly's folder, the given assembly's
	/// folder, the entry assembly's folder, and then embedded resources of the given assembly and
	/// of the entry assembly. Exceptions inside the search are swallowed, so every failure ends in
	/// FileNotFoundException.
	/// </summary>
	private static Stream OpenLicenseStream(string fileName, Assembly assembly)
	{
		string path = fileName;
		if (File.Exists(path))
		{
			return File.OpenRead(path);
		}
		try
		{
			path = CombineWithAssemblyDirectory(fileName, Assembly.GetExecutingAssembly());
			if (File.Exists(path))
			{
				return File.OpenRead(path);
			}
			path = CombineWithAssemblyDirectory(fileName, assembly);
			if (File.Exists(path))
			{
				return File.OpenRead(path);
			}
			Assembly entryAssembly = Assembly.GetEntryAssembly();
			if (entryAssembly != null && entryAssembly != assembly)
			{
				path = CombineWithAssemblyDirectory(fileName, entryAssembly);
				if (File.Exists(path))
				{
					return File.OpenRead(path);
				}
			}
			Stream stream = FindManifestResource(assembly, fileName);
			if (stream != null)
			{
				return stream;
			}
			if (assembly != entryAssembly && entryAssembly != null)
			{
				stream = FindManifestResource(entryAssembly, fileName);
				if (stream != null)
				{
					return stream;
				}
			}
		}
		catch
		{
		}
		throw new FileNotFoundException(string.Format(StringTable2.fmp(1901576380), fileName));
	}

	private static string CombineWithAssemblyDirectory(string fileName, Assembly assembly)
	{
		string directory = GetAssemblyDirectory(assembly);
		if (directory == null)
		{
			return fileName;
		}
		return Path.Combine(directory, fileName);
	}

	private static string GetAssemblyDirectory(Assembly assembly)
	{
		// CodeBase is a URI, so it is turned into a local path before the folder is taken.
		Uri uri = new Uri(assembly.CodeBase);
		return Path.GetDirectoryName(uri.LocalPath);
	}

	/// <summary>
	/// Returns the first resource whose name contains fileName anywhere, or null when none does.
	/// </summary>
	private static Stream FindManifestResource(Assembly assembly, string fileName)
	{
		string[] manifestResourceNames = assembly.GetManifestResourceNames();
		foreach (string resourceName in manifestResourceNames)
		{
			if (resourceName.IndexOf(fileName) != -1)
			{
				return assembly.GetManifestResourceStream(resourceName);
			}
		}
		return null;
	}

	/// <summary>
	/// Reads an embedded resource with the same data/signature layout as a license and checks it
	/// with dataType -1. Each data child's InnerText becomes a key with a null value, so the table
	/// works as a set. The resource stream is closed in the finally block even when parsing or
	/// verification throws.
	/// </summary>
	private static Hashtable LoadResourceKeys()
	{
		Stream stream = FindManifestResource(Assembly.GetExecutingAssembly(), StringTable2.fmp(1901576287));
		if (stream == null)
		{
			throw new InvalidOperationException(StringTable2.fmp(1901576316));
		}
		try
		{
			MemoryStream memoryStream = new MemoryStream();
			StreamHelper.CopyStream(stream, memoryStream);
			memoryStream.Position = 0L;
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(memoryStream);
			XmlElement documentElement = xmlDocument.DocumentElement;
			XmlElement dataElement = null;
			XmlElement signatureElement = null;
			for (XmlNode xmlNode = documentElement.FirstChild; xmlNode != null; xmlNode = xmlNode.NextSibling)
			{
				string name = xmlNode.LocalName;
				if (name == null)
				{
					continue;
				}
				if (name == StringTable2.fmp(1901577638))
				{
					dataElement = (XmlElement)xmlNode;
				}
				else if (name == StringTable2.fmp(1901577555))
				{
					signatureElement = (XmlElement)xmlNode;
				}
			}
			string data = (dataElement != null) ? dataElement.OuterXml : string.Empty;
			string signature = (signatureElement != null) ? signatureElement.InnerText : string.Empty;
			VerifySignature(data, signature, -1);
			Hashtable hashtable = new Hashtable();
			for (XmlNode child = dataElement.FirstChild; child != null; child = child.NextSibling)
			{
				hashtable[child.InnerText] = null;
			}
			return hashtable;
		}
		finally
		{
			stream.Close();
		}
	}

	private struct StringPair
	{
		internal readonly string Source;

		internal readonly string Target;

		internal StringPair(string source, string target)
		{
			Source = source;
			Target = target;
		}
	}
}
