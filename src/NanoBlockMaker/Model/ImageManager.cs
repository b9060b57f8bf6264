/*
 * Draws small bitmaps of a block seen from above and caches them in a static list, so each
 * distinct mix of size, colour, type, border colour and pit colour is drawn once. Both Get
 * overloads fix border and pit to black and return the display ImageSource. GetBuilder lets the
 * caller choose the border and, when pit is omitted, uses the border colour for the pits,
 * returning the editable BitmapBuilder. All three go through Get_Sub, which scans the cache and
 * otherwise constructs an ImageManagerItem, whose constructor does all of the drawing. Items are
 * only ever added to the cache by this class.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NanoBlockMaker.DataModel;
using NorriLia.Modules;

namespace NanoBlockMaker.Model
{
    /// <summary>
    /// 各スタイルのブロックのイメージを生成し
    /// ブロックを効率的に使用し高速化する
    /// </summary>
    static class ImageManager
    {
        #region クラス

        /// <summary>
        /// 保持する各イメージのデータ
        /// </summary>
        class ImageManagerItem
        {
            //各パラメータ
            private int _Width;
            /// <summary>
            /// The six constructor arguments are kept only so ItemEquals can match a later request
            /// against this already drawn image.
            /// </summary>
            private int _Height;
            private Color _Color;
            private NanoBlockTypes _Type;
            private Color _Border;
            private Color _Pit;

            /// <summary>
            /// 表示用プロパティ
            /// </summary>
            public ImageSource Source { get; private set; }

            /// <summary>
            /// 編集用プロパティ
            /// </summary>
            public BitmapBuilder Builder { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ImageManagerItem(int width, int height, Color color, NanoBlockTypes type, Color border, Color pit)
            {
                //パラメータ保存
                _Width = width;
                _Height = height;
                _Color = color;
                _Type = type;
                _Border = border;
                _Pit = pit;

                //データを扱いやすくするためにブロックデータに
                NanoBlock block = new NanoBlock() { Color = color, Height = height, Type = type, Width = width };

                //ビットマップの作成
                BitmapBuilder builder = new BitmapBuilder(block.Width * 8, block.Height * 8, block.Color);

                //縁の設定
                if (block.Type == NanoBlockTypes.Circle)
                {
                    //画像の再生成
                    builder = new BitmapBuilder(block.Width * 8, block.Height * 8);
                    //手動で
                    builder.SetPixel(2, 0, _Border);
                    // Circle outline: border pixels form a ring inside the first 8×8 cell only,
                    // because the coordinates are fixed, so a circle wider or taller than 1 still
                    // draws just that cell. The bitmap was rebuilt without a colour argument, so
                    // the corners outside the ring are left as that constructor leaves them
                    // instead of being filled with the block colour.
                    builder.SetPixel(3, 0, _Border);
                    builder.SetPixel(4, 0, _Border);
                    builder.SetPixel(5, 0, _Border);
                    builder.SetPixel(1, 1, _Border);
                    builder.SetPixel(6, 1, _Border);
                    builder.SetPixel(0, 2, _Border);
                    builder.SetPixel(7, 2, _Border);
                    builder.SetPixel(0, 3, _Border);
                    builder.SetPixel(7, 3, _Border);
                    builder.SetPixel(0, 4, _Border);
                    builder.SetPixel(7, 4, _Border);
                    builder.SetPixel(0, 5, _Border);
                    builder.SetPixel(7, 5, _Border);
                    builder.SetPixel(1, 6, _Border);
                    builder.SetPixel(6, 6, _Border);
                    builder.SetPixel(2, 7, _Border);
                    builder.SetPixel(3, 7, _Border);
                    builder.SetPixel(4, 7, _Border);
                    builder.SetPixel(5, 7, _Border);

                    // Fill pixels inside the ring. The four centre pixels (3,3), (4,3), (3,4) and
                    // (4,4) get the block colour, while the eight pixels around them are skipped
                    // on purpose. Those are exactly the pit ring positions that the pit loop below
                    // paints, since a circle is not a half block.
                    builder.SetPixel(2, 1, block.Color);
                    builder.SetPixel(3, 1, block.Color);
                    builder.SetPixel(4, 1, block.Color);
                    builder.SetPixel(5, 1, block.Color);
                    builder.SetPixel(1, 2, block.Color);
                    builder.SetPixel(2, 2, block.Color);
                    builder.SetPixel(5, 2, block.Color);
                    builder.SetPixel(6, 2, block.Color);
                    builder.SetPixel(1, 3, block.Color);
                    builder.SetPixel(3, 3, block.Color);
                    builder.SetPixel(4, 3, block.Color);
                    builder.SetPixel(6, 3, block.Color);
                    builder.SetPixel(1, 4, block.Color);
                    builder.SetPixel(3, 4, block.Color);
                    builder.SetPixel(4, 4, block.Color);
                    builder.SetPixel(6, 4, block.Color);
                    builder.SetPixel(1, 5, block.Color);
                    builder.SetPixel(2, 5, block.Color);
                    builder.SetPixel(5, 5, block.Color);
                    builder.SetPixel(6, 5, block.Color);
                    builder.SetPixel(2, 6, block.Color);
                    builder.SetPixel(3, 6, block.Color);
                    builder.SetPixel(4, 6, block.Color);
                    builder.SetPixel(5, 6, block.Color);
                }
                else
                {
                    //壁の作成
                    for (int i = 0; i < block.Width * 8; i++)
                    {
                        // A one-pixel frame goes around the whole bitmap rather than around each
                        // cell. For a 2×1 block, i runs from 0 to 15 and the bottom edge is y = 7,
                        // giving one 16×8 outline. The filled bitmap created earlier already
                        // supplies the block colour inside the frame.
                        builder.SetPixel(i, 0, _Border);
                        builder.SetPixel(i, (block.Height * 8 - 1), _Border);

                    }
                    for (int i = 0; i < block.Height * 8; i++)
                    {
                        builder.SetPixel(0, i, _Border);
                        builder.SetPixel(block.Width * 8 - 1, i, _Border);
                    }
                }

                //穴の描画
                if (block.Type != NanoBlockTypes.Harf)
                {
                    //四角い穴でいっぱいに
                    for (int i = 0; i < block.Width; i++)
                        for (int j = 0; j < block.Height; j++)
                        {
                            //穴のパターン
                            builder.SetPixel(i * 8 + 3, j * 8 + 2, _Pit);
                            // For cell (i, j) the eight-pixel pit ring lies at x = i*8+2..5 and y
                            // = j*8+2..5, centred in the cell. For example, cell (1,0) starts with
                            // pixels (11,2) and (12,2).
                            builder.SetPixel(i * 8 + 4, j * 8 + 2, _Pit);
                            builder.SetPixel(i * 8 + 2, j * 8 + 3, _Pit);
                            builder.SetPixel(i * 8 + 5, j * 8 + 3, _Pit);
                            builder.SetPixel(i * 8 + 2, j * 8 + 4, _Pit);
                            builder.SetPixel(i * 8 + 5, j * 8 + 4, _Pit);
                            builder.SetPixel(i * 8 + 3, j * 8 + 5, _Pit);
                            builder.SetPixel(i * 8 + 4, j * 8 + 5, _Pit);
                        }
                }
                else
                {
                    //ハーフでの穴の描画
                    if (block.Width == 2)
                    {
                        //横にいっぱいの穴
                        builder.SetPixel(7, 2, _Pit);
                        // A half block two wide gets a single pit, which is the normal ring
                        // shifted right by 4 pixels (x 6..9). It straddles the boundary between
                        // the two cells at x = 8.
                        builder.SetPixel(8, 2, _Pit);
                        builder.SetPixel(6, 3, _Pit);
                        builder.SetPixel(9, 3, _Pit);
                        builder.SetPixel(6, 4, _Pit);
                        builder.SetPixel(9, 4, _Pit);
                        builder.SetPixel(7, 5, _Pit);
                        builder.SetPixel(8, 5, _Pit);
                    }
                    else
                    {
                        //縦にいっぱいの大
                        builder.SetPixel(3, 6, _Pit);
                        // Any other half block width gets the ring shifted down by 4 pixels
                        // instead (y 6..9), centred on y = 8. That placement needs a bitmap at
                        // least 10 pixels tall, which a 1×2 block gives.
                        builder.SetPixel(4, 6, _Pit);
                        builder.SetPixel(2, 7, _Pit);
                        builder.SetPixel(5, 7, _Pit);
                        builder.SetPixel(2, 8, _Pit);
                        builder.SetPixel(5, 8, _Pit);
                        builder.SetPixel(3, 9, _Pit);
                        builder.SetPixel(4, 9, _Pit);
                    }
                }

                //保存
                Builder = builder;
                // Both are taken once here, and the cached item hands out these same instances on
                // every later match.
                Source = builder.BitmapSource;
            }

            /// <summary>
            /// 同じ情報を持つかの比較
            /// </summary>
            /// <param name="width">幅</param>
            /// <param name="height">高さ</param>
            /// <param name="color">色</param>
            /// <param name="type">タイプ</param>
            /// <param name="border">表の線の色</param>
            /// <param name="pit">裏の線の色</param>
            /// <returns>すべて一致すればtrue</returns>
            public bool ItemEquals(int width, int height, Color color, NanoBlockTypes type, Color border, Color pit)
            {
                // All six values must match. Colour comparison is by value, so two separately
                // created colours with equal channels find the same cached item.
                return _Width.Equals(width)
                    && _Height.Equals(height)
                    && _Color.Equals(color)
                    && _Type.Equals(type)
                    && _Border.Equals(border)
                    && _Pit.Equals(pit);
            }
        }

        #endregion

        #region 定義

        /// <summary>
        /// 保持してるアイテム
        /// </summary>
        static List<ImageManagerItem> _Images = new List<ImageManagerItem>();

        #endregion

        #region メソッド

        /// <summary>
        /// ビジュアル情報を取得する
        /// </summary>
        /// <param name="data">NanoBlock情報</param>
        /// <returns>イメージ</returns>
        public static ImageSource Get(NanoBlock data)
        {
            // Display images use black for both border and pit, so they share cache entries with
            // GetBuilder calls that pass black.
            return Get_Sub(data.Width, data.Height, data.Color, data.Type, Colors.Black, Colors.Black).Source;
        }

        /// <summary>
        /// ビジュアル情報を取得する
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="color">色</param>
        /// <param name="type">タイプ</param>
        /// <returns>イメージ</returns>
        public static ImageSource Get(int width, int height, Color color, NanoBlockTypes type)
        {
            return Get_Sub(width, height, color, type, Colors.Black, Colors.Black).Source;
        }

        /// <summary>
        /// builderを取得する
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="color">色</param>
        /// <param name="type">タイプ</param>
        /// <param name="border">表の線の色</param>
        /// <param name="pit">裏の線の色</param>
        /// <returns>builder</returns>
        public static BitmapBuilder GetBuilder(int width, int height, Color color, NanoBlockTypes type, Color border, Color? pit = null)
        {
            // A null pit falls back to the border colour. So GetBuilder(w, h, c, t, Colors.Red)
            // and the same call with pit Colors.Red return the same cached builder.
            return Get_Sub(width, height, color, type, border, (pit == null? border : pit.Value)).Builder;
        }

        /// <summary>
        /// 情報を検索、保持を行う
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="color">色</param>
        /// <param name="type">タイプ</param>
        /// <param name="border">表の線の色</param>
        /// <param name="pit">裏の線の色</param>
        /// <returns>保持しているアイテム</returns>
        private static ImageManagerItem Get_Sub(int width, int height, Color color, NanoBlockTypes type, Color border, Color pit)
        {
            //検索
            foreach(ImageManagerItem item in _Images)
            {
                // Linear search: the first item whose six values match is reused, so lookup time
                // grows with the number of distinct images ever requested.
                if (item.ItemEquals(width, height, color, type, border, pit))
                    return item;
            }

            //なければ新規作成して、保持
            ImageManagerItem created = new ImageManagerItem(width, height, color, type, border, pit);
            // New items are appended and stay in the static list for the life of the process.
            _Images.Add(created);
            return created;
        }

        #endregion
    }
}
