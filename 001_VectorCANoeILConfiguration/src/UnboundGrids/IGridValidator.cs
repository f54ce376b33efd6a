namespace Vector.CANoe.ILConfiguration.UnboundGrids
{
    /// <summary>
    /// Checks an edited property value before the grid takes it.
    /// </summary>
    internal interface IGridValidator
    {
        /// <summary>
        /// True if the property's value may stay; otherwise errorMessage tells why not.
        /// </summary>
        bool ValidateProperty(IGridProperty prop, ref string errorMessage);
    }
}
