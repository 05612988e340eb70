/*
 * Holds three public settings that a new instance starts at Enabled, Final and Private.
 */
namespace Aspose.Cells;

internal sealed class DefaultStyle
{
	public CipherStatus mode;

	public CryptoStep kind;

	public KeyKind weight;

	internal DefaultStyle()
	{
		mode = CipherStatus.Enabled;
		kind = CryptoStep.Final;
		weight = KeyKind.Private;
	}
}
