/*
 * Extension helpers for walking WPF element trees and for cancelling and starting edits in a
 * DataGrid. Parent lookups come in two kinds. TryFindParent climbs through GetParentObject, which
 * prefers logical parents and falls back to the visual tree, while FindAnchestor and
 * FindVisualParent follow the visual tree only. CancelEditingDataGrid relies on CancelEditingRow,
 * which finds the row's first cell with GetVisualChild and raises an Escape key press from it.
 * EditCell uses FindVisualParent to select the cell or its row.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Miviro.UniConfig
{
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Tests only the ancestors, not the child itself, and returns null when the chain ends
        /// without a match.
        /// </summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            //get parent item
            DependencyObject parentObject = child.GetParentObject();

            //we've reached the end of the tree
            if (parentObject == null) return null;

            //check if the parent matches the type we're looking for
            T parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                //use recursion to proceed with next level
                return TryFindParent<T>(parentObject);
            }
        }

        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (child == null) return null;
            // A ContentElement is not a Visual, so it takes the logical route and returns before
            // the visual lookup at the end.
            ContentElement contentElement = child as ContentElement;

            if (contentElement != null)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null) return parent;

                FrameworkContentElement fce = contentElement as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }
            FrameworkElement frameworkElement = child as FrameworkElement;
            if (frameworkElement != null)
            {
                // A FrameworkElement with no logical parent falls through to its visual parent.
                DependencyObject parent = frameworkElement.Parent;
                if (parent != null) return parent;
            }

            return VisualTreeHelper.GetParent(child);
        } 

        public static T FindAnchestor<T>(this DependencyObject current) where T : DependencyObject
        {
            // Unlike TryFindParent, this tests current itself first and walks only visual parents.
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);

            return null;
        }

        public static void CancelEditingDataGrid(this DataGrid dg)
        {
            // Focus is saved and restored because CancelEditingRow moves keyboard focus into a
            // cell.
            IInputElement focusedElement = Keyboard.FocusedElement;
            // cancel editing rows    
            for (int r = dg.Items.Count - 1; r >= 0; r--)
            {
                // ContainerFromItem returns null for rows without a generated container, such as
                // rows scrolled out of a virtualized grid, so only realized rows are cancelled.
                var row = dg.ItemContainerGenerator.ContainerFromItem(dg.Items[r]) as DataGridRow;
                if (row != null)
                {
                    if (row.CancelEditingRow())
                    {
                        // After the Escape press has been raised in the row, the grid's own
                        // CancelEdit is also called.
                        dg.CancelEdit();
                    }
                }
            }
            Keyboard.Focus(focusedElement);
        }

        /// <summary>
        /// Returns false when the row is not editing. Otherwise it raises an Escape key-down event
        /// from the first cell so the grid runs its normal end-of-edit handling.
        /// </summary>
        public static bool CancelEditingRow(this DataGridRow dataGrid)
        {
            if (!dataGrid.IsEditing)
                return false;
            //editing code
            DataGridCellsPresenter cellsPresenter = GetVisualChild<DataGridCellsPresenter>(dataGrid);
            // Takes the cell at index 0 of the row's cells presenter as the source of the Escape
            // event.
            DataGridCell cell = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(0) as DataGridCell;
            //read-only mode must be in cell
            Keyboard.Focus(cell);
            // raises RoutedEvent from cell
            KeyEventArgs E = new KeyEventArgs(InputManager.Current.PrimaryKeyboardDevice, PresentationSource.FromDependencyObject(cell), Environment.ProcessorCount, Key.Escape)
            {
                RoutedEvent = DataGrid.KeyDownEvent
            };
            cell.RaiseEvent(E);
            return true;
        }

        public static void EditCell(this DataGridCell cell)
        {
            // Returns without effect for null, already editing or read-only cells. Otherwise it
            // only focuses and selects, and does not start an edit itself.
            if (cell == null || cell.IsEditing || cell.IsReadOnly)
            {
                return;
            }
            if (!cell.IsFocused)
            {
                cell.Focus();
            }
            DataGrid dataGrid = FindVisualParent<DataGrid>(cell);
            if (dataGrid != null)
            {
                // With Cell or CellOrRowHeader selection the cell itself is selected; with FullRow
                // selection the containing row is selected.
                if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                {
                    if (!cell.IsSelected)
                        cell.IsSelected = true;
                }
                else
                {
                    DataGridRow row = FindVisualParent<DataGridRow>(cell);
                    if (row != null && !row.IsSelected)
                    {
                        row.IsSelected = true;
                    }
                }
            }
        }

        public static T GetVisualChild<T>(this Visual parent) where T : Visual
        {
            // Depth-first search: each child is checked, then its subtree, before the next
            // sibling, and the first match wins. Returns null when there is no match.
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;

        }

        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;
            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }
            return null;
        }
    }
}
