using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(322)]
    internal class ResourceFinder : ILicenseDataManager
    {
        private readonly string _extension;

        private ResourcePointer _cachedResourcePointer;

        public ResourceFinder(string extension)
        {
            _extension = extension;
        }

        private ResourcePointer RPtr
        {
            get
            {
                if (_cachedResourcePointer == null)
                {
                    try
                    {
                        _cachedResourcePointer = FindResource();
                    }
                    catch (Exception e)
                    {
                        Log.Write(e.ToString());
                    }
                }

                return _cachedResourcePointer;
            }
        }

        public bool IsLicensePresent()
        {
            return RPtr != null;
        }

        public string Load()
        {
            ResourcePointer resource = RPtr;
            if (resource == null)
                throw new Exception(String.Format(Resources.LicenseResourceNotFound, _extension));

            using (Stream stream = resource.GetStream())
            {
                using (var sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        private ResourcePointer FindResource()
        {
            var assembly_result = FindResourceFromLoadedAssembly();
            if (assembly_result != null)
                return assembly_result;

            return null;
        }

        private ResourcePointer FindResourceFromLoadedAssembly()
        {
            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            return Find(loadedAssemblies);
        }

        private ResourcePointer Find(Assembly[] loadedAssemblies)
        {
            foreach (Assembly assembly in loadedAssemblies)
            {
                ResourcePointer pointer = Find(assembly);
                if (pointer != null)
                    return pointer;
            }

            return null;
        }

        private ResourcePointer Find(Assembly assembly)
        {
            string[] names = GetResourceNames(assembly);
            var lNames = new List<string>(names);
            string key = lNames.Find(FileName);

            if (!String.IsNullOrEmpty(key))
            {
                return new ResourcePointer(assembly, key);
            }

            return null;
        }

        private string[] GetResourceNames(Assembly assembly)
        {
            string[] names = {};
            if (!IsDynamic(assembly))
            {
                ErrorHandling.NoThrow(() => names = assembly.GetManifestResourceNames());
            }

            return names;
        }

        private bool IsDynamic(Assembly assembly)
        {
            return assembly.IsDynamic;
        }

        private bool FileName(string item)
        {
            return item.EndsWith(_extension);
        }
    }
}
