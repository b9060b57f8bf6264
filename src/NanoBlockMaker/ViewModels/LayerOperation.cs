/*
 * Pairs the blocks an edit adds with the blocks it removes; LayerViewModel accepts null for either
 * side and replays the pair for undo and redo.
 */
using System.Collections.Generic;

namespace NanoBlockMaker.ViewModels
{
    public class LayerOperation
    {
        public ICollection<BlockViewModel> Addings { get; private set; }
        public ICollection<BlockViewModel> Removeings { get; private set; }

        public LayerOperation(ICollection<BlockViewModel> addings, ICollection<BlockViewModel> removings)
        {
            this.Addings = addings;
            this.Removeings = removings;
        }
    }
}
