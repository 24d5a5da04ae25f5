using System;
using System.Linq;

namespace ObroVik.AddIns.Common {

  /// <summary>
  /// Implementation of the ILogger interface
  /// </summary>
  public class Logger: ILogger {

    #region Fields (10)

    /// <summary>
    /// Log files live in a "Logs" subfolder of the folder given to the constructor.
    /// </summary>
    private const string folderName = "Logs";
    /// <summary>
    /// Counts every file in the folder, not only .log files.
    /// </summary>
    private const int maxLogFilesCount = 10;
    private const string fileNameFormat = "{0}.log";
    private const string fileNameCollectionFormat = "{0}_C.log";
    private const string exceptionFormat = "Exception in {0}: {1}";

    private string folderPath;
    private string productName;
    private string version;
    private bool isCollection;
    private System.IO.StreamWriter fileStream;

    #endregion

    #region Properties (1)

    /// <summary>
    /// Gets or sets a value indicating whether to use the logging system or not
    /// </summary>
    public bool Enabled {
      get { return enabled; }
      set {
        // Only a change from disabled to enabled opens the file. Disabling leaves an open stream
        // open, while writes are skipped.
        if (enabled == value)
          return;
        enabled = value;
        if (enabled) init();
      }
    }

    private bool enabled = true;

    #endregion

    #region Constructors (2)

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="_folderPath">Folder path</param>
    /// <param name="_productName">Product name</param>
    /// <param name="_version">Product version</param>
    /// <param name="_isCollection">collection version flag </param>
    /// <param name="_enabled">Logging enabled flag</param>
    public Logger(string _folderPath, string _productName, string _version, bool _isCollection, bool _enabled) {
      this.folderPath = System.IO.Path.Combine(_folderPath, folderName);
      this.productName = _productName;
      this.version = _version;
      this.isCollection = _isCollection;
      // The enabled field starts true, so passing true is not a change and does not call init
      // here; the following init call opens the file. Passing false stops init.
      this.Enabled = _enabled;
      this.init();
    }

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="_folderPath">Folder path</param>
    /// <param name="_productName">Product name</param>
    /// <param name="_version">Product version</param>
    /// <param name="_isCollection">collection version flag </param>
    public Logger(string _folderPath, string _productName, string _version, bool _isCollection) {
      this.folderPath = System.IO.Path.Combine(_folderPath, folderName);
      this.productName = _productName;
      this.version = _version;
      this.isCollection = _isCollection;
      this.init();
    }

    #endregion

    #region Methods (9)

    /// <summary>
    /// Closes the log file
    /// </summary>
    public void Dispose() {
      try {
        if (this.fileStream == null)
          return;
        // Writes the end marker before closing, while the stream is still open.
        addEndLine();
        this.fileStream.Close();
        this.fileStream = null;
      } catch (Exception) {}
    }

    // Prepares an object
    private void init() {
      if (!this.Enabled)
        return;
      if (this.fileStream != null)
        return;
      try {
        // Old files are pruned before today's file is opened, so the new file cannot be deleted.
        // The count can still go over the limit by one after it is created.
        this.clear();
        if (!System.IO.Directory.Exists(this.folderPath))
          System.IO.Directory.CreateDirectory(this.folderPath);
        
        // One file per day, with a "_C" suffix for the collection variant. A file opened today is
        // appended to rather than replaced.
        string fileName = string.Format(this.isCollection ? fileNameCollectionFormat : fileNameFormat, System.DateTime.Now.ToString("MM-dd-yyyy"));
        this.fileStream = new System.IO.StreamWriter(System.IO.Path.Combine(this.folderPath, fileName), true);
        this.addStartLine();
      } catch (Exception) {}
    }

    // Removes the oldest log files, keeping at most maxLogFilesCount of them
    private void clear() {
      try {
        if (!System.IO.Directory.Exists(this.folderPath))
          return;
        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(this.folderPath);
        if (di == null)
          return;
        System.IO.FileInfo[] files = di.GetFiles();
        if (files == null || files.Count() == 0 || files.Count() <= maxLogFilesCount)
          return;

        // Oldest first by last write time. Files are dropped from the front until exactly
        // maxLogFilesCount remain in the list, even if deleting one of them fails.
        var f_list = files.OrderBy(f => f.LastWriteTime).ToList();

        while (f_list.Count > maxLogFilesCount && f_list.Count > 0) {
          try {
            System.IO.File.Delete(f_list[0].FullName);
          } catch (Exception) { }
          f_list.RemoveAt(0);
        }
      } catch (Exception) {}
    }

    // Adds the specified line to the file
    // <param name="str">Line to add</param>
    private void addLine(string str) {
      if (!this.Enabled)
        return;
      try {
        if (this.fileStream == null)
          return;
        if (str == null)
          return;
        // An empty string is written as a bare blank line without a timestamp, and is used as a
        // separator after the end marker.
        if (String.IsNullOrEmpty(str)) {
          this.fileStream.WriteLine(str);
        } else {
          this.fileStream.WriteLine(string.Format("{0} - {1}", System.DateTime.Now.ToString("G"), str));
        }
        // Flushes after every line so entries written before a crash are kept.
        this.fileStream.Flush();
      } catch (Exception) {}
    }

    // Adds strat line
    private void addStartLine() {
      this.addLine(string.Format("*** {0} version {1} started. ***", this.productName, this.version));
    }

    // Adds end line
    private void addEndLine() {
      this.addLine(string.Format("*** {0} version {1} ended. ***", this.productName, this.version));
      this.addLine(string.Empty);
    }

    /// <summary>
    /// Add an event message to the logger
    /// </summary>
    /// <param name="message">Event message</param>
    public void AddMessage(string message) {
      this.addLine(message);
    }

    /// <summary>
    /// Add an exception to the logger
    /// </summary>
    /// <param name="methodName">Method name</param>
    /// <param name="ex">Exception</param>
    public void AddException(string methodName, Exception ex) {
      // A null ex throws NullReferenceException here, outside addLine's try block.
      this.addLine(string.Format(exceptionFormat, methodName, ex.ToString()));
    }

    /// <summary>
    /// Shows the last log file in the default text editor
    /// </summary>
    public void ShowLastFile() {
      string fileName = null;
      try {
        if (!System.IO.Directory.Exists(this.folderPath))
          return;
        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(this.folderPath);
        if (di == null)
          return;
        System.IO.FileInfo[] files = di.GetFiles();
        if (files.Count() == 0)
          return;

        // The most recently written file is opened, which is not necessarily today's file.
        var f_list = files.OrderBy(f => f.LastWriteTime).ToList();
        fileName = f_list[f_list.Count - 1].FullName;
        
        if (!String.IsNullOrEmpty(fileName))
          System.Diagnostics.Process.Start(fileName);
      } catch (Exception) {}
    }

    #endregion
  }
}
