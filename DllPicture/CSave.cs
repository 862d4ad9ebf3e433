/*
 * Stores the canvas size, background colour, each picture's placement and the text labels as XML
 * through XmlSerializer, and restores them into a CMultiPicture. For each picture only its file
 * name, ID and geometry are kept. On opening, each picture is rebuilt from its image file, so a
 * picture whose file fails to open is left out with a message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DllPicture
{
    /// <summary>
    /// 壁紙の編集用データ(.WPD)の保存と読み込みです。
    /// キャンバスの大きさと背景色、画像(重なり順)とテキストラベルを XML で持ちます。
    /// </summary>
    public class CSave
    {
        public static void SaveFile(CMultiPicture MultiPicture, string FileName)
        {
            // ViewSize and ViewDIBBackColor are static on CMultiPicture, so they are shared by
            // every instance rather than read from the one passed in.
            CSaveData Data = new CSaveData()
            {
                ViewSize = CMultiPicture.ViewSize,
                ViewDIBBackColor = CMultiPicture.ViewDIBBackColor,
                TextObjectList = MultiPicture.TextObjectList
            };
            // Pictures are written in list order, which is the stacking order that OpenFile
            // rebuilds.
            foreach (CPictureData Picture in MultiPicture.PictureList)
            {
                Data.PictureList.Add(new CSavePicture()
                {
                    FileName = Picture.FileName,
                    PictureID = Picture.PictureID,
                    Center = Picture.Center,
                    PictureSize = Picture.PictureSize,
                    Angle = Picture.Angle,
                    TrimmingLine = Picture.TrimmingLine
                });
            }
            XmlSerializer Serializer = new XmlSerializer(typeof(CSaveData));
            // StreamWriter overwrites an existing file. Write and serialization errors propagate
            // to the caller, unlike in OpenFile.
            using (StreamWriter sw = new StreamWriter(FileName))
            {
                Serializer.Serialize(sw, Data);
            }
        }

        public static void OpenFile(CMultiPicture MultiPicture, string FileName)
        {
            CSaveData Data;
            try
            {
                XmlSerializer Serializer = new XmlSerializer(typeof(CSaveData));
                using (StreamReader sr = new StreamReader(FileName))
                {
                    Data = (CSaveData)Serializer.Deserialize(sr);
                }
            }
            catch
            {
                // Returning before any assignment leaves the current canvas, pictures and labels
                // untouched when the file can't be read or parsed.
                MessageBox.Show("壁紙データファイルを読み込めません。\n" + FileName);
                return;
            }

            // From here on, the current state is replaced. Each picture below is built with the
            // same saved ViewSize that is set here.
            CMultiPicture.ViewSize = Data.ViewSize;
            CMultiPicture.ViewDIBBackColor = Data.ViewDIBBackColor;
            MultiPicture.PictureList.Clear();
            foreach (CSavePicture Save in Data.PictureList)
            {
                try
                {
                    // A failure on one picture only skips that picture. The loop carries on, so
                    // the list can end up partly loaded.
                    CPictureData Picture = new CPictureData(Save.FileName, Save.PictureID, Data.ViewSize)
                    {
                        Center = Save.Center,
                        PictureSize = Save.PictureSize,
                        Angle = Save.Angle,
                        TrimmingLine = Save.TrimmingLine
                    };
                    Picture.UpdateFrame();
                    Picture.SetDIB();
                    MultiPicture.PictureList.Add(Picture);
                }
                catch
                {
                    MessageBox.Show("ファイルを開けません。\n" + Save.FileName);
                }
            }
            // Labels need no image files, so they are restored as a whole after the pictures.
            MultiPicture.TextObjectList.Clear();
            MultiPicture.TextObjectList.AddRange(Data.TextObjectList);
        }
    }

    // 保存データ
    public class CSaveData
    {
        public Size ViewSize;
        public int ViewDIBBackColor;
        /// <summary>
        /// The lists start non-null, so a file that lacks either element still deserializes to an
        /// empty list.
        /// </summary>
        public List<CSavePicture> PictureList = new List<CSavePicture>();
        public List<CPictureObject> TextObjectList = new List<CPictureObject>();
    }

    // 保存する画像1枚分
    public class CSavePicture
    {
        public string FileName;
        public int PictureID;
        public PointF Center;
        public SizeF PictureSize;
        public float Angle;
        public CPictureObject TrimmingLine = new CPictureObject();
    }
}
