/*
 * Declares a single callback that receives a ParserState to act on.
 */
using DraneZo.Operators;
using DraneZo;

internal interface IAcceptor2
{
void Accept(ParserState p5);
}
