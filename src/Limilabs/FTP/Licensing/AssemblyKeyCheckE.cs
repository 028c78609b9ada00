using System;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(73)]
    internal static class AssemblyKeyCheckE
    {
        private static readonly byte[] _actualKey;
        private static readonly byte[] _expectedKey;
        private static readonly Exception _tamperException;

        internal static byte[] GetActualKey()
        {
            return ConventionProperties.CurrentAssembly().GetName().GetPublicKey();
        }

        internal static byte[] GetExpectedKey()
        {
            return Convert.FromBase64String(Resources.KeyCheckEKey);
        }

        public static void Verify()
        {
            for (int i = 0; i < _expectedKey.Length; i++)
            {
                if (_expectedKey[i] != _actualKey[i])
                    throw _tamperException;
            }
        }

        static AssemblyKeyCheckE()
        {
            _actualKey = GetActualKey();
            _expectedKey = GetExpectedKey();
            _tamperException = new Exception(Resources.KeyCheckEError.Replace(Resources.KeyCheckEPattern1, Resources.KeyCheckEReplacement1).Replace(Resources.KeyCheckEPattern2, Resources.KeyCheckEReplacement2));
        }
    }
}
