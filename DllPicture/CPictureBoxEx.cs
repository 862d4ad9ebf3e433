/*
 * PictureBox that loads an image file by name and applies a rotation value taken from the file's
 * own property items. SetImage(name) reads that value first. The two-argument overload then
 * disposes the current Image, loads the file through CImage and rotates it, returning whether
 * loading succeeded.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace DllPicture
{
    public class CPictureBoxEx:PictureBox
    {
        public String FileName;

        private System.ComponentModel.IContainer components = null;

        public CPictureBoxEx()
        {
            this.InitializeComponent();
        }

        public bool SetImage(String _FileName)
        {
            // Stays 0 when the file cannot be opened or has no property item with this ID; errors
            // here are swallowed so the overload still runs.
            uint Rotate = 0;
            try
            {
                using (Bitmap SPicture = new Bitmap(_FileName))
                {
                    foreach (PropertyItem PropItem in SPicture.PropertyItems)
                    {
                        if (PropItem.Id == 0x0112)
                        {
                            // Only the first byte of the item's value is passed on as the
                            // rotation.
                            Rotate = PropItem.Value[0];
                            break;
                        }
                    }
                }
            }
            catch { }
            return SetImage(_FileName, Rotate);
        }
        public bool SetImage(String _FileName, uint Rotate)
        {
            // FileName is updated even when loading then fails and Image becomes null.
            FileName = _FileName;
            if (this.Image != null)
            {
                // The old image is disposed before it is replaced.
                this.Image.Dispose();
            }
            this.Image = CImage.GetImage(FileName);
            if (this.Image != null)
            {
                CImage.Rotate(this.Image, Rotate);
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
