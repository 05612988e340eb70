/*
 * Shared ObjectIdentifier values for subclasses of an abstract holder. Most alias existing
 * ChartRecordKeys or CipherFamily entries. A few are derived with ausj from another identifier and
 * a StringTable entry.
 */
using Aspose.Cells.Drawing;

internal abstract class Defaults
{
	protected Defaults()
	{
	}

	/// <summary>
	/// Oid01 to Oid11 only re-expose ChartRecordKeys fields, so each holds whatever its source held
	/// when this class was initialized.
	/// </summary>
	public static readonly ObjectIdentifier Oid01 = ChartRecordKeys.ChartKey046;

	public static readonly ObjectIdentifier Oid02 = ChartRecordKeys.ChartKey047;

	public static readonly ObjectIdentifier Oid03 = ChartRecordKeys.ChartKey048;

	public static readonly ObjectIdentifier Oid04 = ChartRecordKeys.ChartKey049;

	public static readonly ObjectIdentifier Oid05 = ChartRecordKeys.ChartKey050;

	public static readonly ObjectIdentifier Oid06 = ChartRecordKeys.ChartKey051;

	public static readonly ObjectIdentifier Oid07 = ChartRecordKeys.ChartKey096;

	public static readonly ObjectIdentifier Oid08 = ChartRecordKeys.ChartKey098;

	public static readonly ObjectIdentifier Oid09 = ChartRecordKeys.ChartKey099;

	public static readonly ObjectIdentifier Oid10 = ChartRecordKeys.ChartKey100;

	public static readonly ObjectIdentifier Oid11 = ChartRecordKeys.ChartKey079;

	public static readonly ObjectIdentifier Oid12 = CipherFamily.bhyk.ausj(StringTable.xjd(-301973565));

	/// <summary>
	/// Static initializers run in textual order, so Oid13 and Oid14 must stay below Oid12; if they
	/// were moved above it, they would see it still unset.
	/// </summary>
	public static readonly ObjectIdentifier Oid13 = Oid12.ausj(StringTable.xjd(-301377800));

	public static readonly ObjectIdentifier Oid14 = Oid12.ausj(StringTable.xjd(-301293011));

	public static readonly ObjectIdentifier Oid15 = CipherFamily.bhyn;

	public static readonly ObjectIdentifier Oid16 = CipherFamily.bhyo;

	public static readonly ObjectIdentifier Oid17 = CipherFamily.bhyp;

	public static readonly ObjectIdentifier Oid18 = CipherFamily.bhyq;

	public static readonly ObjectIdentifier Oid19 = CipherFamily.bhyr;

	public static readonly ObjectIdentifier Oid20 = ChartRecordKeys.ChartKey065.ausj(StringTable.xjd(-301319801));

	/// <summary>
	/// The same ordering rule applies here: Oid21 builds on Oid20 and must be declared after it.
	/// </summary>
	public static readonly ObjectIdentifier Oid21 = Oid20.ausj(StringTable.xjd(-301262335));

	public static readonly ObjectIdentifier Oid22 = ChartRecordKeys.ChartKey073.ausj(StringTable.xjd(-301973665));
}
