/// <summary>
/// Reports a count, a double ratio, a float scale and text.
/// </summary>
internal interface IMetricSource
{
int GetCount();
double GetRatio();
float GetScale();
string GetText();
}
