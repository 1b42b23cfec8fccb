/*
 * Keeps the selected node selected and visible across a re-sort, and orders nodes either by their
 * text or by the numbers held in their tags. The comparer reads the main form's SortByName flag on
 * every comparison, so flipping that flag and calling Sort again changes the order. Descending
 * order is produced by swapping the two nodes before comparing.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace GalraRo
{
	public class SortingTreeView : TreeView
	{
		public void Sort()
		{
			// The selection is captured before sorting and reassigned afterwards, so the same node
			// stays selected and is scrolled into view.
			TreeNode actNode = this.SelectedNode;

			base.Sort();

			this.SelectedNode = actNode;
			if (actNode != null)
				actNode.EnsureVisible();
		}
	}

  /// <summary>
	/// This class is an implementation of the 'IComparer' interface.
  /// </summary>
	public class NodeSorter : IComparer
	{
	  private frmPCD3Main mainFrame;
		private SortOrder sortOrder = SortOrder.Ascending;

		public NodeSorter(frmPCD3Main mn)
		{
			mainFrame = mn;
		}

    public SortOrder SortOrder
    {
      set { sortOrder = value; }
    }

		/// <summary>
		/// This method is required by the IComparer interface.
		/// </summary>
    public int Compare(Object x, Object y)
    {
			TreeNode tx, ty;

			// Swapping the operands reverses the order without negating results: ascending
			// compares "B" to "A" and gives a positive value, while descending compares "A" to "B"
			// and gives a negative one.
			if (sortOrder == SortOrder.Ascending)
			{
				tx = x as TreeNode;
				ty = y as TreeNode;
			}
			else
			{
				tx = y as TreeNode;
				ty = x as TreeNode;
			}

			if (mainFrame.SortByName)
			{
				return tx.Text.CompareTo(ty.Text);
			}
			else // sort by nr.
			{
				// Pairs whose tags are not both devices or both objects fall through and return 0,
				// so they count as equal.
				if ((tx.Tag is PCD3Device) && (ty.Tag is PCD3Device))
				{
					PCD3Device dx = (tx.Tag as PCD3Device);
					PCD3Device dy = (ty.Tag as PCD3Device);
					return CompInt(dx.nID, dy.nID);
				}
				else if ((tx.Tag is PCD3Object) && (ty.Tag is PCD3Object))
				{
					PCD3Object ox = (tx.Tag as PCD3Object);
					PCD3Object oy = (ty.Tag as PCD3Object);
					// Objects are ordered by shortcut first; equal shortcuts are then ordered by
					// nID.
					int nCompShortcut = ox.sShortcut.CompareTo(oy.sShortcut);
					// array objects
					if (nCompShortcut == 0)
						return CompInt(ox.nID, oy.nID);
					else
					return nCompShortcut; 
				}
			}
			return 0;
    }

		/// <summary>
		/// Returns -1, 0 or 1 by comparison rather than subtraction, so extreme values such as
		/// int.MinValue against 1 cannot overflow.
		/// </summary>
		private int CompInt(int nA, int nB)
		{
			if (nA < nB)
				return -1;
			if (nA > nB)
				return 1;
			return 0;
		}

	}
}
