namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// The sort order of a grid column.
    /// </summary>
    internal enum SortOrder
    {
        None,
        Ascending,
        Descending
    }
}
