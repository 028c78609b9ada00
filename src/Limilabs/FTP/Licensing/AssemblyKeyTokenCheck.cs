using System;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(73)]
    internal static class AssemblyKeyTokenCheck
    {
        internal static byte[] GetActualToken()
        {
            return ConventionProperties.CurrentAssembly().GetName().GetPublicKeyToken();
        }

        internal static byte[] GetExpectedToken()
        {
            return Convert.FromBase64String(Resources.KeyTokenCheckToken);
        }

        public static void Verify()
        {
            for (int i = 0; i < _expectedToken.Length; i++)
            {
                if (_expectedToken[i] != _actualToken[i])
                    throw _tamperException;
            }
        }

        private static readonly byte[] _actualToken = GetActualToken();

        private static readonly byte[] _expectedToken = GetExpectedToken();

        private static readonly Exception _tamperException = new Exception(Resources.KeyTokenCheckError);
    }
}
