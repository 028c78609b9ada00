/*
 * Defines an inclusive, non-negative integer range. Next hands out its values in round-robin order
 * and wraps back to Min after Max.
 */
using Limilabs.FTP.Licensing;

namespace Limilabs.FTP.Client
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class Range
	{
		private int current;

		private int min;

		private int max;

		public int Min
		{
			get
			{
				return this.min;
			}
			private set
			{
				this.min = value;
			}
		}

		public int Max
		{
			get
			{
				return this.max;
			}
			private set
			{
				this.max = value;
			}
		}

		/// <summary>
		/// Checks that both bounds are non-negative and that min does not exceed max. Equal bounds
		/// are allowed and make Next return that single value every time.
		/// </summary>
		public Range(int min, int max)
		{
			GuardAgainstUtility.IsTrue(min >= 0, StringDecryptor.Decrypt(""));
			GuardAgainstUtility.IsTrue(max >= 0, StringDecryptor.Decrypt(""));
			GuardAgainstUtility.IsTrue(min <= max, StringDecryptor.Decrypt(""));
			this.Min = min;
			this.Max = max;
			this.current = min;
		}

		internal int Next()
		{
			// Returns the current value, then advances it. For Range(5, 7), successive calls give
			// 5, 6, 7, 5.
			int result = this.current++;
			if (this.current > this.Max)
			{
				this.current = this.Min;
			}
			return result;
		}

		public override string ToString()
		{
			return string.Format(StringDecryptor.Decrypt(""), this.Min, this.Max, this.current);
		}
	}
}
