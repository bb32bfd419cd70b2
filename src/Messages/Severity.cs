namespace torneTec.TargetLink.RteCodeGenerator.Messages
{
  /// <summary>
  /// Severity of a message.
  /// </summary>
  internal enum Severity
  {
    /// <summary>
    /// Informational message.
    /// </summary>
    Information,
    /// <summary>
    /// Warning message.
    /// </summary>
    Warning,
    /// <summary>
    /// Error message.
    /// </summary>
    Error
  }
}
