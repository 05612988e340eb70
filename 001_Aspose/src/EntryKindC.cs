/// <summary>
/// Bullet format variant whose default auto-number scheme is AutoNumberScheme.alhu.
/// </summary>
internal sealed class EntryKindC : BulletFormat {
	internal override AutoNumberScheme GetDefaultKind() {
		return AutoNumberScheme.alhu;
	}
}
