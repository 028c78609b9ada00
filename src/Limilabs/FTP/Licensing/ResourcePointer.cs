using System.IO;
using System.Reflection;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(48)]
    internal class ResourcePointer
    {
        public Assembly Assembly { get; set; }

        public string Name { get; set; }

        public ResourcePointer(Assembly assembly, string name)
        {
            Assembly = assembly;
            Name = name;
        }

        public Stream GetStream()
        {
            return Assembly.GetManifestResourceStream(Name);
        }
    }
}
