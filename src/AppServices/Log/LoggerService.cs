using System;

namespace HostPreview.AppServices.Log
{
    /// <summary>
    /// Writes each message as a line on standard output.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        public void Info(string message)
        {
            Console.WriteLine(message);
        }
    }
}
