/*
 * Lets a registration stand in for another type; TRegistrationType must derive from or implement
 * TService.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using DraneZo.Security;
using DraneZo.Facades;
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Forms;
using DraneZo.Operators;

internal interface IRegistrationRule<TService>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : TService;
}
