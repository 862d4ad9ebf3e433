/*
 * Reads an image file's bytes, finds the TIFF header, and stores the orientation value from the
 * first IFD in Rotate. For TIFF files the header is at the start; for JPEG files it is inside the
 * APP1 Exif segment. Any exception while reading or parsing, including a file too short to index,
 * leaves Rotate at 0.
 */
using System;
using System.IO;

namespace DllExifData
{
    /// <summary>
    /// 画像ファイルの EXIF データを読み取ります。
    /// </summary>
    public class CFileCheckData
    {
        /// <summary>
        /// EXIF の向き(タグ 0x0112)。無い時は 0
        /// </summary>
        public uint Rotate;

        public CFileCheckData(string FileName)
        {
            try
            {
                byte[] Data = File.ReadAllBytes(FileName);
                int Tiff = FindTiffHeader(Data);
                if (Tiff >= 0)
                {
                    Rotate = ReadOrientation(Data, Tiff);
                }
            }
            catch
            {
                // 読めないファイルは向きなし
            }
        }

        // TIFF ヘッダの位置(TIFF ファイルは先頭、JPEG は APP1 "Exif" の中)
        private static int FindTiffHeader(byte[] Data)
        {
            // "II" marks little-endian TIFF data and "MM" big-endian.
            if ((Data[0] == 'I' && Data[1] == 'I') || (Data[0] == 'M' && Data[1] == 'M'))
            {
                return 0;
            }
            if (Data[0] != 0xFF || Data[1] != 0xD8)
            {
                return -1;
            }
            int Pos = 2;
            // Walks JPEG segments after the FF D8 start marker. It stops at start-of-scan (FF DA)
            // or at any byte that is not FF.
            while (Pos + 4 <= Data.Length && Data[Pos] == 0xFF && Data[Pos + 1] != 0xDA)
            {
                // The big-endian length counts its own two bytes but not the marker, so the next
                // segment is at Pos + 2 + Length.
                int Length = (Data[Pos + 2] << 8) | Data[Pos + 3];
                if (Data[Pos + 1] == 0xE1 && Data[Pos + 4] == 'E' && Data[Pos + 5] == 'x' && Data[Pos + 6] == 'i' && Data[Pos + 7] == 'f')
                {
                    // Bytes Pos+4 to Pos+9 hold the Exif identifier, so an APP1 segment at 2 gives
                    // a TIFF header at 12.
                    return Pos + 10;
                }
                Pos += 2 + Length;
            }
            return -1;
        }

        // IFD0 の向きタグを読む
        private static uint ReadOrientation(byte[] Data, int Tiff)
        {
            bool Big = Data[Tiff] == 'M';
            // The first IFD offset is counted from the TIFF header, not from the start of the
            // file.
            int Ifd = Tiff + (int)ReadUInt(Data, Tiff + 4, 4, Big);
            int Count = (int)ReadUInt(Data, Ifd, 2, Big);
            for (int i = 0; i < Count; i++)
            {
                // Each entry is 12 bytes: tag, type, count, then the value field. The orientation
                // value is the first 2 bytes of that field.
                int Entry = Ifd + 2 + i * 12;
                if (ReadUInt(Data, Entry, 2, Big) == 0x0112)
                {
                    return ReadUInt(Data, Entry + 8, 2, Big);
                }
            }
            return 0;
        }

        private static uint ReadUInt(byte[] Data, int Pos, int Size, bool Big)
        {
            uint Value = 0;
            for (int i = 0; i < Size; i++)
            {
                // For bytes 01 02, big-endian gives 0x0102 and little-endian gives 0x0201.
                Value |= (uint)Data[Pos + i] << (8 * (Big ? Size - 1 - i : i));
            }
            return Value;
        }
    }
}
