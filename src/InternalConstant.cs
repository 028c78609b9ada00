using Limilabs.FTP;

internal class InternalConstant : BasicConstant
{
	private InternalConstant(string name)
		: base(name)
	{
	}

	public static InternalConstant Value1 = new InternalConstant(_____0._0("rAJJYeqLJA+aPd2lJAPaVA=="));

	public static InternalConstant Value2 = new InternalConstant(_____0._0(""));

	public static InternalConstant Value3 = new InternalConstant(_____0._0("dNaoPwtu4i8jWUtgdnPGIg=="));

	public static InternalConstant Value4 = new InternalConstant(_____0._0(""));
}
