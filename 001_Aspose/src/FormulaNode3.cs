/*
 * Node in a tree that collapses itself into one string. Flatten looks up each operand's node by
 * key in the shared table, flattens it recursively and keeps up to three parts by operand kind. It
 * joins the parts with ';' and ends with either its own literal or '@'. The result replaces
 * Literal and Operands is cleared, so later calls, including those from other parents that share
 * the node, return the cached text.
 */
using System;
using System.Collections;
using System.Reflection.Emit;
using System.Security;
using System.Text;

internal sealed class FormulaNode3
{
	internal string Literal;

	internal string Name;

	internal ArrayList Operands;

	internal FormulaNode3(string literal, string name, ArrayList operands)
	{
		Literal = literal;
		Name = name;
		Operands = operands;
	}

	internal string Flatten(Hashtable nodes)
	{
		// A node without operands, or one already flattened, returns its literal as it is.
		if (Operands == null || Operands.Count == 0)
		{
			return Literal;
		}
		// The first operand kind adds 1 to weight, the second adds 2, and the third and fourth add
		// 1 each. An operand whose key finds no node adds nothing.
		int weight = 0;
		string firstPart = null;
		string secondPart = null;
		string thirdPart = null;
		for (int i = 0; i < Operands.Count; i++)
		{
			eij operand = (eij)Operands[i];
			if (operand.arjh.Equals(StringTable.xjd(-301321087)))
			{
				FormulaNode3 node = (FormulaNode3)nodes[operand.arji];
				if (node != null)
				{
					// The first two kinds both write firstPart, so the later operand of either
					// kind wins.
					firstPart = node.Flatten(nodes);
					weight++;
				}
			}
			else if (operand.arjh.Equals(StringTable.xjd(-301321070)))
			{
				FormulaNode3 node2 = (FormulaNode3)nodes[operand.arji];
				if (node2 != null)
				{
					firstPart = node2.Flatten(nodes);
					weight += 2;
				}
			}
			else if (operand.arjh.Equals(StringTable.xjd(-301320975)))
			{
				FormulaNode3 node3 = (FormulaNode3)nodes[operand.arji];
				if (node3 != null)
				{
					secondPart = node3.Flatten(nodes);
					weight++;
				}
			}
			else if (operand.arjh.Equals(StringTable.xjd(-301320991)))
			{
				FormulaNode3 node4 = (FormulaNode3)nodes[operand.arji];
				if (node4 != null)
				{
					thirdPart = node4.Flatten(nodes);
					weight++;
				}
			}
		}
		StringBuilder stringBuilder = new StringBuilder();
		bool flag = false;
		if (firstPart != null)
		{
			stringBuilder.Append(firstPart);
			flag = true;
		}
		if (secondPart != null)
		{
			if (flag)
			{
				stringBuilder.Append(';');
			}
			else
			{
				flag = true;
			}
			stringBuilder.Append(secondPart);
		}
		if (thirdPart != null)
		{
			if (flag)
			{
				stringBuilder.Append(';');
			}
			else
			{
				flag = true;
			}
			stringBuilder.Append(thirdPart);
		}
		if (flag)
		{
			stringBuilder.Append(';');
		}
		// Parts A (second kind, weight 2) and B (third kind, weight 1) give weight 3 and the text
		// "A;B;@". Part A alone from the first kind gives "A;" followed by the literal.
		if (weight < 3)
		{
			stringBuilder.Append(Literal);
		}
		else
		{
			stringBuilder.Append('@');
		}
		Literal = stringBuilder.ToString();
		Operands = null;
		return Literal;
	}
}
