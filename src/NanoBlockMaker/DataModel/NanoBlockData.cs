/*
 * Pairs a NanoBlock with integer X, Y and Z coordinates; this is the unit ModelLogic writes and
 * reads.
 */
namespace NanoBlockMaker.DataModel
{
    //ナノブロックデータ(削除、追加ウィンドウなどで使用)
    class NanoBlockData
    {
        public NanoBlock Block { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
    }
}
