/*
 * Holds one block's width, height, colour and type with no position; NanoBlockData adds the
 * coordinates.
 */
using System;
using System.Windows.Media; //追加

namespace NanoBlockMaker.DataModel
{
    //ナノブロックデータ(空間に配置するのではなくリスト用)
    class NanoBlock
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public Color Color { get; set; }
        public NanoBlockTypes Type { get; set; }
    }
}
