/*
 * Represents the server's REST extension and the restart methods it advertises, parsed from
 * space-separated parameter text. RestMethod gives each method a named constant.
 */
using System;
using System.Collections.Generic;

namespace Limilabs.FTP.Client
{
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class RestExtension : FtpExtension
	{
		private List<RestMethod> methods;

		public List<RestMethod> Methods
		{
			get
			{
				return this.methods;
			}
			set
			{
				this.methods = value;
			}
		}

		internal RestExtension()
			: base(StringDecryptor.Decrypt("UZZrq49gd/RL+liYKXR18g=="))
		{
			this.Methods = new List<RestMethod>();
		}

		/// <summary>
		/// Each token split on a single space becomes a RestMethod appended to Methods. Repeated
		/// calls accumulate entries, and consecutive spaces yield empty-named entries.
		/// </summary>
		internal override void Parse(string parameters)
		{
			foreach (string method in parameters.Split(' '))
			{
				this.Methods.Add(new RestMethod(method));
			}
		}
	}
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class RestMethod : BasicConstant
	{
		public static RestMethod Stream = new RestMethod(StringDecryptor.Decrypt(""));

		internal RestMethod(string name)
			: base(name)
		{
		}
	}
}
