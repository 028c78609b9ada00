/*
 * Contract for receiving informational log messages as text.
 */
namespace Limilabs.FTP
{
    interface LogWriter
    {
        void Info(string message);
    }
}
