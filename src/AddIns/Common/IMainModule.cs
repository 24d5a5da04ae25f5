using System;

namespace ObroVik.AddIns.Common {

  /// <summary>
  /// The add-in module as its manager sees it
  /// </summary>
  public interface IMainModule {
    ObroVik.MSO.ADXOutlookAppEvents GetEvents();
    ObroVik.MSO.ADXAddinModule Instance { get; }
  }

  /// <summary>
  /// An add-in manager as a shared settings screen sees it
  /// </summary>
  public interface IModule {
    string AddinKey { get; }
    bool AllowSettingsButton { get; }
    void ShowAddinSettings();
  }
}
