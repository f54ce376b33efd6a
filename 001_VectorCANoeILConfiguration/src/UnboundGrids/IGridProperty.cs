namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// The value of one property of a grid item, as a cell or a row of the property pane shows it.
    /// </summary>
    internal interface IGridProperty
    {
        /// <summary>True if the value equals the property's default.</summary>
        bool IsDefault { get; }

        /// <summary>True if the value differs from the database value.</summary>
        bool IsDirty { get; }

        /// <summary>The value shown and edited.</summary>
        object Value { get; set; }
    }
}
