/// <summary>
/// Holds a single mutable boolean that callers read and write through Value.
/// </summary>
internal class BooleanFlag
{
	private bool value;

	public bool Value
	{
		get
		{
			return this.value;
		}
		set
		{
			this.value = value;
		}
	}
}
