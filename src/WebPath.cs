/*
 * Joins two URL parts, adding a slash only when the first lacks one.
 */
using System;

namespace LaunchGalrario {
  public static class WebPath {
    public static string Combine(string url1, string url2) {
      if(!url1.EndsWith(@"/")) {
        url1 = url1 + '/';
      }
 
      return url1 + url2;
    }
  }
}
