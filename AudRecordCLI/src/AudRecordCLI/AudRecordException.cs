using System;

namespace AudRecordCLI
{
    /// <summary>
    /// A failure of the recording engine: its text, and its HRESULT in HResult.
    /// </summary>
    public class AudRecordException : Exception
    {
        public AudRecordException(string message, int hr)
            : base(message)
        {
            // The engine's code is kept alongside the text, so callers and tests can check both.
            this.HResult = hr;
        }
    }
}
