using System;
using System.Reflection;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(119)]
    internal class DelayedCodeSizeCheck
    {
        public static void Check()
        {
            Type type = typeof(Lic);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

            MethodInfo[] methods = type.GetMethods(flags);

            int codeLength = 0;
            foreach (MethodInfo method in methods)
            {
                MethodBody body = method.GetMethodBody();
                if (body == null)
                    continue;

                int length = body.GetILAsByteArray().Length;
                codeLength += length;
            }

            object[] attributes = type.GetCustomAttributes(typeof(GeneratedCodeLength), false);
            var attribute = (GeneratedCodeLength)attributes[0];
            int expectedCodeLength = attribute.CodeSize;

            if (codeLength != expectedCodeLength)
                throw new Exception(Resources.DelayedCodeSizeMismatch);
        }
    }
}
