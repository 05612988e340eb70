/*
 * Exposes settings, a cache, expression entries, a declarator context, a status and four boolean
 * state flags.
 */
namespace DraneZo
{
	internal interface IEnvironment2
	{
		NodeKind2 GetSettings();

		ExpressionSource GetCache();

		NodeList<Expression4> GetEntries();

		Declarator GetContext();

		bool IsReady();

		bool IsEnabled();

		bool IsActive();

		bool IsValid();

		NodeSequence GetStatus();
	}
}
