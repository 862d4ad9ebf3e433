/*
 * Wraps a fixed byte array with separate read and write cursors that start at 0 and advance by the
 * size of each value. There are no bounds checks, so going past the end throws from the array
 * access or BitConverter.
 */
using System;

namespace DllShare
{
    /// <summary>
    /// リトルエンディアンのバイトバッファです。
    /// 読み込みと書き込みはそれぞれのポインタの位置で行い、ポインタを進めます。
    /// </summary>
    public class CBuffer
    {
        private byte[] Buffer;
        private int ReadPointer;
        private int WritePointer;

        public CBuffer(int Size)
        {
            Buffer = new byte[Size];
        }

        public void SetBuffer(byte[] _Buffer)
        {
            // The given array is used directly, not copied, and both cursors go back to 0.
            Buffer = _Buffer;
            ReadPointer = 0;
            WritePointer = 0;
        }

        public byte[] GetBuffer()
        {
            return Buffer;
        }

        public int GetSize()
        {
            return Buffer.Length;
        }

        public void SetReadPointer(int Pointer)
        {
            ReadPointer = Pointer;
        }

        public void AddReadPointer(int Add)
        {
            ReadPointer += Add;
        }

        public byte GetDataByte()
        {
            return Buffer[ReadPointer++];
        }

        public UInt16 GetDataUShort()
        {
            UInt16 Data = BitConverter.ToUInt16(Buffer, ReadPointer);
            ReadPointer += 2;
            return Data;
        }

        public UInt32 GetDataUInt()
        {
            UInt32 Data = BitConverter.ToUInt32(Buffer, ReadPointer);
            ReadPointer += 4;
            return Data;
        }

        public void SetDataByte(byte Data)
        {
            Buffer[WritePointer++] = Data;
        }

        public void SetDataUShort(UInt16 Data)
        {
            SetDataByte((byte)Data);
            SetDataByte((byte)(Data >> 8));
        }

        public void SetDataUInt(UInt32 Data)
        {
            // Writes the low half first, and each half low byte first: 0x12345678 becomes 78 56 34
            // 12.
            SetDataUShort((UInt16)Data);
            SetDataUShort((UInt16)(Data >> 16));
        }
    }
}
