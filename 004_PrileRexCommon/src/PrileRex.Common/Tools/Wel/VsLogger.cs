namespace PrileRex.Common.Tools.Wel
{
  using System;
  using System.Diagnostics;
  using System.Globalization;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using System.Security.Principal;
  using Extensions.System;
  using Native;

  /// <summary>
  /// The logger class.
  /// </summary>
  public static class VsLogger
  {
    /// <summary>
    /// The error event type.
    /// </summary>
    private const uint LEVEL_ERROR = 0x0001;

    /// <summary>
    /// The warning event type.
    /// </summary>
    private const uint LEVEL_WARNING = 0x0002;

    /// <summary>
    /// The information event type.
    /// </summary>
    private const uint LEVEL_INFORMATION = 0x0004;

    /// <summary>
    /// The current log level.
    /// </summary>
    private static VsLoggerLevel _logLevel;

    /// <summary>
    /// Static constructor, initializes log level.
    /// </summary>
    static VsLogger()
    {
      // All four flags are on by default, so every level writes until Configure replaces the mask.
      _logLevel = VsLoggerLevel.Debug | VsLoggerLevel.Information | VsLoggerLevel.Warning | VsLoggerLevel.Error;
    }

    /// <summary>
    /// Gets a value indicating whether debug is enabled.
    /// </summary>
    public static bool IsDebugEnabled
    {
      get
      {
        // True only when the Debug bit is set, whatever other bits the mask holds.
        return (_logLevel & VsLoggerLevel.Debug) == VsLoggerLevel.Debug;
      }
    }

    /// <summary>
    /// Configures log level.
    /// </summary>
    /// <param name="logLevel"></param>
    public static void Configure(VsLoggerLevel logLevel)
    {
      // Replaces the whole mask rather than adding to it. Passing no flags silences every method
      // in this class.
      _logLevel = logLevel;
    }

    /// <summary>
    /// Write logger debug.
    /// </summary>
    /// <param name="message">The event message.</param>
    public static void Debug(string message)
    {
      if (!IsDebugEnabled)
      {
        return;
      }

      // Only error, warning and information event types are defined here, so debug output is
      // written as information.
      WriteEvent(LEVEL_INFORMATION, message, 0);
    }

    /// <summary>
    /// Write logger debug.
    /// </summary>
    /// <param name="format">The event message with formatting.</param>
    /// <param name="args">The message argument references.</param>
    public static void Debug(string format, params object[] args)
    {
      if (!IsDebugEnabled)
      {
        return;
      }

      WriteEvent(LEVEL_INFORMATION, string.Format(CultureInfo.InvariantCulture, format, args), 0);
    }

    /// <summary>
    /// Write logger error.
    /// </summary>
    /// <param name="message">The event message.</param>
    public static void Error(string message)
    {
      if ((_logLevel & VsLoggerLevel.Error) == 0)
      {
        return;
      }

      WriteEvent(LEVEL_ERROR, message, 0);
    }

    /// <summary>
    /// Write logger error and display stack trace.
    /// </summary>
    /// <param name="error">The event error code to display.</param>
    public static void Error(int error)
    {
      if ((_logLevel & VsLoggerLevel.Error) == 0)
      {
        return;
      }

      var builder = new System.Text.StringBuilder();
      var stackTrace = new StackTrace(true);
      // Starts at 1 to skip frame 0, which is this method itself.
      for (var i = 1; i < stackTrace.FrameCount; i++)
      {
        // The indent grows with depth, so frame 3 gets three spaces.
        var pad = string.Empty.PadRight(i, ' ');
        var frame = stackTrace.GetFrame(i);
        builder.AppendFormat("{0}Method: {1}{2}", pad, frame.GetMethod(), Environment.NewLine);
        // File and line are added only when the frame carries a file name, which depends on symbol
        // information being available. Otherwise only the method is listed.
        if (Extensions.System.StringExt.IsValid(frame.GetFileName()))
        {
          builder.AppendFormat("{0}Location: {1} : {2}{3}", pad, frame.GetFileName(), frame.GetFileLineNumber(), Environment.NewLine);
        }
      }

      WriteEvent(LEVEL_ERROR, builder.ToString(), error);
    }

    /// <summary>
    /// Write logger error.
    /// </summary>
    /// <param name="format">The event message with formatting.</param>
    /// <param name="args">The message argument references.</param>
    public static void Error(string format, params object[] args)
    {
      if ((_logLevel & VsLoggerLevel.Error) == 0)
      {
        return;
      }

      WriteEvent(LEVEL_ERROR, string.Format(CultureInfo.InvariantCulture, format, args), 0);
    }

    /// <summary>
    /// Write logger warning.
    /// </summary>
    /// <param name="message">The event message.</param>
    public static void Warning(string message)
    {
      if ((_logLevel & VsLoggerLevel.Warning) == 0)
      {
        return;
      }

      WriteEvent(LEVEL_WARNING, message, 0);
    }

    /// <summary>
    /// Write logger warning with the system message of the error code.
    /// </summary>
    /// <param name="error">The event error code to display.</param>
    public static void Warning(int error)
    {
      if ((_logLevel & VsLoggerLevel.Warning) == 0)
      {
        return;
      }

      // A null message makes WriteEvent use only the system text for the error code.
      WriteEvent(LEVEL_WARNING, null, error);
    }

    /// <summary>
    /// Write logger warning.
    /// </summary>
    /// <param name="format">The event message with formatting.</param>
    /// <param name="args">The message argument references.</param>
    public static void Warning(string format, params object[] args)
    {
      if ((_logLevel & VsLoggerLevel.Warning) == 0)
      {
        return;
      }

      WriteEvent(LEVEL_WARNING, string.Format(CultureInfo.InvariantCulture, format, args), 0);
    }

    /// <summary>
    /// Write logger information.
    /// </summary>
    /// <param name="message">The event message.</param>
    public static void Information(string message)
    {
      if ((_logLevel & VsLoggerLevel.Information) == 0)
      {
        return;
      }

      WriteEvent(LEVEL_INFORMATION, message, 0);
    }

    /// <summary>
    /// Write logger information with the system message of the error code.
    /// </summary>
    /// <param name="error">The event error code to display.</param>
    public static void Information(int error)
    {
      if ((_logLevel & VsLoggerLevel.Information) == 0)
      {
        return;
      }

      WriteEvent(LEVEL_INFORMATION, null, error);
    }

    /// <summary>
    /// Write logger information.
    /// </summary>
    /// <param name="format">The event message with formatting.</param>
    /// <param name="args">The message argument references.</param>
    public static void Information(string format, params object[] args)
    {
      if ((_logLevel & VsLoggerLevel.Information) == 0)
      {
        return;
      }

      WriteEvent(LEVEL_INFORMATION, string.Format(CultureInfo.InvariantCulture, format, args), 0);
    }
    
    /// <summary>
    /// Writes event using service API.
    /// </summary>
    /// <param name="level">The level of event.</param>
    /// <param name="message">The event message.</param>
    /// <param name="error">The event error code to display.</param>
    private static void WriteEvent(uint level, string message, int error)
    {

      // A nonzero code puts its Win32 system message first, then any caller text on the next line.
      // Code 0 leaves the message untouched.
      if (error != 0)
      {
        var ex = new Win32Exception(error);
        if (message.IsNotValid())
        {
          message = ex.Message;
        }
        else
        {
          message = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", ex.Message, Environment.NewLine, message);
        }
      }

      var handle = IntPtr.Zero;
      var tokenUser = IntPtr.Zero;
      
      try
      {
        // No exception is caught in this method, so a failure here reaches the caller.
        // SourceExists can throw when some logs cannot be searched, and CreateEventSource usually
        // needs administrative rights.
        if (!EventLog.SourceExists("VPN Shield"))
        {
          EventLog.CreateEventSource("VPN Shield", "Zenroren");
        }

        handle = Native.WelMethods.RegisterEventSource(null, "VPN Shield");
        var currentUser = WindowsIdentity.GetCurrent();

        try
        {
          // The first call passes a zero-size buffer only to learn the required size in cbBuffer.
          // Its return value is not checked.
          uint cbBuffer = 0;
          if (currentUser != null)
          {
            Native.WelMethods.GetTokenInformation(
              currentUser.Token,
              TokenInformation.TokenUser,
              IntPtr.Zero,
              cbBuffer,
              out cbBuffer);
            // This is freed in the outer finally, which also runs if the second query or
            // ReportEvent throws.
            tokenUser = Marshal.AllocHGlobal((int)cbBuffer);
            // Nothing is written when the identity is null or this query fails.
            if (Native.WelMethods.GetTokenInformation(
              currentUser.Token,
              TokenInformation.TokenUser,
              tokenUser,
              cbBuffer,
              out cbBuffer))
            {
              // The SID inside the structure points into tokenUser, so that buffer must stay
              // allocated until ReportEvent returns.
              var user = (TokenUser)Marshal.PtrToStructure(tokenUser, typeof(TokenUser));
              // Category 0, event ID 0, one string and no raw data, with the current user's SID
              // attached to the entry.
              Native.WelMethods.ReportEvent(
                handle,
                level,
                0,
                0,
                user.User.Sid,
                1,
                0,
                new[]
                  {
                    message
                  },
                IntPtr.Zero);
            }
          }
        }
        finally
        {
          if (currentUser != null)
          {
            currentUser.Dispose();
          }
        }
      }
      finally
      {
        // Both checks cover an exception thrown before the handle or the buffer was obtained.
        if (handle != IntPtr.Zero)
        {
          Native.WelMethods.DeregisterEventSource(handle);
        }

        if (tokenUser != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(tokenUser);
        }
      }
    }
  }
}
