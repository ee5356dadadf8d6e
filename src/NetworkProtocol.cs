/*
 * Lists the transport choices a connection can use: Auto, TCP or UDP.
 */
namespace LaunchGalrario
{

    public enum NetworkProtocol
    {
        Auto,
        TCP,
        UDP
    }
}
