/*
 * Reads and writes the model's XML layout. A NanoBlockRoot element holds a Setting element with
 * Color children, which Open treats as optional, and one NanoBlock element per placed block. Each
 * NanoBlock element has attributes for width, height, colour, type and X, Y, Z. Save writes
 * colours with Color.ToString and types by enum name, and Open parses those same forms back with
 * ColorConverter and Enum.Parse. Nothing is caught here, so a missing attribute or an unparsable
 * value throws out of Open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using NanoBlockMaker.DataModel;
using System.Windows.Media;

namespace NanoBlockMaker.Model
{
    static class ModelLogic
    {
        /// <summary>
        /// ファイルを開く
        /// </summary>
        /// <param name="file">ファイルパス</param>
        /// <returns>ナノブロックファイル型のデータ</returns>
        public static NanoBlockFile Open(string file)
        {
            //xmlを読む
            NanoBlockFile _file = new NanoBlockFile();
            // The whole file is read into memory and then parsed. If there is no NanoBlockRoot
            // element, Element returns null and the following loop throws NullReferenceException.
            string data = File.ReadAllText(file);
            XDocument xdoc = XDocument.Parse(data);

            //Xmlファイルにデータがある限り追加していく
            foreach (XElement element in xdoc.Element("NanoBlockRoot").Elements("NanoBlock"))
            {
                _file.Blocks.Add(new NanoBlockData()
                {
                    Block = new NanoBlock()
                    {
                        Width = int.Parse(element.Attribute("Width").Value),
                        Height = int.Parse(element.Attribute("Height").Value),
                        Color = (Color)ColorConverter.ConvertFromString(element.Attribute("Color").Value),
                        Type = (NanoBlockTypes)Enum.Parse(typeof(NanoBlockTypes), element.Attribute("Type").Value),
                    },
                    X = int.Parse(element.Attribute("X").Value),
                    Y = int.Parse(element.Attribute("Y").Value),
                    Z = int.Parse(element.Attribute("Z").Value)
                });
            }
            //色サジェスト
            if (xdoc.Element("NanoBlockRoot").Element("Setting") != null)
            {
                // Colours are gathered into a new list and replace the constructor's list only
                // when at least one Color child was found.
                var colors = new List<Color>();
                foreach (XElement color in xdoc.Element("NanoBlockRoot").Element("Setting").Elements("Color"))
                {
                    colors.Add((Color)ColorConverter.ConvertFromString(color.Value));
                }
                if (colors.Count > 0)
                {
                    _file.ColorTypes = colors;
                }
            }
            return _file;
        }


        /// <summary>
        /// ファイルを保存
        /// </summary>
        /// <param name="file">ファイルパス</param>
        /// <param name="data">保存するデータ</param>
        public static void Save(string file, NanoBlockFile data)
        {
            //格納
            var xdoc = new XDocument();
            var root = new XElement("NanoBlockRoot");

            //セッティングデータの格納
            XElement settings = new XElement("Setting");
            foreach (Color color in data.ColorTypes)
            {
                // The Color is written through its ToString, which gives a #AARRGGBB string that
                // ColorConverter parses back in Open.
                settings.Add(new XElement("Color", color));
            }
            // Setting is always written, even with no colours, and it comes before the blocks.
            // Open accepts it being absent or empty.
            root.Add(settings);

            //実データ部分の格納
            foreach (NanoBlockData block in data.Blocks)
            {
                var element = new XElement("NanoBlock");
                element.Add(new XAttribute("Width", block.Block.Width));
                element.Add(new XAttribute("Height", block.Block.Height));
                // The Color and Type attributes use the same string forms as the Color children
                // and the enum names, matching what Open parses.
                element.Add(new XAttribute("Color", block.Block.Color));
                element.Add(new XAttribute("Type", block.Block.Type));
                element.Add(new XAttribute("X", block.X));
                element.Add(new XAttribute("Y", block.Y));
                element.Add(new XAttribute("Z", block.Z));
                root.Add(element);
            }

            xdoc.Add(root);

            //ファイルに書き込む
            File.WriteAllText(file, xdoc.ToString());

        }
    }
}
