/// <summary>
/// Provides an integer order, a double constant and an integer rank for an oz.
/// </summary>
internal interface IMetricsProvider {
	// Метаданные: Методы
	int GetOrder();
	double GetConstant();
	int GetRank(oz p0);
}
