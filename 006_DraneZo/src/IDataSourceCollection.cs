/// <summary>
/// Inputs is a List&lt;T&gt;; AddInput is the declared way to append.
/// </summary>
internal interface IDataSourceCollection {
	// Метаданные: Свойства
	System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Inputs { get; }
	// Метаданные: Методы
	void AddInput(DraneZo.LowCode.IDataSource p0);
}
