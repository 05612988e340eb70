internal sealed class CodedError : Pair6 {
	private int code;

	public CodedError(int numsig)
		: base(5, 19) {
		code = numsig;
	}

	public int GetCode() {
		return code;
	}
}
