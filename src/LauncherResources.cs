using System;
using System.Drawing;

namespace LaunchGalrario {
  // The status images, read from the PNG files embedded from Resources. The art is missing: each
  // file is a blank 16x16 placeholder.
  internal static class LauncherResources {
    public static Image StatusInformation { get { return GetImage("StatusInformation"); } }
    public static Image StatusOk { get { return GetImage("StatusOk"); } }
    public static Image StatusUpdated { get { return GetImage("StatusUpdated"); } }
    public static Image Warning_16x16x32 { get { return GetImage("Warning_16x16x32"); } }
    public static Image Error_16x16x32 { get { return GetImage("Error_16x16x32"); } }

    private static Image GetImage(string name) {
      return Image.FromStream(typeof(LauncherResources).Assembly.GetManifestResourceStream("LaunchGalrario.Resources." + name + ".png"));
    }
  }
}
