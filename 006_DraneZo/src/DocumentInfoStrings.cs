/// <summary>
/// Plain holder of five document information strings, all null until set.
/// </summary>
internal struct DocumentInfoStrings
{
public string Title;
public string Author;
public string Subject;
public string Keywords;
public string Creator;
}
