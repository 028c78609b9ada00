using System;
using System.Reflection;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(119)]
    internal class CodeSizeCheck
    {
        static public void Check()
        {
            var methods = typeof(Lic).GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
            int codeSize = 0;
            foreach (var method in methods)
            {
                MethodBody body = method.GetMethodBody();
                if (body != null)
                {
                    int length = body.GetILAsByteArray().Length;
                    codeSize += length;
                }
            }

            var expectedCodeSize = ((GeneratedCodeLength)typeof(Lic).GetCustomAttributes(typeof(GeneratedCodeLength), false)[0]).CodeSize;
            if (codeSize != expectedCodeSize)
                throw new Exception(Resources.CodeSizeMismatch);
        }
    }
}
