/*
 * A parser node that builds an ordered set of token decoders and, as each recognised token is
 * dispatched, records its value and category in an Annotation6 emitter. Numeric tokens are also
 * pushed onto a stack of doubles exposed through IDoubleStackHolder. The
 * __n9d2197e2c4a7425accd1acb8 override must run before any dispatch, because it creates the
 * emitter and stack that Dispatch dereferences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

internal sealed class StackMachine : BaseNode, IDoubleStackHolder
{
	
	private Annotation6 emitter;
	private Stack<double> operandStack;
	public StackMachine(EncoderOptions options, BaseNode parent, bool withBranches, bool branchOption)
		: base(options, parent)
	{
		// Byte patterns are built from looked-up strings encoded as ASCII and stored in inherited
		// fields: one pattern in dmeg, nine in dmef.
		dmeg = new byte[][] { Encoding.ASCII.GetBytes(StringTable5.Lookup(-844751364)) };
		dmef = new byte[][] { Encoding.ASCII.GetBytes(StringTable5.Lookup(-844711993)), Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777986)), Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778108)), Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777981)), Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777955)), Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783147)), Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783141)), Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783303)), Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783153)) };
		// CallHandler is added first; the reset override casts dmet()[0] to CallHandler, so any
		// reordering must keep that cast valid.
		List<DecoderBase> list = new List<DecoderBase>();
		list.Add(new CallHandler(this, options.dkul()));
		list.Add(new ReturnHandler(options, this));
		list.Add(new NumberHandler(this, options.dkul()));
		list.Add(new SymbolHandler(this, options.dkul()));
		list.Add(new BalancedTextScanner(this, options.dkul()));
		list.Add(new JumpHandler(options, this));
		list.Add(new AsciiTextSink(this, options.dkul()));
		list.Add(new NumberScanner(this, options.dkul()));
		// BranchHandler is optional, and branchOption is passed only to it; when it is added, it
		// sits just before AsciiTextScanner, which is always last.
		if (withBranches)
		{
			list.Add(new BranchHandler(options, this, branchOption));
		}
		list.Add(new AsciiTextScanner(this, options.dkul()));
		dmeu(list.ToArray());
	}
	
	public Annotation6 GetEmitter()
	{
		return emitter;
	}
	
	public void SetEmitter(Annotation6 value)
	{
		emitter = value;
	}
	
	public Stack<double> OperandStack
	{
		get
		{
			return operandStack;
		}
		set
		{
			operandStack = value;
		}
	}
	
	public override void __n9d2197e2c4a7425accd1acb8()
	{
		// Every reset replaces the emitter and the operand stack, which discards earlier values,
		// before the base reset runs.
		emitter = new Annotation6();
		operandStack = new Stack<double>();
		((CallHandler)dmet()[0]).dmew(true);
		base.__n9d2197e2c4a7425accd1acb8();
	}
	
	protected override void OnTick(int value)
	{
		base.OnTick(value);
	}
	
	/// <summary>
	/// The token is tested against each handler type in turn, and the first match writes its value
	/// through epgc and its category through epge; a token that matches none still reaches
	/// base.Dispatch.
	/// </summary>
	public override void Dispatch(object token)
	{
		CallHandler callHandler;
		AsciiTextSink textSink;
		BalancedTextScanner balancedScanner;
		AsciiTextScanner textScanner;
		NumberHandler numberHandler;
		SymbolHandler symbolHandler;
		NumberScanner numberScanner;
		JumpHandler jumpHandler;
		if ((callHandler = (token as CallHandler)) != null)
		{
			emitter.epga(callHandler.gzyv());
		}
		else if ((textSink = (token as AsciiTextSink)) != null)
		{
			emitter.epgc(textSink.GetText());
			emitter.epge(NumericValue.String);
		}
		else if ((balancedScanner = (token as BalancedTextScanner)) != null)
		{
			emitter.epgc(balancedScanner.GetResult());
			emitter.epge(NumericValue.String);
		}
		else if ((textScanner = (token as AsciiTextScanner)) != null)
		{
			emitter.epgc(textScanner.GetText());
			emitter.epge(NumericValue.String);
		}
		else if ((numberHandler = (token as NumberHandler)) != null)
		{
			emitter.epgc(numberHandler.dwmv());
			emitter.epge(NumericValue.Name);
		}
		else if ((symbolHandler = (token as SymbolHandler)) != null)
		{
			emitter.epgc(symbolHandler.cusp());
			emitter.epge(NumericValue.Name);
		}
		else if ((numberScanner = (token as NumberScanner)) != null)
		{
			emitter.epgc(numberScanner.GetValue());
			emitter.epge(NumericValue.Number);
			// GetValue is called again here, so the stack receives the same double that was just
			// emitted.
			OperandStack.Push(numberScanner.GetValue());
			// When the emitter's epfz result equals a looked-up string, the number is also passed
			// to dkuo; the int cast truncates toward zero, so 3.9 becomes 3.
			if (emitter.epfz() == StringTable5.Lookup(-844777942))
			{
				awna().dkuo((int)numberScanner.GetValue());
			}
		}
		else if ((jumpHandler = (token as JumpHandler)) != null)
		{
			emitter.epgc(jumpHandler.ftef());
			emitter.epge(NumericValue.Jump);
		}
		else
		{
			BranchHandler branchHandler;
			if ((branchHandler = (token as BranchHandler)) != null)
			{
				emitter.epgc(branchHandler.cqaj());
				emitter.epge(NumericValue.Branch);
			}
			else
			{
				ReturnHandler returnHandler;
				if ((returnHandler = (token as ReturnHandler)) != null)
				{
					emitter.epgc(returnHandler.famo());
					emitter.epge(NumericValue.Return);
				}
			}
		}
		// This runs for every token, handled or not, after the emitter has been updated.
		base.Dispatch(token);
	}
}
