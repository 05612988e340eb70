/*
 * Describes one registration: its instance, service and implementation types, and style.
 */
using System;
using System.Resources;
using DraneZo;

internal interface IServiceLocator
{
    object GetInstance();
    System.Type GetServiceType();
    System.Type GetImplementationType();
    ScalarStyle GetStyle();
}
