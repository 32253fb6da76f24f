namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Gibt die Erweiterungsmethoden für die <see cref="RemoteTachoMonitor"/> Aufzählungsliste bereitstellt.
    /// </summary>
    public static class RemoteTachoMonitorExtensions
    {
        /// <summary>
        /// Gibt den Index des Monitorelements zurück.
        /// </summary>
        /// <returns>Monitorelementindex.</returns>
        public static int Index(this RemoteTachoMonitor monitor)
        {
            // Index is one higher than the enum value, so member value 0 gives 1. This is the
            // offset IElement.IsId expects.
            return (int)monitor + 1;
        }
    }
}
