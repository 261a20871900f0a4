namespace PrileRex.Common.Models.EventsArgs
{
  using System;

  /// <summary>
  /// Simple generic event arguments.
  /// </summary>
  /// <typeparam name="T">The type of arguments.</typeparam>
  public class GenericEventArgs<T> : EventArgs
  {
    /// <summary>
    /// Empty constructor.
    /// </summary>
    public GenericEventArgs()
    {
    }

    /// <summary>
    /// Value constructor.
    /// </summary>
    /// <param name="value"></param>
    public GenericEventArgs(T value)
    {
      // The parameterless constructor leaves Value at default(T). Value stays writable after
      // construction, so a handler may see a value other than the one passed here.
      Value = value;
    }

    /// <summary>
    /// Get / set the underlying event argument value.
    /// </summary>
    public T Value { get; set;  }
  }
}
