/*
 * Exposes license operations such as loading, validating and comparing license data and reading
 * assembly resources. Each method only packs its arguments into an object array and passes them,
 * with a fixed key string, to the invoker from Host together with Host.bmpb(). Instance methods
 * put this first in the array. Void methods go through hkse, while value-returning ones go through
 * hkxk and cast the result. The settings, date, path and instance fields are plain storage with no
 * logic of their own here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace DraneZo;

internal sealed class LicenseHelper
{
	private bool loaded;

	/// <summary>
	/// Static, so a single value is shared by every instance and by the static methods.
	/// </summary>
	internal static bool debugMode;

	internal static readonly Dictionary<string, DocumentOption> handlers;

	internal string[] searchPaths;

	internal string licensePath;

	internal DateTime issuedDate;

	internal DateTime expiryDate;

	internal ndn settings;

	private LicenseInfo licenseInfo;

	/// <summary>
	/// This is the only instance slot, filled solely through SetInstance.
	/// </summary>
	private static LicenseHelper instance;

	internal static erp<string> warnings;

	internal static erp<string> errors;

	internal static readonly KeyPair[] keyPairs;

	/// <summary>
	/// Runs once, before the type's first use, forwarding one call with no arguments. If that call
	/// throws, the exception surfaces as a TypeInitializationException, and every later use of the
	/// type fails the same way.
	/// </summary>
	static LicenseHelper()
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		invoker.hkse(Host.bmpb(), "1#_0PjlGUH", null);
	}

	/// <summary>
	/// This overload adds checkOnly as a fourth argument and uses its own key. The three-argument
	/// overload is therefore a separate call, not a default value for this one.
	/// </summary>
	internal void Dispatch(string condition, Assembly currentAssembly, bool checkOnly)
	{
		Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkse(Host.bmpb(), "QJpl`jlGUQ", new object[4] { this, condition, currentAssembly, checkOnly });
	}

	internal void Dispatch(string condition, Assembly currentAssembly)
	{
		// Sends only this, condition and assembly, without a checkOnly slot.
		Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkse(Host.bmpb(), "cf*pDjlGU]", new object[3] { this, condition, currentAssembly });
	}

	internal static void Initialize()
	{
		Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkse(Host.bmpb(), "`8Tb9jlGUQ", null);
	}

	private static Stream GetResourceStream(string resourceName, Assembly currentAssembly)
	{
		return (Stream)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "1Z@BRjlGTg", new object[2] { resourceName, currentAssembly });
	}

	internal void DispatchStream(Stream data)
	{
		// The stream is passed straight through; nothing here disposes it, so it stays the
		// caller's to close.
		Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkse(Host.bmpb(), "k2G@[jlGTr", new object[2] { this, data });
	}

	internal static ndn GetSettings()
	{
		return (ndn)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "E8fj:jlGT*", null);
	}

	/// <summary>
	/// Uses a different key from GetSettings, so the two may return different ndn objects.
	/// </summary>
	internal static ndn GetDefaultSettings()
	{
		return (ndn)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "+5u8>jlGT+", null);
	}

	internal bool Validate(Stream license_data)
	{
		// The (bool) cast unboxes the result, so a null or non-bool return throws instead of
		// reading as false.
		return (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "MW*UTjlGT)", new object[2] { this, license_data });
	}

	internal static string Decode(string version)
	{
		return (string)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "J)TGIjlGSI", new object[1] { version });
	}

	internal static bool Compare(string version, string product = null)
	{
		// product defaults to null but is still sent, so the array always has two slots.
		return (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "^Z\"54jlGSJ", new object[2] { version, product });
	}

	internal static bool CompareWithOptions(string version, string product, qko options)
	{
		return (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), ":>t6mjlGS]", new object[3] { version, product, options });
	}

	internal static bool CompareBytes(byte[] enc_data, byte[] expectedKeyHash, string encryptionKey)
	{
		return (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "<8llsjlGSd", new object[3] { enc_data, expectedKeyHash, encryptionKey });
	}

	private static Stream ReadResource(string resourceName, Assembly currentAssembly, bool cutResource)
	{
		// cutResource is forwarded unchanged alongside the name and assembly.
		return (Stream)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "N8`gVjlGS*", new object[3] { resourceName, currentAssembly, cutResource });
	}

	private static string GetResourceString(string resourceName, Assembly currentAssembly)
	{
		return (string)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), ".H0=HjlGS5", new object[2] { resourceName, currentAssembly });
	}

	private static string GetAssemblyKey(Assembly currentAssembly)
	{
		return (string)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "gu7;QjlGS6", new object[1] { currentAssembly });
	}

	private static Stream FindResourceStream(Assembly currentAssembly, string resourceName)
	{
		return (Stream)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "B]8\"2jlGS6", new object[2] { currentAssembly, resourceName });
	}

	private static Stream OpenLicenseFile(string resource)
	{
		return (Stream)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "\\)HB,jlGS3", new object[1] { resource });
	}

	/// <summary>
	/// Returns the same erp&lt;string&gt; type held by the warnings and errors fields.
	/// </summary>
	internal static erp<string> LoadList(string value, qko quantMode)
	{
		return (erp<string>)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "]A_f0jlGS4", new object[2] { value, quantMode });
	}

	/// <summary>
	/// For reference-type results like this, the cast lets null through rather than throwing.
	/// </summary>
	private static XmlNodeList SelectNodes(string xPath)
	{
		return (XmlNodeList)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), ",iReCjlGSC", new object[1] { xPath });
	}

	internal static qko LoadOptions(string quantModeValue)
	{
		return (qko)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "@c?A,jlGSA", new object[1] { quantModeValue });
	}

	private static bool IsFramework(string frameworkName = null)
	{
		// frameworkName defaults to null and is still sent as the single argument.
		return (bool)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "B&_k1jlGUe", new object[1] { frameworkName });
	}

	internal LicenseInfo GetLicenseInfo()
	{
		return this.licenseInfo;
	}

	internal void SetLicenseInfo(LicenseInfo value)
	{
		licenseInfo = value;
	}

	/// <summary>
	/// Returns whatever SetInstance last stored, or null before any call; nothing here creates an
	/// instance.
	/// </summary>
	internal static LicenseHelper GetInstance()
	{
		return instance;
	}

	internal static void SetInstance(LicenseHelper value)
	{
		instance = value;
	}

	/// <summary>
	/// An immutable pair of strings, both fixed by the constructor. The keyPairs array is readonly
	/// only as a reference, so its elements can still be replaced.
	/// </summary>
	internal struct KeyPair
	{
		internal readonly string key;

		internal readonly string value;

		internal KeyPair(string key, string value)
		{
			this.key = key;
			this.value = value;
		}
	}
}
