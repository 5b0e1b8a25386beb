/*
 * Hosts a native CSI view inside a Windows Forms user control. Each constructor sets up layout and
 * event wiring, calls InitView, then loads the mouse cursors; if any step throws, the finally
 * block disposes the base control before the exception propagates. Mouse buttons map to 1, 2 or 4,
 * and modifier keys map to a bit set of Shift 1, Control 2 and Alt 4. The overlay methods pass the
 * view pointer straight to native functions. Background erasing is suppressed at both the message
 * level and the override level.
 */
using System;
using System.Windows.Forms;
using CSI;
using static QuataTia.NativeMethods;

namespace QuataTia.AVT
{
    public partial class ViewControl : UserControl
    {
        /// <summary>
        /// Native view pointer passed to the AVT_ calls. The parameterless constructor sets it to
        /// null before InitView runs, and SwapView can exchange it with another control's pointer.
        /// </summary>
        protected unsafe CSI.View* m_pView;

        /// <summary>
        /// Created after InitView, so it stays null if InitView throws.
        /// </summary>
        protected MouseCursors m_pCursors;

        /// <summary>
        /// Modifier bit set last computed by OnKeyDown. Each constructor resets it to 0.
        /// </summary>
        private int m_nModifiers;

        private bool m_bUseOpenGLDirectly;

        /// <summary>
        /// If InitializeComponent, InitView or the cursor loading throws, fInit stays false and the
        /// base control is disposed before the exception leaves.
        /// </summary>
        public ViewControl(bool bUseOpenGLDirectly)
            : base()
        {
            bool fInit = false;
            try
            {
                m_nModifiers = 0;

                m_bUseOpenGLDirectly = bUseOpenGLDirectly;

                InitializeComponent();

                InitView();

                m_pCursors = new MouseCursors();

                fInit = true;
            }
            finally
            {
                if (fInit == false)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Follows the same steps as the other constructor, but it clears m_pView first and always
        /// sets the OpenGL flag to true.
        /// </summary>
        public unsafe ViewControl()
            : base()
        {
            bool fInit = false;
            try
            {
                m_pView = null;
                m_nModifiers = 0;

                m_bUseOpenGLDirectly = true;

                InitializeComponent();

                InitView();

                m_pCursors = new MouseCursors();

                fInit = true;
            }
            finally
            {
                if (fInit == false)
                    base.Dispose(true);
            }
        }

        public unsafe CSI.View* GetView()
        {
            return m_pView;
        }

        /// <summary>
        /// The IntPtr is only converted to an untyped pointer; nothing is copied on this side
        /// before the native call.
        /// </summary>
        public unsafe void SetOverlay(int nWidth, int nHeight, IntPtr pPixels)
        {
            AVT_SetOverlay(m_pView, nWidth, nHeight, pPixels.ToPointer());
        }

        public unsafe void ClearOverlay()
        {
            AVT_ClearOverlay(m_pView);
        }

        public MouseCursors GetMouseCursors()
        {
            return m_pCursors;
        }

        /// <summary>
        /// The pView argument is not used; the control re-renders itself with Render(false).
        /// </summary>
        public unsafe void OnRenderComplete(CSI.View* pView)
        {
            Render(false);
        }

        /// <summary>
        /// Exchanges the native view pointers of two controls without creating or freeing either
        /// view.
        /// </summary>
        protected unsafe void SwapView(ViewControl pViewControl)
        {
            CSI.View* pView = m_pView;
            m_pView = pViewControl.m_pView;
            pViewControl.m_pView = pView;
        }

        /// <summary>
        /// Zeroes both outputs first, so unmapped keys leave 0 and 0 and return false. Example:
        /// Keys.RShiftKey gives key code 304 and modifier 1, and returns true. Keys.A gives 0 and
        /// 0, and returns false.
        /// </summary>
        protected unsafe bool ToCsiKey(Keys dotNetKeyCode, int* nCsiKeyCode, int* nCsiModifier)
        {
            *nCsiKeyCode = 0;
            *nCsiModifier = 0;

            bool fResult = true;

            switch (dotNetKeyCode)
            {
                case Keys.Left: *nCsiKeyCode = 266; break;
                case Keys.Right: *nCsiKeyCode = 267; break;
                case Keys.Up: *nCsiKeyCode = 264; break;
                case Keys.Down: *nCsiKeyCode = 265; break;

                case Keys.Control: *nCsiKeyCode = 2; *nCsiModifier = 2; break;
                case Keys.ControlKey: *nCsiKeyCode = 2; *nCsiModifier = 2; break;
                case Keys.Shift: *nCsiKeyCode = 304; *nCsiModifier = 1; break;
                case Keys.ShiftKey: *nCsiKeyCode = 304; *nCsiModifier = 1; break;
                case Keys.LShiftKey: *nCsiKeyCode = 304; *nCsiModifier = 1; break;
                case Keys.RShiftKey: *nCsiKeyCode = 304; *nCsiModifier = 1; break;
                case Keys.Alt: *nCsiKeyCode = 4; *nCsiModifier = 4; break;

                case Keys.Delete: *nCsiKeyCode = 127; break;

                default:
                    {
                        *nCsiKeyCode = 0;

                        fResult = false;
                        break;
                    }
            };

            return fResult;
        }

        /// <summary>
        /// Message 0x0014 is dropped here instead of reaching the base handling. Every other
        /// message passes through unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != 0x0014)
            {
                base.WndProc(ref m);
            }
            else
            {
                // do nothing --- needed for flickering issue --- see PaintBackground metho
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        private void ViewControl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Left maps to 1, Right to 2 and Middle to 4. Any other button value, including None, maps
        /// to 0.
        /// </summary>
        private int GetButton(MouseEventArgs e)
        {
            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Left: return 1;
                case System.Windows.Forms.MouseButtons.Right: return 2;
                case System.Windows.Forms.MouseButtons.Middle: return 4;
                default: return 0;
            };
        }

        /// <summary>
        /// Alt sets 4, Control or the ControlKey itself ORs in 2, and Shift ORs in 1. Example:
        /// Ctrl+Shift gives 3.
        /// </summary>
        private int GetModifiers(KeyEventArgs e)
        {
            int nModifiers = 0;

            if (e.Alt == true)
                nModifiers = 4;

            if (e.Control == true || e.KeyCode == Keys.ControlKey)
                nModifiers |= 2;

            if (e.Shift == true)
                nModifiers |= 1;

            return nModifiers;
        }

        /// <summary>
        /// Each constructor calls this exactly once, so every handler is attached once per
        /// instance.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ViewControl
            // 

            this.SetStyle(ControlStyles.DoubleBuffer, true);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ViewControl";
            this.Size = new System.Drawing.Size(1000, 1000);
            this.Resize += new System.EventHandler(this.ViewControl_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ViewControl_Paint);
            this.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.MouseHover += new System.EventHandler(this.OnMouseHover);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            this.ResumeLayout(false);
        }

        private void OnMouseHover(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only records the modifier bits; it does not mark the event as handled.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            m_nModifiers = GetModifiers(e);
        }

        /// <summary>
        /// On explicit disposal CleanUp runs first, and the base control is still disposed if
        /// CleanUp throws. Otherwise only the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    CleanUp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
