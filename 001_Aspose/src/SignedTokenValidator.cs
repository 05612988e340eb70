/*
 * Checks a three-part, dot-separated, base64url token. It decodes header and payload as JSON,
 * picks an RSA public key, verifies a PKCS#1 signature over the SHA-256 hash of the first two
 * encoded parts, then checks issuer, audience and time bounds. Keys come from XML strings given to
 * the constructor (configuredKeys, ordinal lookup) and from a JSON key set that fills
 * publishedKeys, which is consulted first. Validate returns true or throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

internal sealed class SignedTokenValidator {
	private readonly string expectedIssuer;

	private readonly string expectedAudience;

	private readonly Dictionary<string, RSAParameters> configuredKeys;

	private readonly Dictionary<string, RSAParameters> publishedKeys = new Dictionary<string, RSAParameters>();

	private DateTime keysLoadedAt = DateTime.MinValue;

	private DateTime keysRefreshedAt = DateTime.MinValue;

	public SignedTokenValidator(string issuer, string audience, IDictionary<string, string> xmlKeys) {
		expectedIssuer = issuer;
		expectedAudience = audience;
		configuredKeys = new Dictionary<string, RSAParameters>((IEqualityComparer<string>)StringComparer.Ordinal);
		if (xmlKeys != null) {
			foreach (KeyValuePair<string, string> entry in xmlKeys) {
				configuredKeys[entry.Key] = ParseXmlKey(entry.Value);
			}
		}
	}

	public bool Validate(string token, TimeSpan clockSkew) {
		// A null token throws NullReferenceException here.
		string[] parts = token.Split(new char[1]
		{
			'.'
		});
		if (parts.Length != 3) {
			throw new Exception(StringTable.xjd(-301935173));
		}
		string headerJson = Encoding.UTF8.GetString(Base64UrlConverter.DecodeBase64Url(parts[0]));
		string payloadJson = Encoding.UTF8.GetString(Base64UrlConverter.DecodeBase64Url(parts[1]));
		byte[] signature = Base64UrlConverter.DecodeBase64Url(parts[2]);
		// The signed bytes are the ASCII of the first two parts as received, still encoded, joined
		// by the separator string.
		byte[] signedData = Encoding.ASCII.GetBytes(parts[0] + StringTable.xjd(-301356944) + parts[1]);
		Dictionary<string, object> header = (Dictionary<string, object>)JsonSerializer.BindText(headerJson, typeof(Dictionary<string, object>));
		Dictionary<string, object> payload = (Dictionary<string, object>)JsonSerializer.BindText(payloadJson, typeof(Dictionary<string, object>));
		// keyId and algorithm become null when the entry is absent or not a string.
		string keyId = (header.ContainsKey(StringTable.xjd(-301935198)) ? (header[StringTable.xjd(-301935198)] as string) : null);
		string algorithm = (header.ContainsKey(StringTable.xjd(-301935208)) ? (header[StringTable.xjd(-301935208)] as string) : null);
		// The algorithm must equal one fixed string; anything else, including absent, is rejected
		// before any key is chosen.
		if (algorithm != StringTable.xjd(-301935210)) {
			throw new Exception(StringTable.xjd(-301935230) + algorithm);
		}
		RSAParameters key;
		// Key order: published by keyId, configured by keyId, first published, first configured;
		// with no keys at all it throws.
		if (!string.IsNullOrEmpty(keyId) && publishedKeys.ContainsKey(keyId)) {
			key = publishedKeys[keyId];
		} else if (!string.IsNullOrEmpty(keyId) && configuredKeys.ContainsKey(keyId)) {
			key = configuredKeys[keyId];
		} else if (publishedKeys.Count > 0) {
			key = GetFirstKey(publishedKeys);
		} else {
			if (configuredKeys.Count <= 0) {
				throw new Exception(StringTable.xjd(-301935126));
			}
			key = GetFirstKey(configuredKeys);
		}
		if (!VerifySignature(signedData, signature, key)) {
			throw new Exception(StringTable.xjd(-301935158));
		}
		// The issuer entry is cast to string, so a non-string value throws InvalidCastException;
		// comparison is ordinal.
		if (!payload.ContainsKey(StringTable.xjd(-301935310)) || (string)payload[StringTable.xjd(-301935310)] != expectedIssuer) {
			throw new Exception(StringTable.xjd(-301935320));
		}
		if (!payload.ContainsKey(StringTable.xjd(-301935341)) || (string)payload[StringTable.xjd(-301935341)] != expectedAudience) {
			throw new Exception(StringTable.xjd(-301935351));
		}
		long now = GetUnixNow();
		// The expiry entry is required: if absent, the indexer throws KeyNotFoundException.
		long expires = ToUnixSeconds(payload[StringTable.xjd(-301418291)]);
		long notBefore = (payload.ContainsKey(StringTable.xjd(-301935246)) ? ToUnixSeconds(payload[StringTable.xjd(-301935246)]) : 0);
		// Skew is truncated to whole seconds. With expires 1000 and 60 s skew, now 1060 passes and
		// 1061 fails.
		if (now > expires + (long)clockSkew.TotalSeconds) {
			throw new Exception(StringTable.xjd(-301935256));
		}
		// A not-before of 0 or an absent entry disables this check. With not-before 2000 and 60 s
		// skew, now 1939 fails and 1940 passes.
		if (notBefore > 0 && now + (long)clockSkew.TotalSeconds < notBefore) {
			throw new Exception(StringTable.xjd(-301935268));
		}
		return true;
	}

	private static bool VerifySignature(byte[] data, byte[] signature, RSAParameters key) {
		byte[] rgbHash;
		using (SHA256Managed sHA256Managed = new SHA256Managed()) {
			rgbHash = sHA256Managed.ComputeHash(data);
		}
		using (RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider()) {
			rSACryptoServiceProvider.ImportParameters(key);
			RSAPKCS1SignatureDeformatter rSAPKCS1SignatureDeformatter = new RSAPKCS1SignatureDeformatter(rSACryptoServiceProvider);
			// Hash name comes from the string table; the hash itself was computed with SHA-256
			// above.
			rSAPKCS1SignatureDeformatter.SetHashAlgorithm(StringTable.xjd(-301380314));
			return rSAPKCS1SignatureDeformatter.VerifySignature(rgbHash, signature);
		}
	}

	private void LoadKeySet(string json) {
		Dictionary<string, object> dictionary = (Dictionary<string, object>)JsonSerializer.BindText(json, typeof(Dictionary<string, object>));
		if (!dictionary.ContainsKey(StringTable.xjd(-301978950))) {
			return;
		}
		foreach (Dictionary<string, object> item in (ArrayList)dictionary[StringTable.xjd(-301978950)]) {
			// Only entries whose type field equals a fixed string are used; the indexer throws if
			// an entry lacks that field.
			if (!((string)item[StringTable.xjd(-301978953)] != StringTable.xjd(-301978963))) {
				string keyId = item[StringTable.xjd(-301935198)] as string;
				string modulus = item[StringTable.xjd(-301110655)] as string;
				string exponent = item[StringTable.xjd(-301416139)] as string;
				// Entries missing keyId, modulus or exponent are skipped, and a repeated keyId
				// overwrites the earlier key.
				if (keyId != null && modulus != null && exponent != null) {
					publishedKeys[keyId] = new RSAParameters {
						Modulus = Base64UrlConverter.DecodeBase64Url(modulus),
						Exponent = Base64UrlConverter.DecodeBase64Url(exponent)
					};
				}
			}
		}
	}

	private static long ToUnixSeconds(object value) {
		if (value is long) {
			return (long)value;
		}
		if (value is int) {
			return (long)(int)value;
		}
		// Convert.ToInt64 rounds doubles to nearest, ties to even, e.g. 2.5 gives 2.
		if (value is double) {
			return Convert.ToInt64((double)value);
		}
		if (value is string) {
			// Non-numeric strings throw FormatException.
			return long.Parse((string)value);
		}
		return Convert.ToInt64(value);
	}

	private static long GetUnixNow() {
		// Whole seconds since 1970-01-01, truncated.
		TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1);
		return (long)timeSpan.TotalSeconds;
	}

	private static RSAParameters ParseXmlKey(string xml) {
		using (RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider()) {
			rSACryptoServiceProvider.FromXmlString(xml);
			// Only public parameters are exported, so any private parts in the XML are dropped.
			return rSACryptoServiceProvider.ExportParameters(includePrivateParameters: false);
		}
	}

	private static RSAParameters GetFirstKey(Dictionary<string, RSAParameters> keys) {
		// Returns whichever entry the dictionary enumerates first; empty input throws.
		foreach (KeyValuePair<string, RSAParameters> item in keys) {
			return item.Value;
		}
		throw new Exception(StringTable.xjd(-301978981));
	}
}
