/*
 * Parses a mode number from command text and later applies it to a graphics context's image.
 * Accept acts only for modes 0, 1, 2, 4 and 5, so the initial -1, mode 3 and any other value leave
 * the image untouched.
 */
using System;

internal sealed class ModeCommand : NumberFormatterBase
{

    private int mode = -1;

    public ModeCommand() {
    }

    public override String GetKey() {
		return StringDecoder2.GetString(1581197793);
    }

    public int GetValue() {
        return mode;
    }

    public void SetValue(int value) {
        mode = value;
    }

    public override int __nffe9dc188f2578eaab895e81(String str) {
    	// Drops the first two characters and the last one, so "ab12;" gives "12". An empty middle
    	// means mode 0, and non-numeric text makes Int32.Parse throw.
    	string @param = str.Substring(2, str.Length - 1 - 2);
    	if (@param.Length == 0) {
    		mode = 0;
    	}  else {
    		mode = Int32.Parse(@param);
    	}
    	return 0;
    }

    public override void Accept(IGraphicsContext3 apacheAppendable) {
    	switch (mode) {
    		case 0:
    			apacheAppendable.GetImage().dtxx();
    			break;

    		case 1:
    			apacheAppendable.GetImage().dtxy(false);
    			break;

    		case 2:
    			apacheAppendable.GetImage().dtxz();
    			break;

    		case 4:
    			apacheAppendable.GetImage().dtya(false);
    			break;

    		case 5:
    			apacheAppendable.GetImage().dtya(true);
    			break;
    	}
    }

    public override String ToString() {
        return DefaultLabel + StringDecoder2.GetString(1581197819).Replace(StringDecoder2.GetString(1580711850), mode.ToString());
    }
}
