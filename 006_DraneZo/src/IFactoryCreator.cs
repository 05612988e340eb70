/*
 * Builds an IResourceStream2 from five string arguments.
 */
using System;

interface IFactoryCreator
{
    IResourceStream2 Create(String first, String second, String third, String fourth, String fifth);
}
