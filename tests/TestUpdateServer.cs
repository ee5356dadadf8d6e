/*
 * Serves test files over HTTP. A background thread answers each request with the file under a
 * temporary folder, or with a 404, and records the path so tests can count requests. Tests write
 * files with Put, even while the server runs, and Dispose stops it and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LaunchGalrario.Tests {
  // Serves the files of a temporary folder on 127.0.0.1 at a free port, and notes each path asked for.
  public sealed class TestUpdateServer : IDisposable {
    private readonly HttpListener m_Listener = new HttpListener();
    public readonly string RootDirectoryName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    public readonly string BaseUrl;
    private readonly List<string> m_Requests = new List<string>();

    public TestUpdateServer() {
      // Binding to port 0 lets the system pick a free port, which the probe frees again for
      // HttpListener to take.
      TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
      probe.Stop();
      Directory.CreateDirectory(RootDirectoryName);
      m_Listener.Prefixes.Add(BaseUrl);
      m_Listener.Start();
      new Thread(Serve) { IsBackground = true }.Start();
    }

    // Writes a file under the served folder.
    public void Put(string relativePath, string text) {
      string fileName = Path.Combine(RootDirectoryName, relativePath);
      Directory.CreateDirectory(Path.GetDirectoryName(fileName));
      File.WriteAllText(fileName, text);
    }

    // How often the path was asked for.
    public int RequestCount(string path) {
      lock (m_Requests) {
        return m_Requests.FindAll(request => request == path).Count;
      }
    }

    /// <summary>
    /// GetContext throws once Dispose closes the listener, which ends the thread.
    /// </summary>
    private void Serve() {
      while (m_Listener.IsListening) {
        HttpListenerContext context;
        try {
          context = m_Listener.GetContext();
        } catch (Exception) {
          return;
        }
        // Paths are stored without their leading slash, as RequestCount expects. They are stored
        // before the file lookup, so requests for missing files count too.
        string path = context.Request.Url.AbsolutePath.TrimStart('/');
        lock (m_Requests) {
          m_Requests.Add(path);
        }
        string fileName = Path.Combine(RootDirectoryName, path);
        if (File.Exists(fileName)) {
          byte[] bytes = File.ReadAllBytes(fileName);
          context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        } else {
          context.Response.StatusCode = 404;
        }
        context.Response.Close();
      }
    }

    public void Dispose() {
      m_Listener.Close();
      Directory.Delete(RootDirectoryName, true);
    }
  }
}
