/*
 * Three generic registration methods each return the factory itself, so calls can be chained.
 * Their new() constraints require parameterless constructors.
 */
using System.Runtime.InteropServices;
using System.Security;

[ComVisible(true)]
[ComType(ExposureLevel.Interface)]
interface IComponentFactory
{
    IComponentFactory Create2<T>() where T : qgx, new();
    IComponentFactory CreateProfile<T>() where T : ColorProfileBase, new();
    IComponentFactory Create<T>() where T : kuq, new();
}
