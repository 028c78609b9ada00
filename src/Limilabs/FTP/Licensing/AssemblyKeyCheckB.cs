using System;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(98)]
    internal static class AssemblyKeyCheckB
    {
        internal static byte[] GetActualKey()
        {
            return ConventionProperties.CurrentAssembly().GetName().GetPublicKey();
        }

        internal static byte[] GetExpectedKey()
        {
            return Convert.FromBase64String(Resources.KeyCheckBKey.Replace(Resources.KeyCheckBPattern, Resources.KeyCheckBReplacement));
        }

        public static void Verify()
        {
            for (int i = 0; i < _expectedKey.Length; i++)
            {
                if (_expectedKey[i] != _actualKey[i])
                    throw _tamperException;
            }
        }

        private static readonly byte[] _actualKey = GetActualKey();

        private static readonly byte[] _expectedKey = GetExpectedKey();

        private static readonly Exception _tamperException = new Exception(Resources.KeyCheckBError);
    }
}
