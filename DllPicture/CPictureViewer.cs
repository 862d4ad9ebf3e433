/*
 * A PictureBox that loads its image from a file path through CImage, disposing the image it showed
 * before, and can rotate the new image afterwards.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DllPicture
{
    public class CPictureViewer : PictureBox
    {
        #region members

        private IContainer components;

        public string FileName;

        #endregion

        #region inits

        public CPictureViewer() 
        {
            InitializeComponent();
        }

        public CPictureViewer(IContainer container) 
        {
            // Registering with the container lets the container dispose this control along with
            // itself.
            container.Add(this);

            InitializeComponent();
        }

        #endregion

        #region methods

        public void SetImage(string _FileName) 
        {
            FileName = _FileName;
            // The old image is released before being replaced, so its resources are not held until
            // finalization.
            if (Image != null)
                Image.Dispose();
            Image = CImage.GetImage(_FileName);
        }

        /// <summary>
        /// Returns false, without rotating, when CImage gave no image; FileName is updated either
        /// way.
        /// </summary>
        public bool SetImage(string _FileName, uint Rotate)
        {
            SetImage(_FileName);
            if (Image != null) 
            {
                CImage.Rotate(Image, Rotate);
                return true;
            }
            else
                return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion
    }
}
