namespace PrileRex.Common.Utility
{
  using System;
  using System.Globalization;

  /// <summary>
  /// Represents internal application exception.
  /// </summary>
  [Serializable]
  public class VsException : Exception
  {
    /// <summary>
    /// The type of internal error.
    /// </summary>
    private VsErrorType _errorType;

    /// <summary>
    /// The internal error code.
    /// </summary>
    private int _errorCode;

    /// <summary>
    /// The ID of entry being processed.
    /// </summary>
    private Guid _entryId;

    /// <summary>
    /// The name of entry being processed.
    /// </summary>
    private string _entryName;

    /// <summary>
    /// Initializes instance with prefined error type.
    /// </summary>
    /// <param name="errorType">The error type.</param>
    public VsException(VsErrorType errorType)
      : this(errorType, Guid.Empty)
    {
    }

    /// <summary>
    /// Initializes instance with prefined error type and entry ID.
    /// </summary>
    /// <param name="errorType">The error type.</param>
    /// <param name="entryId">The ID of entry.</param>
    public VsException(VsErrorType errorType, Guid entryId)
      : this(errorType, 0, null, entryId, null)
    {
    }

    /// <summary>
    /// Initializes instance with prefined error type and message.
    /// </summary>
    /// <param name="errorType">The error type.</param>
    /// <param name="message">The exception message.</param>
    public VsException(VsErrorType errorType, string message)
      : this(errorType, 0, message, Guid.Empty, null)
    {
    }

    /// <summary>
    /// Initializer instance with custom settings.
    /// </summary>
    /// <param name="errorType">The type of exception.</param>
    /// <param name="errorCode">The internal error code.</param>
    /// <param name="message">The exception message.</param>
    /// <param name="entryId">The ID of entry.</param>
    /// <param name="entryName">The name of entry.</param>
    public VsException(VsErrorType errorType, int errorCode, string message, Guid entryId, string entryName)
      : base(message ?? errorType.ToString())
    {
      // The base message is the given message, or the error type name when it is null, for example
      // "VpnConnect". The shorter constructors default the code to 0, the ID to Guid.Empty and the
      // name to null.
      ErrorCode = errorCode;
      ErrorType = errorType;
      EntryId = entryId;
      EntryName = entryName;
    }

    /// <summary>
    /// Gets ErrorType property.
    /// </summary>
    public VsErrorType ErrorType
    {
      get { return _errorType; }
      // All setters are private, so these values are fixed once the constructor has run.
      private set { _errorType = value; }
    }

    /// <summary>
    /// Gets ErrorCode property.
    /// </summary>
    public int ErrorCode
    {
      get { return _errorCode; }
      private set { _errorCode = value; }
    }

    /// <summary>
    /// Gets EntryId property.
    /// </summary>
    public Guid EntryId
    {
      get { return _entryId; }
      private set { _entryId = value; }
    }

    /// <summary>
    /// Gets EntryName property.
    /// </summary>
    public string EntryName
    {
      get { return _entryName; }
      private set { _entryName = value; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is critical.
    /// </summary>
    public bool IsCritical
    {
      get
      {
        // Critical if the type is one of these six, or if the code is in the range 600 to 1000
        // inclusive, whatever the type. So code 1000 is critical and code 1001 alone is not.
        return
          (ErrorType == VsErrorType.NetworkNotAvailable ||
            ErrorType == VsErrorType.TaskSchedulerLaunch ||
            ErrorType == VsErrorType.VpnConnect ||
            ErrorType == VsErrorType.VpnCreate ||
            ErrorType == VsErrorType.VpnDelete ||
            ErrorType == VsErrorType.VpnDisconnect) ||
            (ErrorCode >= 600 && ErrorCode <= 1000);
      }
    }

    /// <summary>
    /// Converts value to string.
    /// </summary>
    /// <returns>The string represantation of instance.</returns>
    public override string ToString()
    {
      // This gives tab-indented labelled fields, then base ToString with the message and stack
      // trace. A null EntryName prints as an empty value, and an unset ID prints as all zeros.
      const string Template =
                            "\tError Type:  {0}\r\n\tEntry Id:    {1}\r\n\tEntry Name:  {2}\r\n\tError Code:  {3}\r\n\tError Stack Trace: \r\n{4}";
      return string.Format(
                           CultureInfo.InvariantCulture,
                           Template,
                           ErrorType,
                           EntryId,
                           EntryName,
                           ErrorCode,
                           base.ToString());
    }
  }
}
