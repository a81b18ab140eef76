/*
 * Exception types for the ModuleSupport namespace: a module-load failure with an optional prefix
 * for nested errors, and a general exception. Each type has message, message-with-inner and
 * serialization constructors, so both can be serialized.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;

#pragma warning disable 0169 // remove warning that a field is never used.

namespace ModuleSupport 
{
  [Serializable]
  class ModuleLoadException : System.Exception
  {
    /// <summary>
    /// Text that can be put in front of a message when a second exception follows the first load
    /// failure.
    /// </summary>
    public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

    protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException) { }
    public ModuleLoadException(string message) : base(message) { }
  }

  [Serializable]
  class Exception : System.Exception
  {
    protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    public Exception(string message, System.Exception innerException) : base(message, innerException) { }
    public Exception(string message) : base(message) { }
  }
}
