using System;

namespace GalteRia
{
    /// <summary>
    /// Delegate to invoke when a value is ready for processing.
    /// Called with value, progress update.
    /// </summary>
    public delegate void Progress(int Percentage, String Action);
    /// <summary>
    /// IsBusy tells the handler whether work is running.
    /// </summary>
    public delegate void SetBusy(Boolean IsBusy);
}
