/*
 * Keeps display colours and fonts for three kinds of text, stored under cmd, key and scr, in
 * value.xml in the program folder. The values are loaded into private fields that the six
 * properties expose. creathl writes a default file. updatehl and readxml each call creathl first
 * when the file is missing, then edit one element or load all values. str2font and str2color parse
 * stored strings with the System.Drawing type converters, and font2str and color2str produce the
 * matching text. ifiniexist is a separate loader that sets only the three colours, taking colour
 * names from Data\Ge.ini through IniFiles.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace GsEditor
{
    class usexml
    {
        private System.Drawing.Color cmdcolor = new System.Drawing.Color();
        private System.Drawing.Color keycolor = new System.Drawing.Color();
        private System.Drawing.Color scrcolor = new System.Drawing.Color();
        private System.Drawing.Font cmdfont;
        private System.Drawing.Font keyfont;
        private System.Drawing.Font scrfont;

        public string creathl()
        {
            //创建配置文件并给出默认配置，方法返回值若为ok则表示配置文件创建成功
            string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\value.xml";

            // Passing a file name creates or truncates value.xml, so calling this overwrites any
            // saved settings with the defaults below.
            XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.Default);
            //使用自动缩进便于阅读 
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 6;
            //使用WriteStartDocument方法开始文档编写，
            writer.WriteStartDocument();
            // The layout is Root containing cmd, key and scr, each with Color, Font, Bold and
            // Italic children. updatehl and readxml address these by the same XPath names.
            writer.WriteStartElement("", "Root", "");

            writer.WriteStartElement("", "cmd", "");
            writer.WriteStartElement("", "Color", "");
            writer.WriteString("Brown");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Font", "");
            writer.WriteString("Arial");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Bold", "");
            writer.WriteString("false");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Italic", "");
            writer.WriteString("false");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Flush();

            writer.WriteStartElement("", "key", "");
            writer.WriteStartElement("", "Color", "");
            writer.WriteString("Blue");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Font", "");
            writer.WriteString("Arial");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Bold", "");
            writer.WriteString("false");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Italic", "");
            writer.WriteString("false");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Flush();


            writer.WriteStartElement("", "scr", "");
            writer.WriteStartElement("", "Color", "");
            writer.WriteString("Blue");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Font", "");
            writer.WriteString("Arial");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Bold", "");
            writer.WriteString("false");
            writer.WriteEndElement();
            writer.WriteStartElement("", "Italic", "");
            writer.WriteString("false");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Flush();

            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
            // "ok" is returned whenever the writer finishes. A write failure throws instead, and
            // callers outside a try see that exception.
            return "ok";
        }
        /// <summary>
        /// keytype and valtype form the path /Root/keytype/valtype. For example, ("key", "Color",
        /// "Red") sets /Root/key/Color to "Red".
        /// </summary>
        public bool updatehl(string keytype, string valtype, string newval)
        {
           bool issaved=false;  //定义保存是否成功
           if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory+"\\value.xml"))
           {
               //若value.xml文件不存在则调用创建配置文件函数
               creathl();
           }

            //打开配置文件
           string settingfile = AppDomain.CurrentDomain.BaseDirectory + "\\value.xml";
            XmlDocument objxmldoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            objxmldoc.XmlResolver = null;
            try
            {
                //读实体xml对象
                objxmldoc.Load(settingfile);
                //定义xml局部节点对象
                XmlNamespaceManager mag = new XmlNamespaceManager(objxmldoc.NameTable);
                //定义选择单节点对象，结合XPath
                XmlNode node = objxmldoc.SelectSingleNode("/Root/" + keytype + "/" + valtype, mag);
                //替换节点内容
                node.InnerText = newval.Trim();
                //保存文件
                objxmldoc.Save(settingfile);
                // If the path names no element, SelectSingleNode returns null and setting
                // InnerText throws, which the catch turns into false with the file unchanged.
                issaved = true;
                return issaved;
            }
            catch //有错说明不成功，返回false
            {                
                return issaved;
            }

        }

        public System.Drawing.Color Cmdcolor
        {
            get { return cmdcolor; }
            set { cmdcolor = value; }
        }

        public System.Drawing.Color Keycolor
        {
            get { return keycolor; }
            set { keycolor = value; }
        }

        public System.Drawing.Color Scrcolor
        {
            get { return scrcolor; }
            set { scrcolor = value; }
        }

        public System.Drawing.Font Cmdfont
        {
            get { return cmdfont; }
            set { cmdfont = value; }
        }

        public System.Drawing.Font Keyfont
        {
            get { return keyfont; }
            set { keyfont = value; }
        }

        public System.Drawing.Font Scrfont
        {
            get { return scrfont; }
            set { scrfont = value; }
        }

        /// <summary>
        /// Returns false if any element is missing or any value fails to parse. Fields assigned
        /// before the failure keep their new values, so a partial load is possible. Exceptions from
        /// creathl are raised outside the try and reach the caller.
        /// </summary>
        public bool  readxml()
        {
            /*该函数有异常抛出*/

            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\value.xml"))
            {
                //若value.xml文件不存在则调用创建配置文件函数
                creathl();                
            }

            //打开配置文件
            string settingfile = AppDomain.CurrentDomain.BaseDirectory + "\\value.xml";
            XmlDocument objxmldoc =new XmlDocument();
            objxmldoc.XmlResolver = null;
            try
            {
                //读实体xml对象
                objxmldoc.Load(settingfile);
                //定义xml局部节点对象
                XmlNamespaceManager mag = new XmlNamespaceManager(objxmldoc.NameTable);
                //定义选择单节点对象，结合XPath
                XmlNode node = objxmldoc.SelectSingleNode("/Root/cmd/Color", mag);
                //为命令文本颜色赋值
                this.cmdcolor = str2color(node.InnerText);
                //为命令字体赋值
                node = objxmldoc.SelectSingleNode("/Root/cmd/Font", mag);
                // With the defaults from creathl, Color "Brown" becomes Color.Brown, and Font
                // "Arial" is parsed by FontConverter.
                this.cmdfont = str2font( node.InnerText);

                //为关键字颜色赋值
                node = objxmldoc.SelectSingleNode("/Root/key/Color", mag);
                this.keycolor =  str2color( node.InnerText);
                //为关键字字体赋值
                node = objxmldoc.SelectSingleNode("/Root/key/Font", mag);
                this.keyfont =  str2font( node.InnerText);

                //为命令返回文本颜色赋值
                node = objxmldoc.SelectSingleNode("/Root/scr/Color", mag);
                this.scrcolor =  str2color(node.InnerText);
                //为命令返回文本字体赋值
                node = objxmldoc.SelectSingleNode("/Root/scr/Font", mag);
                this.scrfont = str2font(node.InnerText);
                return true;
            }
            catch //若读取配置文件失败，返回false
            {
                return false;
            }
        }

        public System.Drawing.Font str2font(string str)
        {
            //有异常抛出
            System.Drawing.FontConverter fontcvt = new System.Drawing.FontConverter();
            // Accepts text in the form font2str produces, such as a family name followed by a
            // size. Invalid text makes the converter throw, and a null str throws at Trim.
            return (System.Drawing.Font)fontcvt.ConvertFromString(str.Trim());
        }
        public string font2str(System.Drawing.Font font)
        {
            System.Drawing.FontConverter fontcvt = new System.Drawing.FontConverter();
            return fontcvt.ConvertToString(font);
        }

        /// <summary>
        /// ColorConverter accepts known names such as "Blue" and also numeric forms such as "255,
        /// 0, 0". An unparseable string throws.
        /// </summary>
        public System.Drawing.Color str2color(string str)
        {
            //有异常抛出
            System.Drawing.ColorConverter colorcvt = new System.Drawing.ColorConverter();
            return (System.Drawing.Color)colorcvt.ConvertFromString(str.Trim());
        }
        public string color2str(System.Drawing.Color color)
        {
            System.Drawing.ColorConverter colorcvt = new System.Drawing.ColorConverter();
            return colorcvt.ConvertToString(color);
        }

        //如果当前配置是存在ini文件的话，调用该方法读取颜色配置文件
        public void ifiniexist()
        {
            // Any exception in this block, including one raised while opening or reading Ge.ini,
            // ends in the same warning box.
            try
            {
                IniFiles ini = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + @"Data\Ge.ini");

                // The section is ColorSet with the keys CMD, KEY and SCR. The fonts are not read
                // here and keep whatever values they already had.
                string colorstr = ini.ReadString("ColorSet", "CMD", "");
                this.cmdcolor = System.Drawing.Color.FromName(colorstr);
                colorstr = ini.ReadString("ColorSet", "KEY", "");
                this.keycolor = System.Drawing.Color.FromName(colorstr);
                colorstr = ini.ReadString("ColorSet", "SCR", "");
                this.scrcolor = System.Drawing.Color.FromName(colorstr);
                // FromName does not throw for a misspelt or empty name: it gives an unknown,
                // transparent colour, which is refused here so that the warning below shows.
                if (!cmdcolor.IsKnownColor || !keycolor.IsKnownColor || !scrcolor.IsKnownColor)
                {
                    // Colours assigned before the check stay in the fields even though the warning
                    // is shown.
                    throw new FormatException();
                }
            }
            catch
            {
                MessageBox.Show("配置文件中的颜色信息有误，请在工具-系统设置中进行重新配置！", "gsedit");
            }
        }

        
    }
}
