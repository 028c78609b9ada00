/*
 * Connects to a logging library at run time through reflection. Initialize loads the assembly,
 * resolves a manager type and a logger type, calls a static string-taking method on the manager to
 * obtain a logger object and caches a one-object method of the logger type. Info then invokes that
 * cached method with each message.
 */
using System;
using System.Reflection;

namespace Limilabs.FTP
{
    [ClassId(235)]
    class Log4NetLogger : LogWriter
    {
        const string AssemblyName = "log4net";
        const string LoggerName = "Ftp.dll";

        object logger;
        MethodInfo infoMethod;

        /// <summary>
        /// Any exception, including a failed load or a missing method, makes it return false; use
        /// Info only after a true result, since logger and infoMethod stay null until then.
        /// </summary>
        public bool Initialize() {
            try {
                Assembly assembly = Assembly.Load( StringDecryptor.Decrypt( "o3y81wuJow7ksSiiMQBzYA==" ) );
                if ( assembly == null )
                    return false;

                Type logManager = assembly.GetType( StringDecryptor.Decrypt( "JngIhDNrU3x3213klVrpvHOPfUS7mcOxTlXzkixeDHU=" ) );
                Type loggerType = assembly.GetType( StringDecryptor.Decrypt( "TU4TbP1acB3Cnb3Q1JelodNK7WpqVJ+eOCYakSIQ7NI=" ) );

                if ( logManager == null || loggerType == null )
                    return false;

                MethodInfo method = logManager.GetMethod( StringDecryptor.Decrypt( "HTQFMkZt10j1XT9h9ghZfw==" ), new Type[] { typeof( string ) } );
                logger = method.Invoke( null, new object[] { StringDecryptor.Decrypt( "5lplqebcWXONKAehE4qA0Q==" ) } );

                infoMethod = loggerType.GetMethod( StringDecryptor.Decrypt( "vXZy91G3zV0SR8HgJvCsvg==" ), new Type[] { typeof( object ) } );

                return true;
            }
            catch {
                return false;
            }
        }

        public void Info(string message) {
            infoMethod.Invoke( logger, new object[] { message } );
        }
    }
}
