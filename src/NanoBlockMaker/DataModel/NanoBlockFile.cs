/*
 * Holds a whole model as a block list plus a colour list; the constructor creates both as empty
 * lists so callers can add at once.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace NanoBlockMaker.DataModel
{
    //ナノブロックファイル
    class NanoBlockFile
    {
        public List<Color> ColorTypes { get; set; }
        public List<NanoBlockData> Blocks { get; set; }

        public NanoBlockFile()
        {
            Blocks = new List<NanoBlockData>();
            ColorTypes = new List<Color>();
        }
    }
}
