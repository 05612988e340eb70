namespace DraneZo
{
	internal interface IReleasable
	{
		/// <summary>
		/// Release takes nothing and returns nothing.
		/// </summary>
		void Release();
	}
}
