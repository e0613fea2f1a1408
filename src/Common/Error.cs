/*
 * Wraps a conversion failure in a ConvertException. The exception carries an ErrorCode together
 * with the original exception, and that original also becomes its InnerException.
 */
using System;

namespace PrinoVex.Web.Common
{
    public enum ErrorCode
    {
        ConvertFail
    }

    public class Error
    {
        public readonly ErrorCode ErrorCode;
        public readonly Exception Exception;

        public Error(ErrorCode ErrorCode, Exception Exception)
        {
            this.ErrorCode = ErrorCode;
            this.Exception = Exception;
        }
    }

    public class ConvertException : Exception
    {
        public readonly Error Error;

        /// <summary>
        /// Error must not be null, because its Exception is read in the base-constructor call
        /// before this body runs.
        /// </summary>
        public ConvertException(string Message, Error Error) : base(Message, Error.Exception)
        {
            this.Error = Error;
        }
    }
}
