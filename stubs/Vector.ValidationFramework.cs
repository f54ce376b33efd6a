// Stand-in for the host application's validation framework (namespace Vector.ValidationFramework):
// the adapter contract through which a property grid lets a component validate the object it
// shows, and the three interfaces that the contract names. Nothing is called on those three here.
namespace Vector.ValidationFramework
{
    /// <summary>A property grid whose rows a validator marks.</summary>
    public interface IGUIValidatorPropertyGrid
    {
    }

    /// <summary>Finds the property grid row of a validated property.</summary>
    public interface IPropertyGridRowResolver
    {
    }

    /// <summary>Collects the results of validating a model object.</summary>
    public interface IModelValidationResultCollector
    {
    }

    /// <summary>Connects a property grid to the validation of the object it shows.</summary>
    public interface IPropertyGridValidationAdapter
    {
        /// <summary>Records which grid and rows belong to the object; true when that succeeded.</summary>
        bool StoreMapping(object viewItemModelObjectBase, IGUIValidatorPropertyGrid guiValidatorPropertyGrid, IPropertyGridRowResolver rowResolver);

        /// <summary>Validates the object, handing any findings to the collector; true when it is valid.</summary>
        bool ValidateObject(object viewItemModelObjectBase, IModelValidationResultCollector resultCollector);
    }
}
