/// <summary>
/// Supplies a builder preset with version 1, instance 0, record type 61449 and length 16, and
/// builds a new record from a fresh builder on each Build call.
/// </summary>
internal sealed class DefaultConfig : ConfigProvider
{
	public static ConfigBuilder CreateDefaults()
	{
		ConfigBuilder builder = new ConfigBuilder();
		builder.SetVersion(1);
		builder.SetInstance(0);
		builder.SetRecordType(61449);
		builder.SetLength(16L);
		return builder;
	}

	protected override PackedHeaderRecord Build()
	{
		return CreateDefaults().ToRecord();
	}
}
