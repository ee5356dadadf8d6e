/*
 * Gives a folder's parent even when its path ends in a separator, because the trim removes that
 * separator first.
 */
using System;
using System.IO;

namespace LaunchGalrario {
  public static class LauncherUtility {
    // "C:\a\b\" and "C:\a\b" both give "C:\a".
    public static string GetParentDirectoryName(string directoryName) {
      return Path.GetDirectoryName(directoryName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
    }
  }
}
