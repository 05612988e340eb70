/// <summary>
/// Four parameterless void actions: Begin, Commit, Rollback and Reset.
/// </summary>
internal interface IStateActions

{
	void Begin();

	void Commit();

	void Rollback();

	void Reset();

}
