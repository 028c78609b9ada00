using System;

namespace Limilabs.FTP.Licensing
{
	[AttributeUsage(AttributeTargets.Assembly, Inherited = true, AllowMultiple = false)]
	[GeneratedCodeLength(15)]
	internal class LicenseFileAttribute : Attribute
	{
		public string Name { get; set; }

		public LicenseFileAttribute(string name)
		{
			Name = name;
		}
	}
}
