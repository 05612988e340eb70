/// <summary>
/// Mutable box with top, left, right, bottom and width integers plus a name, each exposed as a
/// get/set pair.
/// </summary>
internal interface IBoxMetrics {
int GetTop();
void SetTop(int p0);
int GetLeft();
void SetLeft(int p0);
int GetRight();
void SetRight(int p0);
int GetBottom();
void SetBottom(int p0);
int GetWidth();
void SetWidth(int p0);
string GetName();
void SetName(string p0);
}
