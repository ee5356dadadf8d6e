/*
 * Checks the CRC-32 helpers against the standard check value of "123456789": once over a byte
 * array, and once over a 5000-byte stream that the call must stop reading after nine bytes.
 */
using System.IO;
using System.Text;
using LaunchGalrario.Cryptography;
using Xunit;

namespace LaunchGalrario.Tests {
  public class Crc32Tests {
    [Fact]
    public void GivesTheCheckValueAlsoInPiecesAndStopsAtMaxLength() {
      byte[] bytes = Encoding.ASCII.GetBytes("123456789");
      byte[] longer = new byte[5000];
      bytes.CopyTo(longer, 0);

      Assert.Equal(0xCBF43926u, Crc32.Process(bytes));
      Assert.Equal(0xCBF43926u, Crc32.ProcessStream(new MemoryStream(longer), 9L, 4));
    }
  }
}
