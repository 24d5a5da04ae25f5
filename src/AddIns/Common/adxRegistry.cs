/*
 * Translates a WOW64 access flag into a RegistryView, reopens the parent's hive in that view and
 * opens the subkey there. Only an HKLM parent is recognised; any other parent maps to CurrentUser.
 */
using System;
using Microsoft.Win32;

namespace ObroVik.AddIns.Common {

  /// <summary>
  /// Opens registry keys in a chosen view (32-bit or 64-bit) whatever the bitness of the process
  /// </summary>
  public static class adxRegistry {

    public enum RegWow64Options {
      None = 0,
      KEY_WOW64_64KEY = 0x0100,
      KEY_WOW64_32KEY = 0x0200
    }

    public static RegistryKey OpenSubKey(RegistryKey parentKey, string subKeyName, bool writable, RegWow64Options options) {
      RegistryView view = RegistryView.Default;
      // Both flags together match neither branch and keep the Default view.
      if (options == RegWow64Options.KEY_WOW64_32KEY)
        view = RegistryView.Registry32;
      else if (options == RegWow64Options.KEY_WOW64_64KEY)
        view = RegistryView.Registry64;
      RegistryHive hive = parentKey.Name == Registry.LocalMachine.Name ? RegistryHive.LocalMachine : RegistryHive.CurrentUser;
      using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view)) {
        return baseKey.OpenSubKey(subKeyName, writable);
      }
    }
  }
}
