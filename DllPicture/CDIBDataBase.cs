/*
 * Decodes 24- and 32-bit BMP data held in a MemoryStream into a two-dimensional int array indexed
 * [x, y], with y = 0 as the top row. It also encodes all or part of that array back into 24-bit
 * BMP streams, optionally enlarged by an integer scale for display. SetDIBData parses the header
 * through GetHeader into private fields, checks the length with HasPixelData, then fills the array
 * after DIBSetup. The encoders build a 54-byte header with SetHeader, which reuses some fields
 * from the last parsed header, then append bottom-up pixel rows padded to four bytes. The static
 * GetDIBColor pair converts between Color and the packed int.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using DllShare;
namespace DllPicture {
	public class CDIBDataBase {
		/// <summary>
		/// Each value packs R, G and B into bytes 0, 1 and 2 of the BitConverter byte order, with
		/// byte 3 zero.
		/// </summary>
		public int[,] DIB;
		public uint DIBWidth, DIBHeight;
		/// <summary>
		/// These mirror the BMP file header and info header as read by GetHeader; several are
		/// copied into headers written by SetHeader.
		/// </summary>
		private UInt16 BfType;
		private UInt32 BfSize;
		private UInt16 BfReserved1;
		private UInt16 BfReserved2;
		private UInt32 BfOffBits;
		private UInt32 BiSize;
		private UInt32 BiWidth;
		private UInt32 BiHeight;
		private UInt16 BiPlanes;
		private UInt16 BiBitCount;
		private UInt32 BiCompression;
		private UInt32 BiSizeImage;
		private UInt32 BiXPelsPerMeter;
		private UInt32 BiYPelsPerMeter;
		private UInt32 BiClrUsed;
		private UInt32 BiClrImportant;
		//----------------------------------------------------------
		// 描画データの準備
		//----------------------------------------------------------
		public void DIBSetup( uint _DIBWidth, uint _DIBHeight ) {
			DIBWidth = _DIBWidth;
			DIBHeight = _DIBHeight;
			// Allocates a fresh array, discarding any previous pixels; every entry starts at zero,
			// which is black.
			DIB = new int[ DIBWidth, DIBHeight ];
		}
		//----------------------------------------------------------
		// バイナリデータをセットする
		//----------------------------------------------------------
		public void SetDIBData( MemoryStream SPicture ) {
			DllShare.CBuffer PictureBuffer = new DllShare.CBuffer(0);
			// The header and pixels are parsed from the stream's underlying buffer, which may be
			// longer than its Length; HasPixelData checks against Length instead.
			PictureBuffer.SetBuffer(SPicture.GetBuffer()); 
			GetHeader(PictureBuffer);
			// Pixel data starts at the offset given in the file header, not necessarily right
			// after the 54 header bytes.
			PictureBuffer.SetReadPointer((int)BfOffBits);
			// 0x4D42 is the BMP "BM" signature as a 16-bit value. On any rejection a message is
			// shown and DIB keeps its old contents, though the header fields have already been
			// overwritten.
			if( BfType == 0x4D42 ) {
				if( BiBitCount == 32 && HasPixelData( SPicture.Length, 4 ) ) {
					DIBSetup( BiWidth, BiHeight );
					// BMP rows are stored bottom-up, so the first row read fills y = DIBHeight - 1
					// and the last fills y = 0.
					for( int i = (int)(DIBHeight - 1); i >= 0; i-- ) {
						for( int j = 0; j < DIBWidth; j++ ) {
							byte[] ec = {0,0,0,0};
							// The file gives B, G, R in that order; they are stored reversed so
							// that R lands in byte 0.
							ec[2] = PictureBuffer.GetDataByte();
							ec[1] = PictureBuffer.GetDataByte();
							ec[0] = PictureBuffer.GetDataByte();
							// 32-bit rows need no padding because each pixel already takes four
							// bytes.
							PictureBuffer.AddReadPointer(1);
							// alphaの分を読み飛ばす。
							ec[3] = 0;	// alpha分を追加
							DIB[j,i] = System.BitConverter.ToInt32(ec,0);
						}
					}
				} else if( BiBitCount == 24 && HasPixelData( SPicture.Length, 3 ) ) {
					DIBSetup( BiWidth, BiHeight );
					// Each 24-bit row is padded to a multiple of four bytes. For width 5, 15 % 4 =
					// 3, so Rest becomes 1 and a row takes 16 bytes; width 4 gives 12 % 4 = 0 and
					// no padding.
					int Rest = (int)((DIBWidth * 3) % 4);		// あまり
					if( Rest > 0 ) {
						Rest = 4 - Rest;
					}
					for( int i = (int)(DIBHeight - 1); i >= 0; i-- ) {
						for( int j = 0; j < DIBWidth; j++ ) {
							byte[] ec = {0,0,0,0};
							ec[2] = PictureBuffer.GetDataByte();
							ec[1] = PictureBuffer.GetDataByte();
							ec[0] = PictureBuffer.GetDataByte();
							ec[3] = 0;
							DIB[j,i] = System.BitConverter.ToInt32(ec,0);
						}
						// Skips the padding so the next row starts at its aligned position.
						for( int j = 0; j < Rest; j++ ) {
							PictureBuffer.AddReadPointer(1);
						}
					}
				} else {
					MessageBox.Show("ファイルを入力できません。");
				}
			} else {
				MessageBox.Show("ファイルを入力できません。");
			}
		}
		//----------------------------------------------------------
		// ヘッダのサイズに見合う画素データがあるか確認する
		//----------------------------------------------------------
		private bool HasPixelData( long Length, int BytesPerPixel ) {
			// Values above int.MaxValue are refused, which includes negative (top-down) heights
			// read as uint.
			if( BiWidth > int.MaxValue || BiHeight > int.MaxValue ) {
				return( false );
			}
			// The row size is rounded up to four bytes: width 5 at 3 bytes per pixel gives (15 +
			// 3) / 4 * 4 = 16.
			long RowSize = ((long)BiWidth * BytesPerPixel + 3) / 4 * 4;
			// The last row must end within the stream; offset 54, 16-byte rows and height 2 need a
			// Length of at least 86.
			return( BfOffBits + RowSize * BiHeight <= Length );
		}
		//----------------------------------------------------------
		// ファイルヘッダを取得
		//----------------------------------------------------------
		public void GetHeader( DllShare.CBuffer PictureBuffer ){
			// The fields are read one after another from offset 0, in the layout of the 14-byte
			// file header followed by the 40-byte info header, so the order of these calls must
			// not change.
			PictureBuffer.SetReadPointer(0);
			BfType = PictureBuffer.GetDataUShort();
			BfSize = PictureBuffer.GetDataUInt();
			BfReserved1 = PictureBuffer.GetDataUShort();
			BfReserved2 = PictureBuffer.GetDataUShort();
			BfOffBits = PictureBuffer.GetDataUInt();
			BiSize = PictureBuffer.GetDataUInt();
			BiWidth = PictureBuffer.GetDataUInt();
			BiHeight = PictureBuffer.GetDataUInt();
			BiPlanes = PictureBuffer.GetDataUShort();
			BiBitCount = PictureBuffer.GetDataUShort();
			BiCompression = PictureBuffer.GetDataUInt();
			BiSizeImage = PictureBuffer.GetDataUInt();
			BiXPelsPerMeter = PictureBuffer.GetDataUInt();
			BiYPelsPerMeter = PictureBuffer.GetDataUInt();
			BiClrUsed = PictureBuffer.GetDataUInt();
			BiClrImportant = PictureBuffer.GetDataUInt();
		}
		//----------------------------------------------------------
		// ファイルヘッダを作成
		//----------------------------------------------------------
		private CBuffer SetHeader( uint Width, uint Height, int Rest ) {
			// The padded 24-bit pixel data plus 54 header bytes: width 5, height 2 and Rest 1 give
			// (15 + 1) * 2 + 54 = 86.
			uint FileSize = (uint)((uint)((Width * 3) + Rest) * Height + 54);
			// ファイルヘッダ整合
			DllShare.CBuffer TempBuffer = new DllShare.CBuffer((int)FileSize);
			TempBuffer.SetDataUShort(0x4D42);
			TempBuffer.SetDataUInt(FileSize);
			// The reserved, resolution and palette-count fields come from the last header parsed
			// by GetHeader, or are zero if none was parsed.
			TempBuffer.SetDataUShort(BfReserved1);
			TempBuffer.SetDataUShort(BfReserved2);
			// The data offset is 54 and the info header size is 40, followed by one plane, 24 bits
			// per pixel, compression 0 and image size 0.
			TempBuffer.SetDataUInt(54);
			TempBuffer.SetDataUInt(40);
			TempBuffer.SetDataUInt(Width);
			TempBuffer.SetDataUInt(Height);
			TempBuffer.SetDataUShort(1);
			TempBuffer.SetDataUShort(24);
			TempBuffer.SetDataUInt(0);
			TempBuffer.SetDataUInt(0);
			TempBuffer.SetDataUInt(BiXPelsPerMeter);
			TempBuffer.SetDataUInt(BiYPelsPerMeter);
			TempBuffer.SetDataUInt(BiClrUsed);
			TempBuffer.SetDataUInt(BiClrImportant);
			return( TempBuffer );
		}
		//----------------------------------------------------------
		// VB6形式のビットマップ形式で取得
		// return: MemoryStream 
		//----------------------------------------------------------
		public MemoryStream GetBitMapDataAll() {
			return( GetBitMapData( (int)DIBWidth, 0, (int)DIBHeight, 0 ) );
		}
		//----------------------------------------------------------
		// VB6形式のビットマップ形式で取得
		// return: MemoryStream 
		//----------------------------------------------------------
		public MemoryStream GetBitMapData( int MaxX, int MinX, int MaxY, int MinY ) {
			// The ranges are half-open, covering columns MinX to MaxX - 1 and rows MinY to MaxY -
			// 1, and they must lie inside DIB. The wait cursor shows during the copy and the
			// previous cursor is restored afterwards.
			Cursor ThisCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;		// カーソルを砂時計にする
			// The padding per output row follows from the cropped width, as in SetDIBData.
			int Rest = (MaxX - MinX) * 3 % 4;		// あまり
			if( Rest > 0 ) {
				Rest = 4 - Rest;
			}
			DllShare.CBuffer TempBuffer = SetHeader( (uint)(MaxX-MinX), (uint)(MaxY-MinY), Rest );
			// Rows are written bottom-up to match BMP order, with each pixel written as B, G, R
			// from bytes 2, 1 and 0.
			for( int j = MaxY - 1; j >= MinY; j-- ) {
				for( int i = MinX; i < MaxX; i++ ) {
					byte[] ColorStr = System.BitConverter.GetBytes(DIB[i,j]);
					TempBuffer.SetDataByte(ColorStr[2]);
					TempBuffer.SetDataByte(ColorStr[1]);
					TempBuffer.SetDataByte(ColorStr[0]);
				}
				// 4の倍数に揃える
				for( int i = 0; i < Rest; i++ ) {
					TempBuffer.SetDataByte(0);
				}
			}
			MemoryStream TempMemoryStream = new MemoryStream();
			// Only GetSize bytes are copied. Write leaves Position at the end of the stream, so
			// readers must rewind it.
			TempMemoryStream.Write(TempBuffer.GetBuffer(),0,TempBuffer.GetSize());
			TempBuffer = null;
			Cursor.Current = ThisCursor;
			return( TempMemoryStream );
		}
		//----------------------------------------------------------
		// VB6形式のビットマップ形式で取得(拡大縮小対応)
		//	ViewSize: 表示ウィンドウサイズ
		//	SrcBitMap: 表示を開始するBitMapの場所
		//	ViewScale: 拡大率
		// return: MemoryStream 
		//----------------------------------------------------------
		public MemoryStream GetViewBitMapData( System.Drawing.Size ViewSize, System.Drawing.PointF SrcBitMap, int ViewScale ) {
			// The source window covers the visible area plus a one-pixel margin. With SrcBitMap.X
			// = 10.5, view width 100 and scale 4, MaxX = (int)36.5 = 36 and MinX = (int)9.5 = 9,
			// giving 27 source columns.
			int MaxX = (int)(SrcBitMap.X + (float)ViewSize.Width/(float)ViewScale + 1.0f);
			int MinX = (int)(SrcBitMap.X - 1.0f);
			int MaxY = (int)(SrcBitMap.Y + (float)ViewSize.Height/(float)ViewScale + 1.0f);
			int MinY = (int)(SrcBitMap.Y - 1.0f);
			MemoryStream TempMemoryStream = new MemoryStream();
			// ビットマップヘッダ
			uint Width = (uint)((MaxX-MinX)*ViewScale);
			uint Height = (uint)((MaxY-MinY)*ViewScale);
			// The output is scaled by ViewScale, so the 27 columns above become 108 pixels, or 324
			// bytes, with no padding.
			int Rest = (int)((Width * 3) % 4);		// あまり
			if( Rest > 0 ) {
				Rest = 4 - Rest;
			}
			DllShare.CBuffer TempBuffer = SetHeader( Width, Height,  Rest );
			// ビットマップデータ書き込み
			for( int j = MaxY - 1; j >= MinY; j-- ) {
				// Each source row is emitted ViewScale times, and each pixel is repeated ViewScale
				// times within it, which gives a nearest-neighbour enlargement.
				for( int k = 0; k < ViewScale; k++ ) {
					for( int i = MinX; i < MaxX; i++ ) {
						for( int l = 0; l < ViewScale; l++ ) {
							// Window cells outside the image, including the margin past any edge,
							// are filled with white.
							if( (i >= 0) && (j >= 0) && ( i < this.DIBWidth ) && ( j < this.DIBHeight ) ) {
								byte[] ColorStr = System.BitConverter.GetBytes(DIB[i,j]);
								TempBuffer.SetDataByte(ColorStr[2]);
								TempBuffer.SetDataByte(ColorStr[1]);
								TempBuffer.SetDataByte(ColorStr[0]);
							} else {
								TempBuffer.SetDataByte(255);
								TempBuffer.SetDataByte(255);
								TempBuffer.SetDataByte(255);
							}
						}
					}
					// 4の倍数に揃える
					for( int i = 0; i < Rest; i++ ) {
						TempBuffer.SetDataByte(0);
					}
				}
			}
			TempMemoryStream.Write(TempBuffer.GetBuffer(),0,TempBuffer.GetSize());
			TempBuffer = null;
			return( TempMemoryStream );
		}
		//----------------------------------------------------------
		// 指定した座標から色を取得する
		//----------------------------------------------------------
		public Color GetColor( System.Drawing.PointF Point ) {
			// The coordinates are truncated to int, and points outside the array raise
			// IndexOutOfRangeException.
			return( GetDIBColor( DIB[(int)Point.X,(int)Point.Y]) );
		}
		//----------------------------------------------------------
		// Color型からDllで使用しているInt32に変換
		//----------------------------------------------------------
		public static int GetDIBColor( System.Drawing.Color Color ) {
			byte[] ColorStr = {0,0,0,0 };
			// R, G and B go into bytes 0, 1 and 2, matching the layout SetDIBData stores.
			ColorStr[3] = 0;
			ColorStr[2] = Color.B;
			ColorStr[1] = Color.G;
			ColorStr[0] = Color.R;
			return( System.BitConverter.ToInt32(ColorStr, 0) );
		}
		//----------------------------------------------------------
		// Dllで使用しているInt32からColor型に変換
		//----------------------------------------------------------
		public static System.Drawing.Color GetDIBColor( int IntColor ) {
			byte[] ColorStr = BitConverter.GetBytes(IntColor);
			// Alpha is always 255 and byte 3 of the value is ignored.
			return( System.Drawing.Color.FromArgb(255,
												ColorStr[0],
												ColorStr[1],
												ColorStr[2]) );
		}
	}
}
