/*
 * Builds the reset commands offered for a set of selected grid items and turns each command into a
 * WinForms menu entry. Each request creates fresh command instances and keeps only those available
 * for at least one selected item. The reset menu also gets recursive variants, which run the
 * wrapped command on an item and then on each of its descendants. A recursive command's caption
 * adds a suffix built from the provider's primary and secondary item-type display names, so the
 * provider is read each time a caption is requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Vector.CANoe.ILConfiguration.UnboundGrids;
using Vector.CANoe.ILConfiguration.Model;

namespace Vector.CANoe.ILConfiguration.GUI
{
    internal class CommandManager
    {
        #region Members

        IILConfigurationProvider configProvider;

        #endregion Members

        #region Constructors

        public CommandManager(ref IILConfigurationProvider configProvider)
        {
            this.configProvider = configProvider;
        }

        #endregion Constructors

        #region Public Interface

        public IEnumerable<MenuCommandBase> GetCommandsForContextMenu(IEnumerable<IGridItem> selectedItems)
        {
            var cmds = new List<MenuCommandBase>();
            cmds.Add(new MenuCommandResetToDefault());
            cmds.Add(new MenuCommandResetToDatabase());

            // An item that is not a ViewGridItem is passed on as null, and a recursive wrapper
            // treats null as unavailable. An empty selection yields no commands.
            return cmds.Where(x => selectedItems.Any(i => x.IsAvailable(i as ViewGridItem)));

        }

        public IEnumerable<MenuCommandBase> GetCommandsForResetMenu(IEnumerable<IGridItem> selectedItems)
        {
            var cmds = new List<MenuCommandBase>();
            cmds.Add(new MenuCommandResetToDefault());
            // Each wrapper is listed right after the command it wraps, so a reset can appear both
            // as a single-item entry and as a recursive entry.
            cmds.Add(new RecursiveCommandWrapper<MenuCommandResetToDefault>(ref configProvider));
            cmds.Add(new MenuCommandResetToDatabase());
            cmds.Add(new RecursiveCommandWrapper<MenuCommandResetToDatabase>(ref configProvider));

            return cmds.Where(x => selectedItems.Any(i => x.IsAvailable(i as ViewGridItem)));

        }

        #endregion
    }


    abstract class MenuCommandBase : IMenuCommand
    {
        abstract public string CaptionInContextMenu { get; }
        abstract public string CaptionInMenu { get; }
        abstract public bool IsAvailable(ViewGridItem item);
        abstract public void Execute(ViewGridItem item);
        abstract public bool CanExecute(ViewGridItem item);

        public ToolStripMenuItem ToMenuItem(bool isContextMenu, EventHandler onClickHandler)
        {
            ToolStripMenuItem res = new ToolStripMenuItem();
            res.Text = isContextMenu ? CaptionInContextMenu : CaptionInMenu;
            res.Click += onClickHandler;
            // Storing the command in Tag lets a click handler find the chosen command from the
            // clicked menu item.
            res.Tag = this;

            return res;
        }

    }

    /// <summary>
    /// Creates its T through the parameterless constructor and applies it to an item's whole
    /// subtree.
    /// </summary>
    class RecursiveCommandWrapper<T> : MenuCommandBase where T : MenuCommandBase, new()
    {
        #region Members

        T wrappedCommand;
        IILConfigurationProvider configProvider;

        #endregion

        #region helper methods

        string GetNameSuffix()
        {
            var groupName = ItemTypeHelper.GetDisplayNameOfItemType(configProvider.GetItemType(ItemTypeIndex.Primary), false);
            var itemName = ItemTypeHelper.GetDisplayNameOfItemType(configProvider.GetItemType(ItemTypeIndex.Secondary), true);

            // The primary type's display name fills the first placeholder of the resource format
            // and the secondary type's display name fills the second.
            return string.Format(Properties.Resources.CmdSuffixAll, groupName, itemName);
        }
        #endregion

        #region Overriden Properties

        public override string CaptionInContextMenu
        {
            get
            {
                return wrappedCommand.CaptionInContextMenu + ' ' + GetNameSuffix();
            }
        }

        public override string CaptionInMenu
        {
            get
            {
                return wrappedCommand.CaptionInMenu + ' ' + GetNameSuffix();
            }
        }
        #endregion

        #region Constructors

        public RecursiveCommandWrapper(ref IILConfigurationProvider configProvider)
        {
            this.configProvider = configProvider;
            wrappedCommand = new T();
        }
        #endregion

        #region Overriden Methods

        public override bool IsAvailable(ViewGridItem item)
        {
            if (item == null)
            {
                return false;
            }
            // Availability depends only on the item having children, not on whether the wrapped
            // command applies to the item itself.
            return item.Children.Count > 0;
        }

        public override void Execute(ViewGridItem item)
        {
            //first parent
            wrappedCommand.Execute(item);
            //than children
            foreach (ViewGridItem child in item.Children)
            {
                // The recursion finishes each child's whole subtree before the next child, so
                // items are visited depth-first, with each parent before its children.
                Execute(child);
            }
        }

        public override bool CanExecute(ViewGridItem item)
        {
            if (item == null)
            {
                return false;
            }
            if (wrappedCommand.CanExecute(item))
            {
                return true;
            }
            // Only direct children are checked, not deeper descendants, and a child that is not a
            // ViewGridItem reaches the wrapped command as null.
            return item.Children.Any(c => wrappedCommand.CanExecute(c as ViewGridItem));
        }

        #endregion
    }
}
