/*
 * Holds a font setting using only strings, integers and booleans, with the text and edge colors
 * stored as Win32 color integers through ColorTranslator. It is built from a CUserFont field by
 * field, and the CUserFont constructor turns it back the same way. GetDufaultFont gives a starting
 * value for a given size.
 */
using System.Drawing;

namespace DllPicture
{
    public class CBuckupUserFont
    {
        public string Name;
        public int Size;
        public int IntTextColor;
        public int IntEdgeColor;
        public bool Bordering;
        public bool Vertical;

        public CBuckupUserFont() { }

        public CBuckupUserFont(CUserFont Font)
        {
            Name = Font.Name;
            Size = Font.Size;
            // ToWin32 keeps only red, green and blue, so any transparency in the color is lost.
            IntTextColor = System.Drawing.ColorTranslator.ToWin32(Font.TextColor);
            IntEdgeColor = System.Drawing.ColorTranslator.ToWin32(Font.EdgeColor);
            Bordering = Font.Bordering;
            Vertical = Font.Vertical;
        }

        /// <summary>
        /// Uses the same defaults as CUserFont.GetDufaultFont; only Size comes from the caller.
        /// </summary>
        public static CBuckupUserFont GetDufaultFont(int Size)
        {
            return new CBuckupUserFont
            {
                Name = "MS UI Gothic",
                Size = Size,
                IntTextColor = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Black),
                IntEdgeColor = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.White),
                Bordering = false,
                Vertical = false,
            };
        }
    }
}
