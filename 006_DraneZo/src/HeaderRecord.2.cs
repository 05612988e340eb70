/*
 * Models a header record whose tag code is 1760 or 1761, reporting tag kind 17 for 1760 and 33
 * otherwise. Reading checks the stream against a freshly built template and throws FormatException
 * when they do not match.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Concurrent;
using System.Linq;

internal sealed class HeaderRecord : RecordBase3 {
	public static ConfigBuilder CreateTemplate() {
		ConfigBuilder builder = new ConfigBuilder();
		builder.dklr(0);
		builder.dklk(1760);
		builder.dklk(1761);
		builder.dklq(61470);
		return builder;
	}

	public override ConfigBuilder CreateDefault() {
		return CreateTemplate();
	}

	protected override bool IsEndTag() {
		return bral().gnxs() == 1761;
	}

	protected override int GetTagKind() {
		if (bral().gnxs() == 1760) {
			return 17;
		}

		return 33;
	}

	/// <summary>
	/// 1761 is chosen only when brah() and braj() both return non-null; otherwise the code is 1760.
	/// </summary>
	protected override short GetTagCode() {
		if (brah() != null && braj() != null) {
			return 1761;
		}

		return 1760;
	}

	protected override void ReadFrom(System.IO.BinaryReader a) {
		if (!ConfigBuilder.dkls(CreateTemplate(), a)) {
			throw new FormatException(StringTable5.Lookup(-843759484));
		}
	}
}
