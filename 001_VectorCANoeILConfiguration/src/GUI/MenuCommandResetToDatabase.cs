/*
 * Rebuilds a row's column data from the database. For each existing property it creates a fresh
 * ModelProperty whose initial value is the database value if the attribute is defined in the
 * database, and null otherwise. The old dictionary is then replaced as a whole. The command is
 * offered for any non-null row, but can only run while the row's model item is dirty.
 */
using System.Collections.Generic;
using Vector.CANoe.ILConfiguration.Model;
using Vector.CANoe.ILConfiguration.UnboundGrids;

namespace Vector.CANoe.ILConfiguration.GUI
{
    class MenuCommandResetToDatabase
        : MenuCommandBase
    {
        public override string CaptionInContextMenu
        {
            get { return Properties.Resources.CmdResetToDatabase; }
        }

        public override string CaptionInMenu
        {
            get { return Properties.Resources.CmdResetToDatabaseInMenu; }
        }

        public override bool IsAvailable(ViewGridItem item)
        {
            return item != null;
        }

        public override void Execute(ViewGridItem item)
        {
            // A SortedDictionary with the same uint keys keeps the properties in the same key
            // order as before.
            var dictNew = new SortedDictionary<uint, ModelProperty>();

            foreach (var mkvp in item.ModelItem.columnData)
            {
                ModelProperty newProp = null;
                // The database value is passed again as the third argument even when it is not
                // used as the initial value, so the new property still knows it.
                object ilDbValue = mkvp.Value.IsDefinedInDB ? mkvp.Value.DatabaseValue : null;

                NumericalPropertyDefinitionWrapper numPropDef = mkvp.Value.Configuration as NumericalPropertyDefinitionWrapper;
                if (numPropDef != null)
                {
                    newProp = ModelProperty.CreateProperty(numPropDef, ilDbValue, mkvp.Value.DatabaseValue, mkvp.Value.IsDefinedInDB);
                }
                else
                {
                    StringPropertyDefinitionWrapper stringPropDef = mkvp.Value.Configuration as StringPropertyDefinitionWrapper;
                    if (stringPropDef != null)
                    {
                        newProp = ModelProperty.CreateProperty(stringPropDef, ilDbValue, mkvp.Value.DatabaseValue, mkvp.Value.IsDefinedInDB);
                    }
                }

                // Properties whose configuration is neither a numerical nor a string wrapper are
                // left out of the new dictionary.
                if (newProp != null)
                {
                    dictNew.Add(mkvp.Key, newProp);
                }
            }

            // Replacing the dictionary after the loop avoids changing columnData while it is being
            // enumerated, which would throw.
            item.ModelItem.columnData = dictNew;
        }

        public override bool CanExecute(ViewGridItem item)
        {
            return item.ModelItem.IsDirty;
        }
    }
}
