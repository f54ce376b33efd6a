/*
 * Validates grid properties by accepting any property that is not a ModelProperty and letting a
 * ModelProperty run its own Validate, which can set the error message.
 */
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.Model
{
    internal class ModelValidator : IGridValidator
    {
        #region IGridValidator Members

        public bool ValidateProperty(IGridProperty prop, ref string errorMessage)
        {
            ModelProperty modelProperty = prop as ModelProperty;
            if (modelProperty == null)
            {
                return true;
            }
            return modelProperty.Validate(ref errorMessage);
        }

        #endregion
    }
}
