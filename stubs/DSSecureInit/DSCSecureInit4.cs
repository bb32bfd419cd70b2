// Stand-in for torneTec.Common.DSSecureInit, the client of the licence server. There is no licence
// server behind it, so it always refuses: every check reports an error and no licence ever expires
// in the future.
namespace torneTec.Common.DSSecureInit
{
  using System;
  using System.Collections.Generic;

  public class DSCSecureInit4 : IDisposable
  {
    private const uint NothingRequested = 1, NoLicenceServer = 2;
    private readonly List<string> requestedKeys = new List<string>();
    private uint lastError = NothingRequested;

    public DSCSecureInit4() { }

    /// <summary>Requests licences for the given keys; the request cannot reach a server.</summary>
    public void DS4656(string[] keys, int flags)
    {
      requestedKeys.AddRange(keys ?? new string[0]);
      lastError = requestedKeys.Count == 0 ? NothingRequested : NoLicenceServer;
    }

    /// <summary>Checks out the requested licences; nothing can be checked out.</summary>
    public void DS9835() => lastError = requestedKeys.Count == 0 ? NothingRequested : NoLicenceServer;

    /// <summary>The error of the last request; never 0.</summary>
    public uint DS5901() => lastError;

    /// <summary>The expiry date of the index-th requested licence: always in the past.</summary>
    public DateTime DS3574(int index) => DateTime.MinValue;

    /// <summary>Releases the requested licences.</summary>
    public void DS0133() => requestedKeys.Clear();

    public void Dispose() => requestedKeys.Clear();
  }
}
