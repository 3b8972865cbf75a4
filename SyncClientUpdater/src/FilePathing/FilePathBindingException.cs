/*
 * Reports a path string that could not be bound, optionally with the path type it was meant for,
 * and builds its Message from both. Constructors taking an inner exception reuse that exception's
 * message as the base message.
 */
using System;

namespace SyncClientUpdater.FilePathing
{
    public class FilePathBindingException : Exception
    {
        public FilePathBindingException(string filePathString, string message)
            : base(message)
        {
            FilePathString = filePathString;
        }

        public FilePathBindingException(string filePathString, Type context, string message)
            : base(message)
        {
            FilePathString = filePathString;
            Context = context;
        }

        public FilePathBindingException(string filePathString, Exception innerException)
            : base(innerException.Message, innerException)
        {
            FilePathString = filePathString;
        }

        public FilePathBindingException(
            string filePathString,
            Type context,
            Exception innerException
        )
            : base(innerException.Message, innerException)
        {
            FilePathString = filePathString;
            Context = context;
        }

        public override string Message
        {
            get
            {
                // Example: path 'x', context AbsoluteDirectory and base message 'm' give
                // "FilePathString 'x' (for AbsoluteDirectory) - m"; a null path prints NULL and a
                // missing context is left out.
                var quotedPath = FilePathString is null ? "NULL" : $"'{FilePathString}'";
                var context = Context is null ? string.Empty : $" (for {Context.Name})";

                return $"{nameof(FilePathString)} {quotedPath}{context} - {base.Message}";
            }
        }

        public string? FilePathString { get; }

        public Type? Context { get; }
    }
}
