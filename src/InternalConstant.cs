/*
 * Defines four fixed named instances of a BasicConstant subtype, each built from a decrypted name
 * during type initialization; the private constructor keeps code outside the class from creating
 * more.
 */
using Limilabs.FTP;

internal class InternalConstant : BasicConstant
{
	private InternalConstant(string name)
		: base(name)
	{
	}

	public static InternalConstant Value1 = new InternalConstant(StringDecryptor.Decrypt("rAJJYeqLJA+aPd2lJAPaVA=="));

	public static InternalConstant Value2 = new InternalConstant(StringDecryptor.Decrypt(""));

	public static InternalConstant Value3 = new InternalConstant(StringDecryptor.Decrypt("dNaoPwtu4i8jWUtgdnPGIg=="));

	public static InternalConstant Value4 = new InternalConstant(StringDecryptor.Decrypt(""));
}
