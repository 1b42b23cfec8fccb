/*
 * Keeps snapshots of objects so a caller can step back and forward through them, with the newest
 * entry of each list at index 0. Store saves a state before a change. Undo and Redo each take the
 * caller's current state, push it onto the other list and return the entry to restore, or null
 * when there is none.
 */
using ElveRo.PG5.DeviceConfigurationConversion;


namespace ElveRo.PG5.XmlPropertyGrid
{
    public class History
    {
        private System.Collections.ArrayList undoStack;
        private System.Collections.ArrayList redoStack;
        private int iStackCapacity;

        public History()
            : this(10)
        {
        }

        public History(int iStackCapacity)
        {
            this.iStackCapacity = iStackCapacity;
            undoStack = new System.Collections.ArrayList(this.iStackCapacity);
            redoStack = new System.Collections.ArrayList(this.iStackCapacity);
        }

        public void Store(object objectToStore)
        {
            // When the list is full, the entry at the last index (the oldest) is dropped so the
            // count stays at iStackCapacity; with capacity 10 and 10 entries, index 9 goes before
            // the insert.
            if (undoStack.Count >= iStackCapacity)
            {
                undoStack.RemoveAt(iStackCapacity - 1);
            }

            undoStack.Insert(0, objectToStore);

            // Storing a new state starts a fresh branch, so states undone earlier can no longer be
            // redone.
            redoStack.Clear();
        }

        public object Undo(object objectToUndo)
        {
            object objectToReturn = null;

            if (undoStack.Count > 0)
            {
                redoStack.Insert(0, objectToUndo);
                objectToReturn = undoStack[0];
                undoStack.RemoveAt(0);
            }

            return objectToReturn;
        }

        public object Redo(object objectToRedo)
        {
            object objectToReturn = null;

            if (redoStack.Count > 0)
            {
                // Same trimming as in Store, since moving the current state back onto the undo
                // list can fill it.
                if (undoStack.Count >= iStackCapacity)
                {
                    undoStack.RemoveAt(iStackCapacity - 1);
                }
                undoStack.Insert(0, objectToRedo);

                objectToReturn = redoStack[0];
                redoStack.RemoveAt(0);
            }

            return objectToReturn;
        }

        public void Clear()
        {
            undoStack.Clear();
            redoStack.Clear();
        }

        public bool CanUndo
        {
            get
            {
                bool bTmp = false;

                if (undoStack.Count > 0)
                {
                    bTmp = true;
                }
                return bTmp;
            }
        }

        public bool CanRedo
        {
            get
            {
                bool bTmp = false;

                if (redoStack.Count > 0)
                {
                    bTmp = true;
                }
                return bTmp;
            }
        }
    }

}
