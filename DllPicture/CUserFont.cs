/*
 * Holds a font setting with real Color values, with internal fields that only code in this
 * assembly can read or set. It is built from a CBuckupUserFont by turning its Win32 color integers
 * back into colors, or from a default for a given size.
 */
using System.Drawing;

namespace DllPicture
{
    public class CUserFont
    {
        internal string Name;
        internal int Size;
        internal Color TextColor;
        internal Color EdgeColor;
        internal bool Bordering;
        internal bool Vertical;

        public CUserFont() { }

        public CUserFont(CBuckupUserFont Font)
        {
            Name = Font.Name;
            Size = Font.Size;
            // FromWin32 has no alpha to restore, so both colors come back fully opaque.
            TextColor = System.Drawing.ColorTranslator.FromWin32(Font.IntTextColor);
            EdgeColor = System.Drawing.ColorTranslator.FromWin32(Font.IntEdgeColor);
            Bordering = Font.Bordering;
            Vertical = Font.Vertical;
        }

        /// <summary>
        /// Matches CBuckupUserFont.GetDufaultFont, so a default font gives the same values in
        /// either form.
        /// </summary>
        public static CUserFont GetDufaultFont(int Size)
        {
            return new CUserFont
            {
                Name = "MS UI Gothic",
                Size = Size,
                TextColor = System.Drawing.Color.Black,
                EdgeColor = System.Drawing.Color.White,
                Bordering = false,
                Vertical = false,
            };
        }
    }
}
