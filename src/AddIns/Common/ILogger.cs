using System;

namespace ObroVik.AddIns.Common {

  /// <summary>
  /// Add-in log: one file a day in a Logs folder
  /// </summary>
  public interface ILogger : IDisposable {
    bool Enabled { get; set; }
    void AddMessage(string message);
    void AddException(string methodName, Exception ex);
    void ShowLastFile();
  }
}
