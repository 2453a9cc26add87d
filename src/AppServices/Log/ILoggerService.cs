/*
 * Interface through which library code reports informational text; LoggerService prints it to the
 * console.
 */
namespace HostPreview.AppServices.Log
{
    public interface ILoggerService
    {
        void Info(string message);
    }
}
