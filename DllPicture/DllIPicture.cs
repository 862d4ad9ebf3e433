/*
 * Declares two callback contracts: IPicture takes mouse, scale and picture-change notifications,
 * mostly with a PointF bitmap point, and IMultiPicture takes requests with no arguments.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DllPicture
{
    public interface IPicture
    {
        /// <summary>
        /// Unlike the other handlers, Click gets no MouseEventArgs, so the button and a separate
        /// integer Point are passed on their own.
        /// </summary>
        void Picture_MouseClick(PointF BitMapPoint, Point Src, MouseButtons button);
        void Picture_MouseDown(MouseEventArgs e, PointF BitMapPoint);
        bool Picture_MouseMove(MouseEventArgs e, PointF BitMapPoint);
        void Picture_MouseUp(MouseEventArgs e, PointF BitMapPoint, MouseButtons button);
        bool Picture_MouseWheel(MouseEventArgs e, PointF bitMapPoint);
        void Picture_ScaleChange(PointF BitMapPoint);
        void Picture_PictureChange();
    }

    public interface IMultiPicture
    {
        void ReviewReq();
        void FullScreenOffReq();
        void SaveMultiPicture();
        void ReviewMenuReq();
    }
}
