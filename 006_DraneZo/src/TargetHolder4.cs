/*
 * Holds one Payload4 passed to the constructor and returns it from GetTarget; the readonly field
 * keeps that reference fixed.
 */
using DraneZo;
internal sealed class TargetHolder4{public TargetHolder4(Payload4 target){this.target = target;}internal Payload4 GetTarget()=> target;private readonly Payload4 target;}
