/*
 * Connects a WinForms control to a native view. InitView creates the view and registers render and
 * cursor callbacks. Mouse and key events are forwarded to the view with the current modifier
 * state, and Paint draws the view's pixel buffer onto the control. Resize keeps the native size
 * matched to the control, Render optionally requests a new frame and then invalidates, and CleanUp
 * destroys the view and the cursor set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuataTia.AVT
{
    public partial class ViewControl
    {
        // Delegates handed to the native view, kept alive as long as the control.
        private ViewCallback.Delegate m_RenderCallback;
        private ViewCursorCallback.Delegate m_CursorCallback;

        private unsafe void InitView()
        {
            m_pView = CSI.View.Create();
            m_RenderCallback = new ViewCallback.Delegate(OnRenderComplete);
            m_CursorCallback = new ViewCursorCallback.Delegate(OnCursorChanged);
            CSI.View.SetRenderCallback(m_pView, Marshal.GetFunctionPointerForDelegate(m_RenderCallback));
            CSI.View.SetCursorCallback(m_pView, Marshal.GetFunctionPointerForDelegate(m_CursorCallback));
            // The native view starts at the control's current size; later size changes arrive
            // through ViewControl_Resize.
            CSI.View.Resize(m_pView, Width, Height);

            // The hosting controls add the view to a panel that it fills.
            Dock = DockStyle.Fill;
        }

        private unsafe void CleanUp()
        {
            if (m_pView != null)
            {
                CSI.View.Destroy(m_pView);
                // Nulling the pointer makes a second CleanUp skip the destroy and lets Render,
                // Resize and Paint see that the view is gone.
                m_pView = null;
            }
            if (m_pCursors != null)
                m_pCursors.Dispose();
        }

        private unsafe void OnCursorChanged(CSI.View* pView, CSI.Cursor nCursor)
        {
            Cursor pCursor = null;
            if (m_pCursors != null)
            {
                // The native code is cast to CursorType by value. An unmatched code, a missing
                // cursor set or a null cursor leaves pCursor null, and the default cursor is
                // shown.
                switch ((CursorType)nCursor)
                {
                    case CursorType.Rotate: pCursor = m_pCursors.Rotate; break;
                    case CursorType.Translate: pCursor = m_pCursors.Translate; break;
                    case CursorType.WindowLevel: pCursor = m_pCursors.WindowLevel; break;
                    case CursorType.OpenHand: pCursor = m_pCursors.OpenHand; break;
                    case CursorType.ClosedHand: pCursor = m_pCursors.ClosedHand; break;
                    case CursorType.PointedHand: pCursor = m_pCursors.PointedHand; break;
                    case CursorType.CrossHair: pCursor = m_pCursors.CrossHair; break;
                    case CursorType.TextCursor: pCursor = m_pCursors.TextCursor; break;
                    case CursorType.FreeHand: pCursor = m_pCursors.FreeHand; break;
                    case CursorType.CrossHairAdd: pCursor = m_pCursors.CrossHairAdd; break;
                    case CursorType.CrossHairRemove: pCursor = m_pCursors.CrossHairRemove; break;
                }
            }
            Cursor = pCursor ?? Cursors.Default;
        }

        /// <summary>
        /// Repaints the control; bForceRender first asks the native view for a new frame.
        /// </summary>
        public unsafe void Render(bool bForceRender)
        {
            if (bForceRender && m_pView != null)
                CSI.View.Render(m_pView);
            Invalidate();
        }

        private unsafe void ViewControl_Resize(object sender, EventArgs e)
        {
            // A zero width or height is not passed on to the native view.
            if (m_pView != null && Width > 0 && Height > 0)
                CSI.View.Resize(m_pView, Width, Height);
        }

        private unsafe void ViewControl_Paint(object sender, PaintEventArgs e)
        {
            if (m_pView == null)
                return;
            int nWidth, nHeight;
            int* pPixels = CSI.View.GetPixels(m_pView, &nWidth, &nHeight);
            // The bitmap uses the native buffer in place. Each row holds nWidth 32-bit pixels, so
            // the stride is nWidth * 4; for example, 640 pixels give 2560 bytes. Disposing the
            // bitmap at the end of the using block limits use of the buffer to this paint.
            using (Bitmap pFrame = new Bitmap(nWidth, nHeight, nWidth * 4, PixelFormat.Format32bppArgb, (IntPtr)pPixels))
            {
                e.Graphics.DrawImageUnscaled(pFrame, 0, 0);
            }
        }

        private unsafe void OnMouseLeave(object sender, EventArgs e)
        {
            CSI.View.MouseLeave(m_pView);
        }

        private unsafe void OnMouseEnter(object sender, EventArgs e)
        {
            CSI.View.MouseEnter(m_pView);
            // Focus lets key events reach this control once the pointer is over it.
            Focus();
        }

        private unsafe void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The second press of a double click has Clicks of 2, so it is sent only as a double
            // click and not as another mouse down.
            if (e.Clicks > 1)
                CSI.View.MouseDoubleClick(m_pView, e.X, e.Y, GetButton(e), m_nModifiers);
            else
                CSI.View.MouseDown(m_pView, e.X, e.Y, GetButton(e), m_nModifiers);
        }

        private unsafe void OnMouseMove(object sender, MouseEventArgs e)
        {
            CSI.View.MouseMove(m_pView, e.X, e.Y, GetButton(e), m_nModifiers);
        }

        private unsafe void OnMouseUp(object sender, MouseEventArgs e)
        {
            CSI.View.MouseUp(m_pView, e.X, e.Y, GetButton(e), m_nModifiers);
        }

        private unsafe void OnMouseWheel(object sender, MouseEventArgs e)
        {
            CSI.View.MouseWheel(m_pView, e.X, e.Y, e.Delta, m_nModifiers);
        }

        private unsafe void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            CSI.View.KeyPress(m_pView, e.KeyChar, m_nModifiers);
        }

        private unsafe void OnKeyUp(object sender, KeyEventArgs e)
        {
            int nKey, nModifier;
            // KeyUp is sent with the modifiers as they were before this release. The state is then
            // rebuilt from the event with the modifier bit that ToCsiKey reports for this key
            // cleared, so later events no longer carry it.
            if (ToCsiKey(e.KeyCode, &nKey, &nModifier))
                CSI.View.KeyUp(m_pView, nKey, m_nModifiers);
            m_nModifiers = GetModifiers(e) & ~nModifier;
        }
    }
}
