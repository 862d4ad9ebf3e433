/*
 * Keeps an image as a uint grid DIB[x, y] whose low byte is red, then green, then blue, with alpha
 * in the top byte, and converts between that grid and uncompressed Windows bitmap streams.
 * SetDIBData(MemoryStream) parses the file and info headers with GetHeader, checks that the pixel
 * block fits the stream, and fills the grid from 24- or 32-bit bottom-up rows. The writers go the
 * other way. SetHeader builds a 54-byte 24-bit header, GetBitMapData copies a rectangle of the
 * grid, and GetViewBitMapData renders a scaled, panned view, padding each row to four bytes.
 * Header fields read by GetHeader or set by SetInitHeader are reused when writing.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using DllShare;
using System.Drawing.Imaging;

namespace DllPicture
{
    public class CDIBData
    {
        /// <summary>
        /// Indexed [x, y] with y = 0 as the top row; DIBSetup allocates it with every cell zero.
        /// </summary>
        protected uint[,] DIB;
        protected int DIBWidth, DIBHeight;

        /// <summary>
        /// These fields mirror the bitmap file header. GetHeader fills them from a stream,
        /// SetInitHeader from fixed values, and SetHeader reuses BfType and the reserved values.
        /// </summary>
        protected UInt16 BfType;
        protected UInt32 BfSize;
        protected UInt16 BfReserved1;
        protected UInt16 BfReserved2;
        protected UInt32 BfOffBits;

        /// <summary>
        /// Info-header fields; SetHeader copies only the resolution and colour counts from here and
        /// writes its own size, planes and bit count.
        /// </summary>
        protected UInt32 BiSize;
        protected UInt32 BiWidth;
        protected UInt32 BiHeight;
        protected UInt16 BiPlanes;
        protected UInt16 BiBitCount;
        protected UInt32 BiCompression;
        protected UInt32 BiSizeImage;
        protected UInt32 BiXPelsPerMeter; //96dpi:3780, 120dpi:4725, 140dpi:5512, 200dpi:7800
        protected UInt32 BiYPelsPerMeter; //96dpi:3780, 120dpi:4725, 140dpi:5512, 200dpi:7800
        protected UInt32 BiClrUsed;
        protected UInt32 BiClrImportant;

        /// <summary>
        /// Replaces any previous grid, so earlier pixels are lost; width and height must not be
        /// negative.
        /// </summary>
        public void DIBSetup(int _DIBWidth, int _DIBHeight)
        {
            DIBWidth = _DIBWidth;
            DIBHeight = _DIBHeight;
            DIB = new uint[DIBWidth, DIBHeight];
        }

        public Size GetSize()
        {
            return new Size(DIBWidth, DIBHeight);
        }

        public int GetDIBWidth()
        {
            return DIBWidth;
        }

        public int GetDIBHeight()
        {
            return DIBHeight;
        }

        /// <summary>
        /// Fills every cell with the same packed colour, walking rows then columns.
        /// </summary>
        public void ClearDIBData(UInt32 Data)
        {
            for(int y=0; y<DIBHeight; y++)
            {
                for(int x=0; x<DIBWidth; x++)
                {
                    DIB[x, y] = Data;
                }
            }
        }

        /// <summary>
        /// Writes one cell; the empty catch silently ignores coordinates outside the grid or a grid
        /// not yet allocated.
        /// </summary>
        public void SetDIBData(int X, int Y, UInt32 Data)
        {
            try
            {
                DIB[X, Y] = Data;
            }
            catch{}
        }

        public void SetDIBData(MemoryStream SPicture)
        {
            // CBuffer receives the stream's whole internal buffer, which can be longer than its
            // data; the range check below uses SPicture.Length instead.
            CBuffer SPictureBuffer = new CBuffer(0);
            SPictureBuffer.SetBuffer(SPicture.GetBuffer());

            // Parsing leaves the pointer after the info header, so it is moved to BfOffBits, where
            // pixel data starts.
            GetHeader(SPictureBuffer);
            SPictureBuffer.SetReadPointer((int)BfOffBits);
            // 32-bit path: four bytes per pixel need no row padding. Rows are stored bottom-up, so
            // y runs from the last row to 0.
            if((BfType == 0x4D42) && (BiBitCount == 32) && IsPixelDataInRange(SPicture.Length, 4))
            {
                DIBSetup((int)BiWidth, (int)BiHeight);
                for (int y=DIBHeight-1; y>=0; y--)
                {
                    for( int x=0; x<DIBWidth; x++)
                    {
                        // File bytes arrive in blue, green, red, alpha order and are placed so
                        // that red lands in the low byte of the packed value.
                        byte[] Data = new byte[4];

                        Data[2] = SPictureBuffer.GetDataByte();
                        Data[1] = SPictureBuffer.GetDataByte();
                        Data[0] = SPictureBuffer.GetDataByte();
                        Data[3] = SPictureBuffer.GetDataByte();

                        DIB[x, y] = BitConverter.ToUInt32(Data, 0);
                    }
                }
            }
            else if((BfType == 0x4D42) && (BiBitCount == 24) && IsPixelDataInRange(SPicture.Length, 3))
            {

                // 24-bit path: each pixel gets alpha 255, and each row ends with padding to a
                // four-byte boundary.
                DIBSetup((int)BiWidth, (int)BiHeight);

                // Padding bytes per row: width 5 gives 15 bytes, 15 % 4 = 3, so Rest = 1 and each
                // row spans 16 bytes.
                int Rest = (DIBWidth*3)%4;
                if(Rest > 0)
                {
                    Rest = 4 - Rest;
                }
                for(int y=DIBHeight-1; y>=0; y--)
                {
                    for(int x=0; x<DIBWidth; x++)
                    {
                        byte[] Data = new byte[4];

                        Data[2] = SPictureBuffer.GetDataByte();
                        Data[1] = SPictureBuffer.GetDataByte();
                        Data[0] = SPictureBuffer.GetDataByte();
                        Data[3] = 255;

                        DIB[x, y] = BitConverter.ToUInt32(Data, 0);
                    }
                    // Skips the padding bytes without reading them.
                    for (int i = 0; i < Rest; i++ )
                    {
                        SPictureBuffer.AddReadPointer(1);
                    }
                }
            }
            else
            {
                // Any other signature or bit depth, or a failed size check, only shows a message.
                // The grid and its size stay as they were, while the header fields keep the values
                // just read.
                MessageBox.Show("ファイルを入力できません。");
            }
        }

        /// <summary>
        /// Rejects zero sizes and values that do not fit an int, which includes heights the header
        /// stores as negative. It then checks that BiHeight padded rows fit between BfOffBits and
        /// the end of the stream. Example: width 5 at 3 bytes gives RowBytes (15 + 3) / 4 * 4 = 16,
        /// so 1000 bytes after the offset allow at most 62 rows.
        /// </summary>
        private bool IsPixelDataInRange(long StreamLength, int BytesPerPixel)
        {
            if ((BiWidth == 0) || (BiHeight == 0) || (BiWidth > int.MaxValue) || (BiHeight > int.MaxValue))
            {
                return false;
            }
            long RowBytes = ((long)BiWidth * BytesPerPixel + 3) / 4 * 4;
            long Available = StreamLength - BfOffBits;
            if ((Available <= 0) || (RowBytes > Available))
            {
                return false;
            }
            return BiHeight <= Available / RowBytes;
        }

        /// <summary>
        /// Moves past the 54-byte header without reading any field, leaving every header value
        /// unchanged.
        /// </summary>
        public void GetHeaderDummy(CBuffer PictureBuffer)
        {
            PictureBuffer.SetReadPointer(54);
        }

        /// <summary>
        /// Reads from offset 0 in file order: 14 bytes of file header, then 40 bytes of info
        /// header, so the pointer ends at 54.
        /// </summary>
        public void GetHeader(CBuffer PictureBuffer)
        {
            PictureBuffer.SetReadPointer(0);

            //ビットマップ ファイル ヘッダー
            BfType      = PictureBuffer.GetDataUShort();
            BfSize      = PictureBuffer.GetDataUInt();
            BfReserved1 = PictureBuffer.GetDataUShort();
            BfReserved2 = PictureBuffer.GetDataUShort();
            BfOffBits   = PictureBuffer.GetDataUInt();

            //ビットマップ インフォ ヘッダー
            BiSize          = PictureBuffer.GetDataUInt();
            BiWidth         = PictureBuffer.GetDataUInt();
            BiHeight        = PictureBuffer.GetDataUInt();
            BiPlanes        = PictureBuffer.GetDataUShort();
            BiBitCount      = PictureBuffer.GetDataUShort();
            BiCompression   = PictureBuffer.GetDataUInt();
            BiSizeImage     = PictureBuffer.GetDataUInt();
            BiXPelsPerMeter = PictureBuffer.GetDataUInt();
            BiYPelsPerMeter = PictureBuffer.GetDataUInt();
            BiClrUsed       = PictureBuffer.GetDataUInt();
            BiClrImportant  = PictureBuffer.GetDataUInt();
        }

        /// <summary>
        /// Sizes a buffer for the whole 24-bit file and writes a header that always says 24 bits,
        /// offset 54 and no compression. The caller then appends Height rows of Width * 3 + Rest
        /// bytes. BfType comes from the current field, so GetHeader or SetInitHeader must have set
        /// it first.
        /// </summary>
        private CBuffer SetHeader(uint Width, uint Height, int Rest)
        {
            // Example: width 5, height 2 and Rest 1 give (15 + 1) * 2 + 54 = 86 bytes.
            uint Size = ((Width*3+(uint)Rest)*Height) + 54;

            CBuffer Output = new CBuffer((int)Size);

            // Bitmap-File-Header
            Output.SetDataUShort(this.BfType);
            Output.SetDataUInt(Size);
            Output.SetDataUShort(this.BfReserved1);
            Output.SetDataUShort(this.BfReserved2);
            Output.SetDataUInt(54);

            // Bitmap-Info-Header
            Output.SetDataUInt(40);
            Output.SetDataUInt(Width);
            Output.SetDataUInt(Height);
            Output.SetDataUShort(1);
            Output.SetDataUShort(24);
            Output.SetDataUInt(0);
            Output.SetDataUInt(0);
            Output.SetDataUInt(this.BiXPelsPerMeter);
            Output.SetDataUInt(this.BiYPelsPerMeter);
            Output.SetDataUInt(this.BiClrUsed);
            Output.SetDataUInt(this.BiClrImportant);

            return Output;
        }

        /// <summary>
        /// Prepares header fields for a new 24-bit image of the given size, using the same row
        /// padding rule as SetHeader; use it before writing when no file was read.
        /// </summary>
        public void SetInitHeader(int Width, int Height)
        {
            int Rest = (Width*3)%4;
            if(Rest > 0)
            {
                Rest = 4 - Rest;
            }
            this.BfType = 0x4D42;
            this.BfSize = (uint)(Width*3 + Rest)*(uint)Height + 54;
            this.BfReserved1 = 0;
            this.BfReserved2 = 0;
            this.BfOffBits = 54;

            this.BiSize = 40;
            this.BiWidth = (uint)Width;
            this.BiHeight = (uint)Height;
            this.BiPlanes = 1;
            this.BiBitCount = 24;
            this.BiCompression = 0;
            this.BiSizeImage = 0;
            this.BiXPelsPerMeter = 9055;
            this.BiYPelsPerMeter = 9055;
            this.BiClrUsed = 0;
            this.BiClrImportant = 0;
        }

        /// <summary>
        /// Covers the whole grid, with x from 0 to DIBWidth and y from 0 to DIBHeight, upper bounds
        /// exclusive.
        /// </summary>
        public MemoryStream GetBitMapDataAll()
        {
            return GetBitMapData(this.DIBWidth, 0, this.DIBHeight, 0);
        }

        /// <summary>
        /// Copies columns MinX to MaxX-1 and rows MinY to MaxY-1 as a 24-bit bitmap, dropping
        /// alpha. The bounds must lie inside the grid, since DIB is indexed directly. The wait
        /// cursor is shown during the copy and the previous cursor is restored afterwards.
        /// </summary>
        public MemoryStream GetBitMapData(int MaxX, int MinX, int MaxY, int MinY)
        {
            Cursor CursorOld = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            int Rest = ((MaxX-MinX)*3)%4;
            if (Rest > 0)
            {
                Rest = 4 - Rest;
            }

            CBuffer Output = SetHeader((uint)(MaxX-MinX), (uint)(MaxY-MinY), Rest);

            // Bitmap rows are bottom-up, so the last requested row is written first.
            for(int y=MaxY-1; y>=MinY; y--)
            {
                for(int x=MinX; x<MaxX; x++)
                {
                    byte[] Data = BitConverter.GetBytes(this.DIB[x, y]);

                    // Writes blue, green, red, the reverse of the order in which SetDIBData packed
                    // them.
                    Output.SetDataByte(Data[2]);
                    Output.SetDataByte(Data[1]);
                    Output.SetDataByte(Data[0]);
                }
                for(int i=0; i<Rest; i++)
                {
                    Output.SetDataByte(0x00);
                }
            }
            MemoryStream OutputStream = new MemoryStream();

            // Only the bytes written into the buffer are copied. The returned stream's position is
            // left at its end, so a reader must rewind it.
            OutputStream.Write(Output.GetBuffer(), 0, Output.GetSize());

            Output = null;

            Cursor.Current = CursorOld;

            return OutputStream;
        }

        /// <summary>
        /// Renders a ViewSize window of the grid starting at source point SrcBitMap. Each source
        /// pixel is repeated ViewScale times in both directions, choosing the nearest source pixel.
        /// Source points outside the grid come out white through GetPointData.
        /// </summary>
        public MemoryStream GetViewBitMapData(Size ViewSize, PointF SrcBitMap, float ViewScale)
        {
            float BitMapMinX = SrcBitMap.X;
            // This is the bottom edge of the view in source coordinates; rows are emitted from
            // here upward because the bitmap is stored bottom-up.
            float BitMapMaxY = SrcBitMap.Y + ((float)ViewSize.Height/ViewScale);
            int StartX = (int)SrcBitMap.X;
            int StartY = (int)(SrcBitMap.Y + ((float)ViewSize.Height/ViewScale));
            // OffsetX pre-advances the repeat counter for a partial first column. With ViewScale 2
            // and SrcBitMap.X 10.5, StartX is 10 and OffsetX is 1, so column 10 fills one output
            // pixel before column 11 starts.
            int OffsetX = (int)(ViewScale*(BitMapMinX - StartX));
            // Rows work the same way, measured from the bottom: OffsetY is ViewScale times one
            // minus the fractional part of the bottom edge.
            int OffsetY = (int)(ViewScale*(1f - BitMapMaxY + StartY));

            int Rest = (ViewSize.Width*3)%4;
            if (Rest > 0)
            {
                Rest = 4 - Rest;
            }

            CBuffer Output = SetHeader((uint)ViewSize.Width, (uint)ViewSize.Height, Rest);

            int MinX, DisX;
            int SrcY, DisY;

            bool Flag = false;
            byte[] Data = null;

            SrcY = StartY;
            DisY = OffsetY;

            for(int y=0; y<ViewSize.Height; y++)
            {
                MinX = StartX;
                Flag = true;
                DisX = OffsetX;
                for(int x=0; x<ViewSize.Width; x++)
                {
                    // A source pixel is fetched only when the column changes, so repeated output
                    // pixels reuse Data.
                    if(Flag)
                    {
                        Flag = false;
                        Data = GetPointData(MinX, SrcY);
                    }

                    Output.SetDataByte(Data[2]);
                    Output.SetDataByte(Data[1]);
                    Output.SetDataByte(Data[0]);

                    DisX++;
                    // When DisX reaches ViewScale, the next source column begins.
                    if (DisX >= ViewScale)
                    {
                        DisX = 0;
                        MinX++;
                        Flag = true;
                    }
                }
                for(int i=0; i<Rest; i++)
                {
                    Output.SetDataByte(0x00);
                }
                DisY++;
                // SrcY decreases because output rows go upward through the image.
                if (DisY >= ViewScale)
                {
                    DisY = 0;
                    SrcY--;
                }
            }
            MemoryStream OutputStream = new MemoryStream();

            OutputStream.Write(Output.GetBuffer(), 0, Output.GetSize());

            Output = null;

            // As with GetBitMapData, the returned stream is positioned at its end.
            return OutputStream;
        }

        /// <summary>
        /// Out-of-range coordinates give white with full alpha instead of throwing.
        /// </summary>
        private byte[] GetPointData(int DataX, int DataY)
        {
            if((DataX >= 0) && (DataY >= 0) && (DataX < this.DIBWidth) && (DataY < this.DIBHeight))
            {
                return BitConverter.GetBytes(this.DIB[DataX, DataY]);
            }
            return new byte[] { 255, 255, 255, 255 };
        }

        /// <summary>
        /// Reads the packed value as a Win32 colour, whose low byte is red, matching the packing
        /// used here. Coordinates are truncated, and any lookup outside the grid returns white.
        /// </summary>
        public Color GetColor(PointF Point)
        {
            try
            {
                return ColorTranslator.FromWin32((int)this.DIB[(int)Point.X, (int)Point.Y]);
            }
            catch
            {
                return Color.FromArgb(255, 255, 255);
            }
        }
    }
}
