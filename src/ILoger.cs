namespace DortaTia
{
    /// <summary>
    /// Logging handed in by the calling program. Severity 1 is an exception, 5 a trace of a request
    /// or reply.
    /// </summary>
    public interface ILoger
    {
        void WriteLog(int severity, string referenceId, string method, string subject, object detail, object request);
    }
}
