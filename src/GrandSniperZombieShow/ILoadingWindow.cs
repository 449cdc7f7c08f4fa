using System;

namespace GrandSniperZombieShow
{
    /// <summary>
    /// A window that shows a message while something loads; Dispose closes it.
    /// </summary>
    public interface ILoadingWindow : IDisposable
    {
    }
}
