namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// The layers that the window asks the providers for. The networks (layer 0) come from
    /// GetTopLevelItems.
    /// </summary>
    internal static class ItemTypeIndex
    {
        /// <summary>The layer of the items that give the context column (nodes).</summary>
        public const int Context = 1;

        /// <summary>The layer of the upper grid (frames).</summary>
        public const int Primary = 2;

        /// <summary>The layer of the lower grid (signals).</summary>
        public const int Secondary = 3;
    }
}
