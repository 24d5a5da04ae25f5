namespace ObroVik.Addins.Common
{

/// <summary>
///   Static class with helper methods to work with HTML Help files.
/// </summary>
  public static class adxHtmlHelp
  {
      
    /// <summary>
    ///   Opens the specified HTML Help file.
    /// </summary>
    /// <param name="helpFile">The name of the HTML Help file to open.</param>
    
    public static void ShowHelp(string helpFile)
    {
      ShowHelp(helpFile, string.Empty);
    }

    /// <summary>
    ///   Opens the specified HTML Help file and navigates to the specified topic (within that HTML Help file).
    /// </summary>
    /// <param name="helpFile">The name of the HTML Help file to open.</param>
    /// <param name="helpTopic">The HTML Help topic to open.</param>
    
    public static void ShowHelp(string helpFile, string helpTopic)
    {
      System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
      startInfo.Verb = "open";
      startInfo.FileName = "hh";
      // The viewer takes "file::topic", e.g. help.chm::/intro.htm; with no topic only the file is
      // passed.
      startInfo.Arguments = "\"" + (string.IsNullOrEmpty(helpTopic) ? helpFile : helpFile + "::" + helpTopic) + "\"";
      // Without the shell, Verb is ignored and "hh" is resolved as an executable on the search
      // path.
      startInfo.UseShellExecute = false;
      startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
      System.Diagnostics.Process p = null;
      try
      {
        p = System.Diagnostics.Process.Start(startInfo);
      }
      finally
      {
        // Disposing only frees the Process object; the help window keeps running.
        if (p != null)
        {
          p.Dispose();
          p = null;
        }
      }
    }
  }
}
