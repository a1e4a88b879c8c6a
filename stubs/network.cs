// Stand-in for the Windows network neighbourhood (NetServerEnum): the servers are the folders of
// the folder named by the environment variable NETWORK_SERVERS, and each server's shares are the
// folders inside it.
using System;
using System.IO;
using System.Linq;

internal partial class Module1
{
    private static string network_root()
    {
        return Environment.GetEnvironmentVariable("NETWORK_SERVERS") ?? "";
    }

    internal static string[] NetServerEnum()
    {
        string root = network_root();
        if (root.Length == 0 || !Directory.Exists(root))
            return new string[0];
        return Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToArray();
    }

    /// <summary>The folder that stands for the server, its shares inside.</summary>
    internal static string NetServerPath(string server)
    {
        return Path.Combine(network_root(), server);
    }
}
