/*
 * Creates a SerializerWriter from a given CommandResult.
 */
namespace DraneZo
{
	internal interface IFactoryProvider2
	{
		SerializerWriter CreateFactory(CommandResult p0);
	}
}
