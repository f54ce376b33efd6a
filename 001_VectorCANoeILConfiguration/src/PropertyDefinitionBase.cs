namespace Vector.CANoe.ILConfiguration
{
    /// <summary>
    /// Plain data filled in by the host. Fields are public and unchecked, and unit and category may
    /// be empty.
    /// </summary>
    public abstract class PropertyDefinitionBase
    {
        protected PropertyDefinitionBase()
        {
        }

        public string displayName; // Name of the Property as it should be displayed to the user
        public string attributeName; // The identifier of the attribute in the dbc
        public string comment;
        public string unit;
        public string category;
        public int columnIdx;
    }
}
