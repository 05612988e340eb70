/*
 * Log with a version and a payload, commit, rollback, and reset with or without an int, plus store
 * or append of an object under one or two strings.
 */
namespace DraneZo
{
	internal interface ITransactionLog
	{
		long GetVersion();

		object GetPayload();

		void Reset();

		void Reset(int p0);

		void Commit();

		void Rollback();

		void Store(object p0, string p1);

		void Store(object p0, string p1, string p2);

		void Append(object p0, string p1);

		void Append(object p0, string p1, string p2);
	}
}
