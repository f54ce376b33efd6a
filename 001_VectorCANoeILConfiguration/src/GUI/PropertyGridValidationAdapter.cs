/*
 * Implements IPropertyGridValidationAdapter with both members reporting success at once, without
 * looking at their arguments. GetPropName returns the member name from a lambda body, so () =>
 * x.Name gives "Name". The cast in GetPropName throws InvalidCastException if the body is not a
 * member access.
 */
using System;
using System.Linq.Expressions;
using Vector.CANoe.ILConfiguration.UnboundGrids;
using Vector.ValidationFramework;
using Vector.CANoe.ILConfiguration.Model;

namespace Vector.CANoe.ILConfiguration.GUI
{
    class PropertyGridValidationAdapter
        : IPropertyGridValidationAdapter
    {
        public PropertyGridValidationAdapter()
        {
        }

        private string GetPropName<T>(Expression<Func<T>> expr)
        {
            MemberExpression me = (MemberExpression)expr.Body;

            return me.Member.Name;
        }

        #region IPropertyGridValidationAdapter Member

        public bool StoreMapping(object viewItemModelObjectBase, IGUIValidatorPropertyGrid guiValidatorPropertyGrid, IPropertyGridRowResolver rowResolver)
        {
            // No mapping is stored; true is returned for any input.
            return true;
        }

        public bool ValidateObject(object viewItemModelObjectBase, IModelValidationResultCollector resultCollector)
        {
            // No result is added to the collector, so every object counts as valid.
            return true;
        }

        #endregion
    }
}
