/*
 * An IBuildable that creates an IWindowHost2 for a given DocumentSession2.
 */
using DraneZo.Tagged;
using DraneZo.Facades;
using DraneZo;

internal interface IRecordProvider : IBuildable
{
IWindowHost2 CreateHost(DocumentSession2 token);
}
