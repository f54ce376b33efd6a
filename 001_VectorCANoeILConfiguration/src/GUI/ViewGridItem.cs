using System.Collections.Generic;
using System.Linq;
using Vector.CANoe.ILConfiguration.Model;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// A grid row over a ModelItem. The properties are read from the ModelItem on each access, so
    /// a command that replaces its columnData is seen at once.
    /// </summary>
    internal class ViewGridItem : IGridItem
    {
        private readonly List<IGridItem> children = new List<IGridItem>();

        public ViewGridItem(ModelItem modelItem, string context)
        {
            this.ModelItem = modelItem;
            this.Context = context;
        }

        public ModelItem ModelItem { get; private set; }

        public string Name
        {
            get { return this.ModelItem.name; }
        }

        public string Context { get; private set; }

        public ICollection<IGridItem> Children
        {
            get { return this.children; }
        }

        public IEnumerable<IGridProperty> Properties
        {
            get { return this.ModelItem.columnData.Values.Cast<IGridProperty>(); }
        }

        public bool IsDirty
        {
            get { return this.ModelItem.IsDirty; }
        }

        public IGridProperty GetProperty(uint propertyIndex)
        {
            ModelProperty property;
            this.ModelItem.columnData.TryGetValue(propertyIndex, out property);
            return property;
        }
    }
}
